/*
 * Message carrying one required unsigned 64-bit custom texture value as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetCustomTexture : ProtoMessageBase<SetCustomTexture>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt64, Kind = LabelKinds.Required)]
    public ulong CustomTexture { get; set; }
  }
}
