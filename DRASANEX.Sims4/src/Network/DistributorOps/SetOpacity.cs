/*
 * Message carrying one required float opacity value as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetOpacity : ProtoMessageBase<SetOpacity>
  {
    [ProtoMember(1, ValueTypes.Float, Kind = LabelKinds.Required)]
    public float Opacity { get; set; }
  }
}
