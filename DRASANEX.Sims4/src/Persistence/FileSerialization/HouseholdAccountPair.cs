/*
 * Links a household to an account as a protobuf message. NucleusId, PersonaName and HouseholdId
 * are required, while the household name and the NPC flag are optional.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class HouseholdAccountPair : ProtoBuffer.Serialization.ProtoMessageBase<HouseholdAccountPair> {
        // Methods
        public HouseholdAccountPair() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string HouseholdName { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong NucleusId { get; set; }
        /// <summary>
        /// HouseholdId is a varint UInt64 here but Fixed64 in HouseholdData. The ulong value is the
        /// same and only the wire encoding differs, so the value types must not be swapped when
        /// editing either message.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong HouseholdId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool IsNpc { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public string PersonaName { get; set; }
    }
}
