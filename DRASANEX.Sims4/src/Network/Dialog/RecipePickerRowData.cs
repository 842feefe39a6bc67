/*
 * Protobuf row for a recipe picker and the largest row type here. On top of the required shared
 * row fields it carries prices, a skill level, linked option ids, ingredients, bucks costs, subrow
 * settings, icons and an optional group override. Ingredients, bucks costs and the group override
 * are embedded RecipeIngredientData, RecipeBucksCostData and RecipeGroupOverrideData messages.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;
using System;
using Sims4.GameData.Enums;

namespace DRASANEX.Sims4.Network.Dialog {
    public class RecipePickerRowData : ProtoMessageBase<RecipePickerRowData> {
        
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
        public PickerBaseRowData BaseData { get; set; }

        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Price { get; set; }

        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SkillLevel { get; set; }

        [ProtoMember(4, ValueTypes.UInt32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public uint[] LinkedOptionIds { get; set; }

        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public ResourceKey EventIcon { get; set; }

        [ProtoMember(6, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool VisibleAsSubrow { get; set; }

        /// <summary>
        /// Repeated embedded messages, each of which needs its Required IngredientName.
        /// </summary>
        [ProtoMember(7, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public RecipeIngredientData[] Ingredients { get; set; }

        [ProtoMember(8, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint PriceWithIngredients { get; set; }

        /// <summary>
        /// Fixed64 always takes eight bytes on the wire, whatever the value.
        /// </summary>
        [ProtoMember(9, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public UInt64 MtxId { get; set; }

        [ProtoMember(10, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString ServingDisplayName { get; set; }

        [ProtoMember(11, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint DiscountedPrice { get; set; }

        /// <summary>
        /// Price, DiscountedPrice and this flag are separate fields; nothing in this class ties
        /// their values together.
        /// </summary>
        [ProtoMember(12, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsDiscounted { get; set; }

        [ProtoMember(13, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ShowFullSubrows { get; set; }

        [ProtoMember(14, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public RecipeBucksCostData[] BucksCosts { get; set; }

        /// <summary>
        /// The only signed integer here; a negative value takes ten bytes as a varint.
        /// </summary>
        [ProtoMember(15, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int SubrowSortId { get; set; }

        [ProtoMember(16, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo LockedInCasIconInfo { get; set; }

        [ProtoMember(17, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public RecipeGroupOverrideData GroupOverride { get; set; }

        [ProtoMember(18, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString IngredientsList { get; set; }

        /// <summary>
        /// Sets VisibleAsSubrow to true to match its declared default; every other field starts at
        /// its type default.
        /// </summary>
        public RecipePickerRowData() {
            this.VisibleAsSubrow = true;
        }
    }
}
