/*
 * Message carrying one required resource key, as a nested message, that names a slot.
 */
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetSlot : ProtoMessageBase<SetSlot>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Required)]
    public ResourceKey Key { get; set; }
  }
}
