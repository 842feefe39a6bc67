/*
 * Protobuf message describing how an object is shown in a hover tip: a style selector plus a long
 * run of optional text, icon, numeric and sparse-data fields, numbered 1 through 36 without gaps.
 * Single-value fields carry DefaultValue attributes, while the five repeated arrays have none and
 * stay null until assigned. The constructor sets both style fields to Disabled so a new instance
 * matches their declared defaults. Field numbers and wire types define the encoding, so an
 * existing number must keep its meaning and a new field needs an unused number, 37 or higher here.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.Sparse;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class UiObjectMetadata : ProtoMessageBase<UiObjectMetadata>
    {
        /// <summary>
        /// Members have no explicit values, so Disabled is 0 and the rest count up to
        /// ObjectRelationship at 7; an Enum field writes these numbers, so reordering or inserting
        /// a member changes what existing data decodes to.
        /// </summary>
        public enum HoverTipStyle
        {
            Disabled,
            Default,
            ConsumableCraftable,
            Gardening,
            Collection,
            CustomObject,
            IconTitleDescription,
            ObjectRelationship
        }

        /// <summary>
        /// Nested sparse-data message, null when not set.
        /// </summary>
        [ProtoMember(1, ValueTypes.Class)]
        [DefaultValue(null)]
        public SparseMessageData SparseData
        {
            get;
            set;
        }

        /// <summary>
        /// HoverTip and DebugHoverTip share the HoverTipStyle enum and both default to Disabled,
        /// but they are separate field numbers, so setting one leaves the other unchanged.
        /// </summary>
        [ProtoMember(2, ValueTypes.Enum)]
        [DefaultValue(HoverTipStyle.Disabled)]
        public HoverTipStyle HoverTip
        {
            get;
            set;
        }

        [DefaultValue(HoverTipStyle.Disabled)]
        [ProtoMember(3, ValueTypes.Enum)]
        public HoverTipStyle DebugHoverTip
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(4, ValueTypes.String)]
        public string CustomName
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(5, ValueTypes.Class)]
        public LocalizedString RecipeName
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed64 always takes eight bytes on the wire, unlike the varint UInt64 used for
        /// SpoiledTime and RelOverrideId; both hold a full 64-bit unsigned value.
        /// </summary>
        [ProtoMember(6, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong CrafterSimId
        {
            get;
            set;
        }

        /// <summary>
        /// Repeated field with no default attribute; as an auto-property it stays null until
        /// assigned, so readers should handle null as well as an empty array.
        /// </summary>
        [ProtoMember(7, ValueTypes.Class, Kind = LabelKinds.Repeated)]
        public LocalizedString[] BuffEffects
        {
            get;
            set;
        }

        [ProtoMember(8, ValueTypes.Class)]
        [DefaultValue(null)]
        public LocalizedString RecipeDescription
        {
            get;
            set;
        }

        [DefaultValue(0)]
        [ProtoMember(9, ValueTypes.UInt32)]
        public uint Quality
        {
            get;
            set;
        }

        [ProtoMember(10, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Servings
        {
            get;
            set;
        }

        /// <summary>
        /// Raw unsigned value kept apart from SpoiledTimeText in field 32; nothing in this class
        /// derives one from the other.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(11, ValueTypes.UInt64)]
        public ulong SpoiledTime
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(12, ValueTypes.Class)]
        public LocalizedString PercentageLeft
        {
            get;
            set;
        }

        [ProtoMember(13, ValueTypes.Class)]
        [DefaultValue(null)]
        public LocalizedString StyleName
        {
            get;
            set;
        }

        [ProtoMember(14, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SimoleonValue
        {
            get;
            set;
        }

        /// <summary>
        /// MainIcon is a single ResourceKey, while SubIcons in field 16 is a repeated list of them
        /// and IconInfos in field 34 is a further repeated field of a different element type.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(15, ValueTypes.Class)]
        public ResourceKey MainIcon
        {
            get;
            set;
        }

        [ProtoMember(16, ValueTypes.Class, Kind = LabelKinds.Repeated)]
        public ResourceKey[] SubIcons
        {
            get;
            set;
        }

        [ProtoMember(17, ValueTypes.Class)]
        [DefaultValue(null)]
        public LocalizedString QualityDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed32 stores the value as four bytes regardless of magnitude; for example 0xFF00FF00,
        /// being above 2^28, would take five bytes as a varint but four here.
        /// </summary>
        [ProtoMember(18, ValueTypes.Fixed32)]
        [DefaultValue(0)]
        public uint QualityColor
        {
            get;
            set;
        }

        /// <summary>
        /// ObjectInfoNames and ObjectInfoDescriptions are independent repeated fields; nothing in
        /// this class keeps their lengths equal or pairs entries by index.
        /// </summary>
        [ProtoMember(19, ValueTypes.Class, Kind = LabelKinds.Repeated)]
        public LocalizedString[] ObjectInfoNames
        {
            get;
            set;
        }

        [ProtoMember(20, ValueTypes.Class, Kind = LabelKinds.Repeated)]
        public LocalizedString[] ObjectInfoDescriptions
        {
            get;
            set;
        }

        [ProtoMember(21, ValueTypes.String)]
        [DefaultValue(null)]
        public string Inscription
        {
            get;
            set;
        }

        [ProtoMember(22, ValueTypes.String)]
        [DefaultValue(null)]
        public string CustomDescription
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(23, ValueTypes.Class)]
        public LocalizedString Header
        {
            get;
            set;
        }

        [ProtoMember(24, ValueTypes.Class)]
        [DefaultValue(null)]
        public LocalizedString Subtext
        {
            get;
            set;
        }

        [ProtoMember(25, ValueTypes.Class)]
        [DefaultValue(null)]
        public LocalizedString CraftedByText
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(26, ValueTypes.Class)]
        public LocalizedString StolenFromText
        {
            get;
            set;
        }

        [ProtoMember(27, ValueTypes.Class)]
        [DefaultValue(null)]
        public LocalizedString RarityText
        {
            get;
            set;
        }

        [ProtoMember(28, ValueTypes.Class)]
        [DefaultValue(null)]
        public LocalizedString SimoleonText
        {
            get;
            set;
        }

        [ProtoMember(29, ValueTypes.Class)]
        [DefaultValue(null)]
        public LocalizedString RelicDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Float is a 32-bit IEEE value written as four fixed bytes, defaulting to 0f.
        /// </summary>
        [DefaultValue(0f)]
        [ProtoMember(30, ValueTypes.Float)]
        public float EvolutionProgress
        {
            get;
            set;
        }

        [ProtoMember(31, ValueTypes.Class)]
        [DefaultValue(null)]
        public LocalizedString SeasonText
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(32, ValueTypes.Class)]
        public LocalizedString SpoiledTimeText
        {
            get;
            set;
        }

        [DefaultValue(0)]
        [ProtoMember(33, ValueTypes.UInt64)]
        public ulong RelOverrideId
        {
            get;
            set;
        }

        [ProtoMember(34, ValueTypes.Class, Kind = LabelKinds.Repeated)]
        public IconInfo[] IconInfos
        {
            get;
            set;
        }

        [DefaultValue(null)]
        [ProtoMember(35, ValueTypes.Class)]
        public LocalizedString SimoleonCustomText
        {
            get;
            set;
        }

        [ProtoMember(36, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint CreatureType
        {
            get;
            set;
        }

        /// <summary>
        /// Disabled is the enum's zero member, so this gives the same value an untouched property
        /// would have and keeps new instances consistent with the DefaultValue attributes.
        /// </summary>
        public UiObjectMetadata()
        {
            HoverTip = HoverTipStyle.Disabled;
            DebugHoverTip = HoverTipStyle.Disabled;
        }
    }
}
