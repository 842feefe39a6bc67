/*
 * Carries one calendar entry: an event type, an icon, a start time, lot and zone ids, a localized
 * description, and repeated lists of sim ids and tradition ids.
 */
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.UI;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Dialog
{
    public class UiCalendarMessage : ProtoMessageBase<UiCalendarMessage>
    {
        [ProtoMember(1, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint EventType { get; set; }

        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public IconInfo CalendarIcon { get; set; }

        [ProtoMember(3, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong StartTime { get; set; }

        [ProtoMember(4, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong LotId { get; set; }

        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString Description { get; set; }

        /// <summary>
        /// Like every repeated member in these messages, SimIds and TraditionIds carry no
        /// DefaultValue; only the single-valued fields declare one.
        /// </summary>
        [ProtoMember(6, ValueTypes.ULong, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Linear)]
        public ulong[] SimIds { get; set; }

        [ProtoMember(7, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong ZoneId { get; set; }

        [ProtoMember(8, ValueTypes.ULong, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Linear)]
        public ulong[] TraditionIds { get; set; }
    }
}
