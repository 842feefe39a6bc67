/*
 * Message carrying one required float opacity for a fadeable part, as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetFadeablePartOpacity : ProtoMessageBase<SetFadeablePartOpacity>
  {
    [ProtoMember(1, ValueTypes.Float, Kind = LabelKinds.Required)]
    public float Opacity { get; set; }
  }
}
