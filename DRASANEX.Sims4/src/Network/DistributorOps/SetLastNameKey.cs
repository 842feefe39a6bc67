/*
 * Message carrying one required unsigned 32-bit last name key.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetLastNameKey : ProtoMessageBase<SetLastNameKey>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint LastNameKey { get; set; }
  }
}
