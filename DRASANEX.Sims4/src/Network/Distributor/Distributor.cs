/*
 * Wraps view updates for the wire: a ViewUpdate carries repeated entries, each pairing a required
 * OperationChannel with a required OperationList.
 */
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.DistributorOps;

namespace DRASANEX.Sims4.Network.Distributor
{
    public class ViewUpdateEntry : ProtoMessageBase<ViewUpdateEntry>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Required)]
        public OperationChannel PrimaryChannel { get; set; }
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Required)]
        public OperationList OperationList { get; set; }
    }
    /// <summary>
    /// Entries stays a null array when unset, so an update can hold no entries at all.
    /// </summary>
    public class ViewUpdate : ProtoMessageBase<ViewUpdate>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public ViewUpdateEntry[] Entries { get; set; }
    }
}
