/*
 * Message with two required fields: an unsigned 32-bit parent type and an unsigned 64-bit parent
 * location value.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetParentType : ProtoMessageBase<SetParentType>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint ParentType { get; set; }

    [ProtoMember(2, ValueTypes.UnsignedInt64, Kind = LabelKinds.Required)]
    public ulong ParentLocation { get; set; }
  }
}
