/*
 * Wraps a repeated list of ExchangeFetchPlayerStatistics records and is carried as field 20 of
 * ExchangeControlMessage.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// Fetchplayerstats declares no DefaultValue, so the array is null on a new instance until
    /// assigned.
    /// </summary>
    public class ExchangeFetchSubcriptionStats : ProtoMessageBase<ExchangeFetchSubcriptionStats>
    {
        // Field(1) type="repeated,message,DRASANEX.Sims4.Network.Exchange.ExchangeFetchPlayerStatistics,"
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public ExchangeFetchPlayerStatistics[] Fetchplayerstats { get; set; }
    }
}
