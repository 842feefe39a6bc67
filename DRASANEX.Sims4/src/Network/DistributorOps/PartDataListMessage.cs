/*
 * Protobuf message wrapping a repeated list of PartData entries; SetGeneticData embeds it as its
 * parts list.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
    public class PartDataListMessage : ProtoMessageBase<PartDataListMessage> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public PartData[] Parts { get; set; }
    }
}
