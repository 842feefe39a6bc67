/*
 * Message carrying one required unsigned 32-bit voice actor value.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetVoiceActor : ProtoMessageBase<SetVoiceActor>
  {
    [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
    public uint VoiceActor { get; set; }
  }
}
