/*
 * Message carrying one optional unsigned 32-bit set of visibility flags that reads as zero when
 * absent.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetVisibilityFlags : ProtoMessageBase<SetVisibilityFlags>
  {
    [DefaultValue(0)]
    [ProtoMember(1, ValueTypes.UnsignedInt32)]
    public uint VisibilityFlags { get; set; }
  }
}
