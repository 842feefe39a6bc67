/*
 * Date and time split into separate uint32 fields for seconds, minutes, hours, date, month and
 * full year, plus a format hash. Each field defaults to 0 when absent, and this class does no
 * range checks on the values.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Localization
{
    public class LocalizedDateAndTimeData : ProtoMessageBase<LocalizedDateAndTimeData>
    {
        [DefaultValue(0), ProtoMember(1, ValueTypes.UInt32)]
        public uint Seconds { get; set; }

        [DefaultValue(0), ProtoMember(2, ValueTypes.UInt32)]
        public uint Minutes { get; set; }

        [DefaultValue(0), ProtoMember(3, ValueTypes.UInt32)]
        public uint Hours { get; set; }

        [DefaultValue(0), ProtoMember(4, ValueTypes.UInt32)]
        public uint Date { get; set; }

        [DefaultValue(0), ProtoMember(5, ValueTypes.UInt32)]
        public uint Month { get; set; }

        [DefaultValue(0), ProtoMember(6, ValueTypes.UInt32)]
        public uint FullYear { get; set; }

        [DefaultValue(0), ProtoMember(7, ValueTypes.UInt32)]
        public uint DateAndTimeFormatHash { get; set; }
    }
}
