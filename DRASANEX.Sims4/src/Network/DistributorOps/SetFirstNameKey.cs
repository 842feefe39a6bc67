/*
 * Message carrying one required unsigned 32-bit first name key as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetFirstNameKey : ProtoMessageBase<SetFirstNameKey>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint FirstNameKey { get; set; }
  }
}
