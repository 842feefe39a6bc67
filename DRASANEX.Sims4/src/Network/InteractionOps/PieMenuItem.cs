/*
 * One pie menu entry: a required numeric id and localized label, packed lists of related skill and
 * target ids, icons as resource keys and IconInfo messages, disabled and success tooltips, a
 * category key, score, mood data and a priority. Tags run from 1 to 7 and then from 9 to 17, and
 * fields are matched only by these numbers, so they must stay as they are.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class PieMenuItem : ProtoMessageBase<PieMenuItem>
    {
        [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint Id { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Required)]
        public LocalizedString LocString { get; set; }

        /// <summary>
        /// RelatedSkills and TargetIds are packed varint ulong lists, while Mood at tag 13 is
        /// fixed64; the two encodings are not interchangeable on the wire.
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] RelatedSkills { get; set; }

        [ProtoMember(4, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] TargetIds { get; set; }
        
        [DefaultValue(null), ProtoMember(5, ValueTypes.Message)]
        public ResourceKey Icon { get; set; }

        [DefaultValue(null), ProtoMember(6, ValueTypes.Message)]
        public LocalizedString DisabledText { get; set; }

        [DefaultValue(null), ProtoMember(7, ValueTypes.Message)]
        public ResourceKey ScoreIcon { get; set; }
        
        [DefaultValue(0), ProtoMember(9, ValueTypes.UInt64)]
        public ulong CategoryKey { get; set; }

        [DefaultValue(false), ProtoMember(10, ValueTypes.Bool)]
        public bool IsSuper { get; set; }

        [DefaultValue(0f), ProtoMember(11, ValueTypes.Float)]
        public float Score { get; set; }

        /// <summary>
        /// Icons at tag 12 is its own repeated field, separate from the single Icon at tag 5 and
        /// ScoreIcon at tag 7; nothing in this class links them.
        /// </summary>
        [ProtoMember(12, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public ResourceKey[] Icons { get; set; }

        [DefaultValue(0), ProtoMember(13, ValueTypes.Fixed64)]
        public ulong Mood { get; set; }
        
        [DefaultValue(0), ProtoMember(14, ValueTypes.UInt32)]
        public uint MoodIntensity { get; set; }

        [DefaultValue(0), ProtoMember(15, ValueTypes.UInt32)]
        public uint PieMenuPriority { get; set; }
        
        [DefaultValue(null), ProtoMember(16, ValueTypes.Message)]
        public LocalizedString SuccessTooltip { get; set; }

        [ProtoMember(17, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public IconInfo[] IconInfos { get; set; }
    }
}
