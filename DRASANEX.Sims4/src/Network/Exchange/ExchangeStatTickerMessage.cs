/*
 * Wraps a repeated list of ExchangeStatTicker entries and is carried as field 23 of
 * ExchangeControlMessage.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// Data declares no default and is null until assigned.
    /// </summary>
    public class ExchangeStatTickerMessage : ProtoMessageBase<ExchangeStatTickerMessage>
    {
        // Field(1) type="repeated,message,DRASANEX.Sims4.Network.Exchange.ExchangeStatTicker,"
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public ExchangeStatTicker[] Data { get; set; }
    }
}
