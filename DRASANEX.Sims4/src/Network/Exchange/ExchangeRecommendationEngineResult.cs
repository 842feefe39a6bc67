/*
 * Holds a uint64 segment id and a URL string and is carried as field 27 of ExchangeControlMessage.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// The id defaults to 0 and the URL to null, which is also what a new instance holds before
    /// either is set.
    /// </summary>
    public class ExchangeRecommendationEngineResult : ProtoMessageBase<ExchangeRecommendationEngineResult>
    {
        // Field(1) type="uint64"
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong RecommendationEngineSegmentId { get; set; }

        // Field(2) type="string"
        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue(null)]
        public string RecommendationEngineUrl { get; set; }
    }
}
