/*
 * Lists Sim ids for the travel menu as one packed field of varint ulongs under tag 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class TravelMenuInfo : ProtoMessageBase<TravelMenuInfo>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] SimIds { get; set; }
    }
}
