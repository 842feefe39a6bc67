/*
 * Message carrying a required model resource key and an optional variant id that reads as zero
 * when not sent.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.ResourceKeys;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetModel : ProtoMessageBase<SetModel>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Required)]
    public ResourceKey Key { get; set; }

    [DefaultValue(0)]
    [ProtoMember(2, ValueTypes.UnsignedInt32)]
    public uint VariantId { get; set; }
  }
}
