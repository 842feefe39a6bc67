/*
 * Describes one reward offer as a message: a required ID, a cost, affordable and available flags,
 * a reward type and an optional localized tooltip.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class SatisfactionReward : ProtoMessageBase<SatisfactionReward> {
        /// <summary>
        /// Implicit values run from Money = 0 to CasPart = 4, so the DefaultValue(0) on Type means
        /// Money.
        /// </summary>
        public enum RewardType {
            Money,
            Buff,
            Object,
            Trait,
            CasPart
        }

        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong RewardId { get; set; }
        [DefaultValue(0)]
        [ProtoMember(2, ValueTypes.UInt32)]
        public uint Cost { get; set; }
        [DefaultValue(false)]
        [ProtoMember(3, ValueTypes.Bool)]
        public bool Affordable { get; set; }
        [DefaultValue(false)]
        [ProtoMember(4, ValueTypes.Bool)]
        public bool Available { get; set; }
        [DefaultValue(0)]
        [ProtoMember(5, ValueTypes.Enum)]
        public RewardType Type { get; set; }
        /// <summary>
        /// Embedded LocalizedString message; DefaultValue(null) marks it as absent by default.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(6, ValueTypes.Message)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString UnavailableTooltip { get; set; }
    }
}
