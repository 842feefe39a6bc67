/*
 * Starts a sound, with SoundId as the only required field. ObjectId, Channel, the IsVox and
 * active-sim flags, a joint name hash and a SoundName string are all optional.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Audio
{
  public class SoundStart : ProtoBuffer.Serialization.ProtoMessageBase<SoundStart>
  {
    /// <summary>
    /// ObjectId and Channel default to 0 here, whereas SoundStop and SoundSkipToNext declare the
    /// same pair as required.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong ObjectId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint Channel { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SoundId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool IsVox { get; set; }

    /// <summary>
    /// JointNameHash is a 32-bit value, the same width as FocusEvent's field of that name.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint JointNameHash { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool PlayOnActiveSimOnly { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.String)]
    [DefaultValue(null)]
    public string SoundName { get; set; }
  }
}
