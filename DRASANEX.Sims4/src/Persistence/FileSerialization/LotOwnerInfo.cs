/*
 * Describes one lot and its owners as a protobuf message. It holds the lot description ID, the
 * zone and venue keys, the owning household-account pairs, and eligibility and trait data for each
 * sub-venue. Only LotDescriptionId is required.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class LotOwnerInfo : ProtoBuffer.Serialization.ProtoMessageBase<LotOwnerInfo> {
        // Methods
        public LotOwnerInfo() {
            // DefaultValueAttribute sets nothing, so the constructor assigns -1 and Neutral
            // itself. A new instance then matches the declared defaults of VenueTier and
            // EcoFootprintState.
            VenueTier = -1;
            EcoFootprintState = DRASANEX.Sims4.Persistence.GameplaySaveData.EcoFootprintStateType.Neutral;
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(11, ProtoBuffer.Serialization.ValueTypes.Enum), System.ComponentModel.DefaultValue(DRASANEX.Sims4.Persistence.GameplaySaveData.EcoFootprintStateType.Neutral)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.EcoFootprintStateType EcoFootprintState { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint LotTemplateId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool VenueEligible { get; set; }
        /// <summary>
        /// LotOwner is a repeated list. Each HouseholdAccountPair is written as a separate tag-4
        /// message, so a lot can list several owners or none.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public HouseholdAccountPair[] LotOwner { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(12, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public SubVenueInfo[] SubVenueInfos { get; set; }
        /// <summary>
        /// VenueTier is a signed Int32 whose default is -1 rather than 0, so a stored 0 differs
        /// from the default. Standard protobuf int32 encodes negative numbers as ten-byte varints,
        /// so -1 takes ten bytes whenever it is written.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(10, ProtoBuffer.Serialization.ValueTypes.Int32), System.ComponentModel.DefaultValue(-1)]
        public int VenueTier { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong LotDescriptionId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string LotDescription { get; set; }
        /// <summary>
        /// VenueKey and ZoneInstanceId are Fixed64, while LotDescriptionId is a varint UInt64.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong VenueKey { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong ZoneInstanceId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string LotName { get; set; }
    }
}
