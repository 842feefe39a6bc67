/*
 * Bundles all neighborhoods, the travel groups and the IDs of uninstalled regions into one
 * protobuf message. The region IDs form a packed varint list under tag 3, while neighborhoods and
 * travel groups are repeated nested messages under tags 1 and 2.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class NeighborhoodDataMessage : ProtoBuffer.Serialization.ProtoMessageBase<NeighborhoodDataMessage> {
        // Methods
        public NeighborhoodDataMessage() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public TravelGroupData[] TravelGroups { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] UninstalledRegionIds { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public NeighborhoodData[] Neighborhoods { get; set; }
    }
}
