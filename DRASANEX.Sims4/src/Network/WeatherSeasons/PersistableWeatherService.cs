/*
 * Protobuf message with one repeated field, number 1, holding RegionWeather entries; the array is
 * null until assigned.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.WeatherSeasons
{
    public class PersistableWeatherService : ProtoMessageBase<PersistableWeatherService>
    {
        [ProtoMember(1, ValueTypes.Class, Kind = LabelKinds.Repeated)]
        public RegionWeather[] RegionWeathers
        {
            get;
            set;
        }
    }
}
