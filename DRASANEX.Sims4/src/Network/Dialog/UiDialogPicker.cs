/*
 * Describes a picker dialog: a required kind and title, owner and target sim ids, selection limits
 * and display flags, and one optional payload message for each picker kind, such as recipe, sim,
 * object, outfit, purchase, lot, dropdown and odd-job data. Generic rows travel in RowPickerData
 * and filter lists in FilterData. UiDialogMultiPickerItem embeds this message to build
 * multi-pickers.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Dialog;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.UI;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Dialog
{
    public class UiDialogPicker : ProtoMessageBase<UiDialogPicker>
    {
        /// <summary>
        /// Type and Title are the two Required members and carry no DefaultValue; every other
        /// single-valued member declares one.
        /// </summary>
        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public ObjectPickerType Type { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Required)]
        public LocalizedString Title { get; set; }

        [ProtoMember(3, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong OwnerSimId { get; set; }

        [ProtoMember(4, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong TargetSimId { get; set; }

        /// <summary>
        /// This member and CareerPickerData at tag 9 stay declared despite Obsolete, so tags 5 and
        /// 9 remain bound to them and are not handed to new fields.
        /// </summary>
        [Obsolete("Removed on 2018-02-21")]
        [ProtoMember(5, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool MultiSelect { get; set; }

        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue(null)]
        public RecipePickerData RecipePickerData { get; set; }

        [ProtoMember(7, ValueTypes.Message)]
        [DefaultValue(null)]
        public SimPickerData SimPickerData { get; set; }

        [ProtoMember(8, ValueTypes.Message)]
        [DefaultValue(null)]
        public ObjectPickerData ObjectPickerData { get; set; }

        [Obsolete("Removed on 2018-11-13")]
        [ProtoMember(9, ValueTypes.Message)]
        [DefaultValue(null)]
        public CareerPickerData CareerPickerData { get; set; }

        [ProtoMember(10, ValueTypes.Message)]
        [DefaultValue(null)]
        public OutfitPickerData OutfitPickerData { get; set; }

        /// <summary>
        /// MaxSelectable and MinSelectable sit at tags 11 and 18, not side by side; a new field
        /// takes a number above 27, the highest in use.
        /// </summary>
        [ProtoMember(11, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint MaxSelectable { get; set; }

        [ProtoMember(12, ValueTypes.Message)]
        [DefaultValue(null)]
        public PurchasePickerData ShopPickerData { get; set; }

        [ProtoMember(13, ValueTypes.Message)]
        [DefaultValue(null)]
        public LotPickerData LotPickerData { get; set; }

        [ProtoMember(14, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsSortable { get; set; }

        [ProtoMember(15, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool HideRowDescription { get; set; }

        [ProtoMember(16, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool UseDropdownFilter { get; set; }

        [ProtoMember(17, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public PickerBaseRowData[] RowPickerData { get; set; }

        [ProtoMember(18, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint MinSelectable { get; set; }

        [ProtoMember(19, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public PickerFilterDataList[] FilterData { get; set; }

        [ProtoMember(20, ValueTypes.Message)]
        [DefaultValue(null)]
        public DropdownPickerData DropdownPickerData { get; set; }

        [ProtoMember(21, ValueTypes.Enum)]
        [DefaultValue(0)]
        public UiDialogPickerDescriptionDisplay DescriptionDisplay { get; set; }

        [ProtoMember(22, ValueTypes.Message)]
        [DefaultValue(null)]
        public OddJobPickerData OddJobPickerData { get; set; }

        [ProtoMember(23, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint ControlIdType { get; set; }

        [ProtoMember(24, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint CurrentSelected { get; set; }

        [ProtoMember(25, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString CounterLabelText { get; set; }

        [ProtoMember(26, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString HelpTooltip { get; set; }

        [ProtoMember(27, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool BubbleUpSelected { get; set; }

        /// <summary>
        /// Numbered explicitly from 1 to 22, so reordering lines is harmless, but changing a number
        /// changes the wire value.
        /// </summary>
        public enum ObjectPickerType
        {
            Recipe = 1,
            Interaction = 2,
            Sim = 3,
            Object = 4,
            PieMenu = 5,
            Career = 6,
            Outfit = 7,
            Purchase = 8,
            Lot = 9,
            SimClub = 10,
            Item = 11,
            ObjectLarge = 12,
            Dropdown = 13,
            ObjectSquare = 14,
            OddJobs = 15,
            Missions = 16,
            LargeTextFlair = 17,
            Photo = 18,
            Sell = 19,
            Quests = 20,
            ObjectText = 21,
            ObjectTextAdd = 22
        }

        /// <summary>
        /// Starts at 1, while DescriptionDisplay declares a default of 0, which names no member
        /// here.
        /// </summary>
        public enum UiDialogPickerDescriptionDisplay
        {
            Default = 1,
            NoDescription = 2,
            FullDescription = 3
        }
    }
}
