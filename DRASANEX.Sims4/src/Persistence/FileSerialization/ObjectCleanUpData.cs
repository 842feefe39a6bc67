/*
 * Pairs one object's serialized data with a zone ID and a world ID. Both IDs are Fixed64 and
 * default to 0, and the nested ObjectData defaults to null.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class ObjectCleanUpData : ProtoBuffer.Serialization.ProtoMessageBase<ObjectCleanUpData> {
        // Methods
        public ObjectCleanUpData() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public ObjectData ObjectData { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong ZoneId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong WorldId { get; set; }
    }
}
