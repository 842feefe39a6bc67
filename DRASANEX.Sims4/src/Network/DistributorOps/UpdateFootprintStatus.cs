/*
 * Message with two required fields: a resource key that names a footprint and a flag saying
 * whether that footprint is enabled.
 */
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class UpdateFootprintStatus : ProtoMessageBase<UpdateFootprintStatus>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Required)]
    public ResourceKey Key { get; set; }

    [ProtoMember(2, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool Enabled { get; set; }
  }
}
