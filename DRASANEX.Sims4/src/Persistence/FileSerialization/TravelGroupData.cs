/*
 * Describes one travel group as a protobuf message: its ID and zone, lists of sim IDs per
 * household, creation and end times, a played flag and an object preference tracker. No member is
 * marked required.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class TravelGroupData : ProtoBuffer.Serialization.ProtoMessageBase<TravelGroupData> {
        // Methods
        public TravelGroupData() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.S4Common.HouseholdSimIds[] HouseholdSimIds { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool Played { get; set; }
        /// <summary>
        /// CreateTime and EndTime are varint UInt64 values, while the group and zone IDs are
        /// Fixed64. The time unit is not defined in this class.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong EndTime { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.ObjectPreferenceTracker ObjectPreferenceTracker { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong TravelGroupId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong CreateTime { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong ZoneId { get; set; }
    }
}
