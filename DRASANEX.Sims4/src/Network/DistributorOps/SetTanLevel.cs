/*
 * Message with an optional tan level, a list of outfit part entries built from PartData messages,
 * and an optional force-update flag. The optional fields read as zero and false when absent.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetTanLevel : ProtoMessageBase<SetTanLevel>
  {
    [DefaultValue(0)]
    [ProtoMember(1, ValueTypes.UnsignedInt32)]
    public uint TanLevel { get; set; }

    [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public PartData[] OutfitPartDataList { get; set; }

    [DefaultValue(false)]
    [ProtoMember(3, ValueTypes.Bool)]
    public bool ForceUpdate { get; set; }
  }
}
