/*
 * Message carrying one required float scale value as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetScale : ProtoMessageBase<SetScale>
  {
    [ProtoMember(1, ValueTypes.Float, Kind = LabelKinds.Required)]
    public float Scale { get; set; }
  }
}
