/*
 * Protobuf message with one repeated field of signed 64-bit integers, typed Int64 rather than an
 * enum, using PackMode Direct.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.WeatherSeasons
{
    public class UiWeatherUpdate : ProtoMessageBase<UiWeatherUpdate>
    {
        [ProtoMember(1, ValueTypes.Int64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Direct)]
        public long[] WeatherTypeEnums
        {
            get;
            set;
        }
    }
}
