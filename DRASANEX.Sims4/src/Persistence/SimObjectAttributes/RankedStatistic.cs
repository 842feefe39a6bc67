/*
 * Holds one ranked statistic as a protobuf message. It stores a name hash, a float value, current
 * and highest rank levels, a last-change time and two flags, and PersistableRankedStatisticTracker
 * holds a list of these.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class RankedStatistic : ProtoMessageBase<RankedStatistic>
  {
    [DefaultValue(0)]
    [ProtoMember(1, ValueTypes.UInt64)]
    public ulong NameHash { get; set; }

    /// <summary>
    /// Value is a 4-byte float that keeps about seven significant digits, so 16777217 is stored as
    /// 16777216.
    /// </summary>
    [DefaultValue(0.0f)]
    [ProtoMember(2, ValueTypes.Float)]
    public float Value { get; set; }

    [ProtoMember(3, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong RankLevel { get; set; }

    [DefaultValue(0)]
    [ProtoMember(4, ValueTypes.UInt64)]
    public ulong HighestLevel { get; set; }

    [ProtoMember(5, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong TimeOfLastValueChange { get; set; }

    [DefaultValue(false)]
    [ProtoMember(6, ValueTypes.Bool)]
    public bool InitialLootsAwarded { get; set; }

    [ProtoMember(7, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool InclusiveRankThreshold { get; set; }
  }
}
