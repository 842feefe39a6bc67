/*
 * Message carrying one required unsigned 64-bit voice effect value as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetVoiceEffect : ProtoMessageBase<SetVoiceEffect>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt64, Kind = LabelKinds.Required)]
    public ulong VoiceEffect { get; set; }
  }
}
