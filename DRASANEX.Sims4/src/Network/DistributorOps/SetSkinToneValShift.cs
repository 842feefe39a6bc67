/*
 * Message carrying one required float skin tone value shift as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetSkinToneValShift : ProtoMessageBase<SetSkinToneValShift>
  {
    [ProtoMember(1, ValueTypes.Float, Kind = LabelKinds.Required)]
    public float SkinToneValShift { get; set; }
  }
}
