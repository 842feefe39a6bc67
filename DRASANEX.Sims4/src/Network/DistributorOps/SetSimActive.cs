/*
 * Message carrying one required flag saying whether the sim is active.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetSimActive : ProtoMessageBase<SetSimActive>
  {
    [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool SimActive { get; set; }
  }
}
