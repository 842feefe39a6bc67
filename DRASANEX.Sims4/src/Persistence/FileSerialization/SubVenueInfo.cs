/*
 * Describes one sub-venue by its Fixed64 key, an eligibility flag and a packed list of Fixed64
 * trait IDs, each taking eight bytes in the block. LotOwnerInfo holds these entries in its
 * repeated SubVenueInfos list.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class SubVenueInfo : ProtoBuffer.Serialization.ProtoMessageBase<SubVenueInfo> {
        // Methods
        public SubVenueInfo() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool SubVenueEligible { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] SubVenueLotTraits { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong SubVenueKey { get; set; }
    }
}
