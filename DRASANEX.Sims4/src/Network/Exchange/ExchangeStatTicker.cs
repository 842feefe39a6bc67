/*
 * Holds one ticker entry as a pair of uint32 numbers, Type and Value, both defaulting to 0;
 * entries are gathered in ExchangeStatTickerMessage.Data.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    public class ExchangeStatTicker : ProtoMessageBase<ExchangeStatTicker>
    {
        // Field(1) type="uint32"
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Type { get; set; }

        // Field(2) type="uint32"
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Value { get; set; }
    }
}
