using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// Message is deprecated/obsolete and should not be used.
    /// </summary>
    [Obsolete("Removed 2019-06-18")]
    public class RankedStatisticChangeUpdate : ProtoMessageBase<RankedStatisticChangeUpdate>
    {
        /// <summary>
        /// The native id of the RankedStatistic we're referring to
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong StatId { get; set; }

        /// <summary>
        /// The amount of points the RankedStatistic is being changed by.
        /// </summary>
        [ProtoMember(2, ValueTypes.Float)]
        [DefaultValue(0)]
        public float Amount { get; set; }
    }
}
