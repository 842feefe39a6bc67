/*
 * Starts travel to one zone, given by its required varint zone id.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class TravelInitiate : ProtoMessageBase<TravelInitiate>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ZoneId { get; set; }
    }
}
