/*
 * Protobuf message carrying a repeated list of unsigned 64-bit ids in field 1, using PackMode
 * Direct like RegionWeather.Forecasts.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.WeatherSeasons
{
    public class UiWeatherForecastUpdate : ProtoMessageBase<UiWeatherForecastUpdate>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Direct)]
        public ulong[] ForecastInstanceIds
        {
            get;
            set;
        }
    }
}
