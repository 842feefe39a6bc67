/*
 * Protobuf message wrapping one repeated field of SeasonWeatherInterpolationMessage entries;
 * RegionWeather embeds it as its required Weather field.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.WeatherSeasons
{
    public class SeasonWeatherInterpolations : ProtoMessageBase<SeasonWeatherInterpolations>
    {
        [ProtoMember(1, ValueTypes.Class, Kind = LabelKinds.Repeated)]
        public SeasonWeatherInterpolationMessage[] SeasonWeatherInterlops
        {
            get;
            set;
        }
    }
}
