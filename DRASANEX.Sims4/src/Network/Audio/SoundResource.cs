/*
 * Refers to audio by resource key. Sound and MusicTrackSnippet are both optional ResourceKey
 * messages with null defaults, so either, both or neither may be present.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Audio
{
  public class SoundResource : ProtoBuffer.Serialization.ProtoMessageBase<SoundResource>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message)]
    [DefaultValue(null)]
    public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Sound { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message)]
    [DefaultValue(null)]
    public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey MusicTrackSnippet { get; set; }
  }
}
