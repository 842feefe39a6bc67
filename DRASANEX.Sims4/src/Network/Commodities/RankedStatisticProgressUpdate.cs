using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// Communicates that an RankedStatistic is changing at the passed rate, which is probably decided by the 
    /// RankedStatistic time tuning[RankedStatistic.time since last update * RankedStatistic decay), temporary negative or 
    /// positive event modifiers(tutorial), RankedStatistic preferences/sensitivities.
    /// This can be called up to 3 times a seconds, unless the sim is training, then it 
    /// can be called 30 times a second.
    /// </summary>
    public class RankedStatisticProgressUpdate : ProtoMessageBase<RankedStatisticProgressUpdate>
    {
        /// <summary>
        ///The RankedStatistic resource id of the RankedStatistic update
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong StatId { get; set; }

        /// <summary>
        ///The rate at which the RankedStatistic is changing.
        /// </summary>
        [ProtoMember(2, ValueTypes.Float)]
        [DefaultValue((float)0)]
        public float ChangeRate { get; set; }

        /// <summary>
        /// Use for one-time updates
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Rank { get; set; }

        /// <summary>
        ///The number of points currently in the RankedStatistic.
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint CurrRankPoints { get; set; }

        /// <summary>
        /// Is this before or after a rank up or rank down occurred?
        /// </summary>
        [ProtoMember(5, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsRankChange { get; set; }
    }
}
