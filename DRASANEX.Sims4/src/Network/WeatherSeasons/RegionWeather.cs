/*
 * Protobuf message for one region's weather: five required fields (an id, a nested interpolation
 * set, an event id and two unsigned timestamps), a repeated list of forecast values, and two
 * optional override values defaulting to 0.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.WeatherSeasons
{
    public class RegionWeather : ProtoMessageBase<RegionWeather>
    {
        /// <summary>
        /// Region and WeatherEvent use Fixed64, eight bytes each, while the time fields use varint
        /// UInt64.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong Region
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Class, Kind = LabelKinds.Required)]
        public SeasonWeatherInterpolations Weather
        {
            get;
            set;
        }

        [ProtoMember(3, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong WeatherEvent
        {
            get;
            set;
        }

        [ProtoMember(4, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ForecastTimeStamp
        {
            get;
            set;
        }

        [ProtoMember(5, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong NextWeatherEventTime
        {
            get;
            set;
        }

        /// <summary>
        /// Repeated unsigned 64-bit values with PackMode Direct, the same setting as
        /// ForecastInstanceIds in UiWeatherForecastUpdate; the array is null until assigned.
        /// </summary>
        [ProtoMember(6, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Direct)]
        public ulong[] Forecasts
        {
            get;
            set;
        }

        [DefaultValue(0)]
        [ProtoMember(7, ValueTypes.UInt64)]
        public ulong OverrideForecast
        {
            get;
            set;
        }

        [ProtoMember(8, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong OverrideForecastSeasonStamp
        {
            get;
            set;
        }
    }
}
