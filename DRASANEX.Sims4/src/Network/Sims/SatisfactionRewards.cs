/*
 * Groups the SatisfactionReward offers for one sim, whose required SimId keys the list.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class SatisfactionRewards : ProtoMessageBase<SatisfactionRewards> {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong SimId { get; set; }
        /// <summary>
        /// Repeated message field; each reward is its own embedded entry.
        /// </summary>
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SatisfactionReward[] Rewards { get; set; }
    }
}
