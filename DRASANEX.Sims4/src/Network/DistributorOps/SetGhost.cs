/*
 * Message carrying one required flag saying whether the object is a ghost.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetGhost : ProtoMessageBase<SetGhost>
  {
    [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool IsGhost { get; set; }
  }
}
