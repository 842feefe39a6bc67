/*
 * Message carrying one required float voice pitch value.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetVoicePitch : ProtoMessageBase<SetVoicePitch>
  {
    [ProtoMember(1, ValueTypes.Float, Kind = LabelKinds.Required)]
    public float VoicePitch { get; set; }
  }
}
