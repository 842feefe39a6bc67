/*
 * Response holding a single required bool under tag 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class TravelMenuResponse : ProtoMessageBase<TravelMenuResponse>
    {
        [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
        public bool Reserved { get; set; }
    }
}
