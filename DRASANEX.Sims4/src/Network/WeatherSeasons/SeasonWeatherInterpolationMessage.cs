/*
 * Protobuf message carrying one typed value change: a required type selector and two required
 * value-and-time pairs, StartValue at StartTime and EndValue at EndTime, as 32-bit floats and
 * unsigned 64-bit times. Nothing in the class checks that EndTime comes after StartTime or that
 * the values fall in any range. SeasonWeatherInterpolations collects these entries in a repeated
 * field.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.WeatherSeasons
{
    public class SeasonWeatherInterpolationMessage : ProtoMessageBase<SeasonWeatherInterpolationMessage>
    {
        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public SeasonWeatherInterpolatedType MessageType
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Float, Kind = LabelKinds.Required)]
        public float StartValue
        {
            get;
            set;
        }

        [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong StartTime
        {
            get;
            set;
        }

        [ProtoMember(4, ValueTypes.Float, Kind = LabelKinds.Required)]
        public float EndValue
        {
            get;
            set;
        }

        [ProtoMember(5, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// Values are explicit and grouped in numeric blocks, 0 to 4, 1000 to 1016 and 2000 to
        /// 2010; these numbers go on the wire, so a new member needs an unused number and existing
        /// ones must not change, while adding a member leaves the others' values untouched because
        /// each is set explicitly.
        /// </summary>
        public enum SeasonWeatherInterpolatedType
        {
            Season = 0,
            LeafAccumulation = 1,
            FlowerGrowth = 2,
            FoliageReduction = 3,
            FoliageColorshift = 4,
            Rainfall = 1000,
            Snowfall = 1001,
            RainAccumulation = 1002,
            SnowAccumulation = 1003,
            WindowFrost = 1004,
            WaterFrozen = 1005,
            Wind = 1006,
            Temperature = 1007,
            Thunder = 1008,
            Lightning = 1009,
            SnowFreshness = 1010,
            StoryAct = 1011,
            EcoFootprint = 1012,
            AcidRain = 1013,
            StarwarsResistance = 1014,
            StarwarsFirstOrder = 1015,
            SnowIciness = 1016,
            SkyboxPartlyCloudy = 2000,
            SkyboxClear = 2001,
            SkyboxLightrainclouds = 2002,
            SkyboxDarkrainclouds = 2003,
            SkyboxLightsnowclouds = 2004,
            SkyboxDarksnowclouds = 2005,
            SkyboxCloudy = 2006,
            SkyboxHeatwave = 2007,
            SkyboxStrange = 2008,
            SkyboxVeryStrange = 2009,
            SkyboxIndustrial = 2010
        }
    }
}
