/*
 * Message carrying one required flag saying whether the object is dyed.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetDyed : ProtoMessageBase<SetDyed>
  {
    [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool IsDyed { get; set; }
  }
}
