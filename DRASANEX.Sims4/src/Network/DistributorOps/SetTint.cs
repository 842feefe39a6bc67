/*
 * Message carrying one required tint as a three-component vector message, field 1.
 */
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.Math;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetTint : ProtoMessageBase<SetTint>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Required)]
    public Vector3 Tint { get; set; }
  }
}
