/*
 * Carries clock state as five required fields: a clock speed, a float game speed and three
 * unsigned 64-bit times. An optional SuperSpeed flag and an optional serial number follow.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Area
{
  public class GameTimeCommand : ProtoBuffer.Serialization.ProtoMessageBase<GameTimeCommand>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint ClockSpeed { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Float, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public float GameSpeed { get; set; }

    /// <summary>
    /// ServerTime, SyncGameTime and MonotonicTime are separate required values. The type states no
    /// unit or relation between them and does no conversion.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong ServerTime { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SyncGameTime { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong MonotonicTime { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool SuperSpeed { get; set; }

    /// <summary>
    /// If no value is assigned, the property stays at the ulong default of 0, which matches the
    /// declared default.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong SerialNumber { get; set; }
  }
}
