/*
 * Groups the objects to clean up for one household and travel group; each ObjectCleanUpData entry
 * in the tag-3 list carries its own zone ID, world ID and object data.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class GameplayDestinationCleanUpData : ProtoBuffer.Serialization.ProtoMessageBase<GameplayDestinationCleanUpData> {
        // Methods
        public GameplayDestinationCleanUpData() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public ObjectCleanUpData[] ObjectCleanUpDataList { get; set; }
        /// <summary>
        /// Both IDs are Fixed64, so each takes eight bytes on the wire whatever its magnitude.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong TravelGroupId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong HouseholdId { get; set; }
    }
}
