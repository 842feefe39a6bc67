/*
 * Message carrying a list of audio effect entries; each entry pairs a required 64-bit key and
 * effect id with optional track flags.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetAudioEffects : ProtoMessageBase<SetAudioEffects>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public AudioEffect[] AudioEffects { get; set; }

    public class AudioEffect : ProtoMessageBase<AudioEffect>
    {
      [ProtoMember(1, ValueTypes.UnsignedInt64, Kind = LabelKinds.Required)]
      public ulong Key { get; set; }

      [ProtoMember(2, ValueTypes.UnsignedInt64, Kind = LabelKinds.Required)]
      public ulong EffectId { get; set; }

      /// <summary>
      /// Optional; reads as zero when absent.
      /// </summary>
      [DefaultValue(0)]
      [ProtoMember(3, ValueTypes.UnsignedInt32)]
      public uint TrackFlags { get; set; }
    }
  }
}
