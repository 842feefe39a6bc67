/*
 * Defines UI protobuf messages: an obsolete in-game day and time, a screen slam with text, icon,
 * Sim and audio references, lot display details with icons and challenge strings, household
 * display info with packed Sim ids, and a Sim's location flags relative to lots. Each class passes
 * itself to the generic message base. Every field not marked Required or Repeated carries a
 * declared default of 0, false or null.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    /// <summary>
    /// Marked Obsolete, so the compiler warns at each use, but the class remains a complete message
    /// type.
    /// </summary>
    [Obsolete("removed on 2019-06-18")]
    public class UiDayAndTime : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.UiDayAndTime>
    {
        /// <summary>
        /// Members take implicit values Sunday = 0 through Saturday = 6, the numbers carried in
        /// field 1.
        /// </summary>
        public enum DaysInWeek
        {
            Sunday,
            Monday,
            Tuesday,
            Wednesday,
            Thursday,
            Friday,
            Saturday
        }

        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public UiDayAndTime.DaysInWeek Day { get; set; }
        /// <summary>
        /// Hour and Minute are plain required uints, and the class itself sets no range on them.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint Hour { get; set; }
        [ProtoMember(3, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint Minute { get; set; }
    }

    public class UiScreenSlam : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.UiScreenSlam>
    {
        /// <summary>
        /// Implicit values run from Small = 0 to ExtraLarge = 3; Types below gives Legacy = 0 and
        /// Custom = 1.
        /// </summary>
        public enum UiScreenSlamSize
        {
            Small,
            Medium,
            Large,
            ExtraLarge
        }

        public enum Types
        {
            Legacy,
            Custom,
        }

        /// <summary>
        /// Type and Size are carried as plain uints, not through the nested enum types.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Type { get; set; }
        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Name { get; set; }
        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Icon { get; set; }
        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Size { get; set; }
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Title { get; set; }
        [ProtoMember(6, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }
        [ProtoMember(7, ValueTypes.String)]
        [DefaultValue(null)]
        public string UiKey { get; set; }
        [ProtoMember(8, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey AudioSting { get; set; }
    }

    public class LotDisplayInfo : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.LotDisplayInfo>
    {
        [ProtoMember(1, ValueTypes.String)]
        [DefaultValue(null)]
        public string LotName { get; set; }
        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue(null)]
        public string HouseholdName { get; set; }
        /// <summary>
        /// Both lists are repeated messages, written as one field-3 or field-4 record per element
        /// in array order.
        /// </summary>
        [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.UI.IconInfo[] IconInfos { get; set; }
        [ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString[] LotChallenges { get; set; }
    }

    public class HouseholdDisplayInfo : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.HouseholdDisplayInfo>
    {
        /// <summary>
        /// HouseholdId is required; all three ids here use Fixed64, so each takes eight bytes
        /// whatever its value.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong HouseholdId { get; set; }
        [ProtoMember(2, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong LotId { get; set; }
        /// <summary>
        /// Packed Fixed64 puts all Sim ids in one field-3 record, so three ids give a 24-byte
        /// payload.
        /// </summary>
        [ProtoMember(3, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Pack)]
        public ulong[] AtHomeSimIds { get; set; }
    }

    /// <summary>
    /// Each location flag is optional with a declared default of false, and SimId is a Fixed64 with
    /// a default of 0.
    /// </summary>
    public class SimRelativeLotLocation : ProtoMessageBase<SimRelativeLotLocation>
    {
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }
        [ProtoMember(2, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool OnActiveLot { get; set; }
        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool HomeZoneActive { get; set; }
        [ProtoMember(4, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsOnVacation { get; set; }
    }
}
