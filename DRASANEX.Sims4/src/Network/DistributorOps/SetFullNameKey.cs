/*
 * Message carrying one required unsigned 32-bit full name key.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetFullNameKey : ProtoMessageBase<SetFullNameKey>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint FullNameKey { get; set; }
  }
}
