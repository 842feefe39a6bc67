/*
 * Holds a repeated list of strings and is carried as field 21 of ExchangeControlMessage; Results
 * is null on a new instance until assigned.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    public class ExchangeHashtagTrendsMessage : ProtoMessageBase<ExchangeHashtagTrendsMessage>
    {
        // Field(1) type="repeated,string,"
        [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Repeated)]
        public string[] Results { get; set; }
    }
}
