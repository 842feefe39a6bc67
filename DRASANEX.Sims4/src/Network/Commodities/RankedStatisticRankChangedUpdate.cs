using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// The update sent to the client when the rank has been changed on an IRankedStats object (sim?)
    /// </summary>
    public class RankedStatisticRankChangedUpdate : ProtoMessageBase<RankedStatisticRankChangedUpdate>
    {
        /// <summary>
        /// The hashcode of the RankedStatistic for which the rank is being affected.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong StatId { get; set; }

        /// <summary>
        /// The rank the RankedStatistic is changing from.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint PreviousRank { get; set; }

        /// <summary>
        /// The rank the RankedStatistic is changing to.
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint CurrentRank { get; set; }
    }
}
