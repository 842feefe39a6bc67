/*
 * Message carrying one required unsigned 32-bit sort order value.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetSortOrder : ProtoMessageBase<SetSortOrder>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint SortOrder { get; set; }
  }
}
