/*
 * Message carrying one required unsigned 64-bit skin tone value.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetSkinTone : ProtoMessageBase<SetSkinTone>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt64, Kind = LabelKinds.Required)]
    public ulong SkinTone { get; set; }
  }
}
