/*
 * Message carrying one required flag saying whether the object is singed.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetSinged : ProtoMessageBase<SetSinged>
  {
    [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool IsSinged { get; set; }
  }
}
