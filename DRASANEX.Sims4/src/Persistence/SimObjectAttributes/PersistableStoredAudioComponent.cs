/*
 * Saves a nested SoundResource message from the Network.Audio namespace together with a 32-bit
 * ChannelValuesInt. Their declared defaults are null and zero.
 */
using DRASANEX.Sims4.Network.Audio;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableStoredAudioComponent : ProtoMessageBase<PersistableStoredAudioComponent>
  {
    [ProtoMember(1, ValueTypes.Message)]
    [DefaultValue(null)]
    public SoundResource SoundResource { get; set; }

    [DefaultValue(0)]
    [ProtoMember(2, ValueTypes.UInt32)]
    public uint ChannelValuesInt { get; set; }
  }
}
