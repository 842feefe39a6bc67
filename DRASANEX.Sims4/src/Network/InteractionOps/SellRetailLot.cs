/*
 * Request carrying only the required zone id of the retail lot being sold.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class SellRetailLot : ProtoMessageBase<SellRetailLot>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong RetailZoneId { get; set; }
    }
}
