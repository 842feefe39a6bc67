/*
 * Message carrying one required flag saying whether the object is interactable.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetInteractable : ProtoMessageBase<SetInteractable>
  {
    [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool Interactable { get; set; }
  }
}
