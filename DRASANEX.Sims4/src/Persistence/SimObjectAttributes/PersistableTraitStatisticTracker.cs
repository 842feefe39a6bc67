/*
 * Persists trait statistics as protobuf. The tracker holds an array of TraitStatistic entries,
 * each keyed by a statistic id. Each entry also holds a float value, a state, a neglect buff
 * index, a value-added flag and two daily caps. The tracker also keeps one 64-bit time for the
 * next periodic test. All scalars are optional with zero or false defaults, and the array is null
 * on a new tracker.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class TraitStatistic : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.TraitStatistic>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong TraitStatisticId { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0f)]
        public float Value { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint State { get; set; }

        /// <summary>
        /// This is an unsigned index with a zero default, so an unset index and index zero read the
        /// same.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint NeglectBuffIndex { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool ValueAdded { get; set; }

        /// <summary>
        /// The maximum and minimum daily caps are independent floats, and nothing here checks that
        /// MinDailyCap does not exceed MaxDailyCap.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0f)]
        public float MaxDailyCap { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0f)]
        public float MinDailyCap { get; set; }

        public TraitStatistic()
            : base()
        {
        }
    }

    public class PersistableTraitStatisticTracker : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableTraitStatisticTracker>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.TraitStatistic[] TraitStatistics { get; set; }

        /// <summary>
        /// This is a single time value for the whole tracker, separate from the per-statistic
        /// entries.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong TimeToNextPeriodicTest { get; set; }

        public PersistableTraitStatisticTracker()
            : base()
        {
        }
    }
}
