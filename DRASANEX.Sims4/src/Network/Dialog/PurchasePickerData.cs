/*
 * Describes a purchase picker: its rows, the object ids it is tied to, display switches,
 * categories, selection limits and subtotal text and cost. UiDialogPicker sends it in its
 * ShopPickerData field at tag 12. PurchasePickerCategory uses the same tags 1 to 3 as
 * PickerFilterData and adds a disabled tooltip at tag 4.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Dialog;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Dialog {
    public class PurchasePickerData : ProtoMessageBase<PurchasePickerData> {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public PurchasePickerRowData[] RowData { get; set; }
        
        /// <summary>
        /// Declared Fixed64, as is InventoryObjectId at tag 6, rather than the ULong used for ids
        /// in the other messages; changing the ValueTypes value changes the wire encoding, so both
        /// sides would stop agreeing.
        /// </summary>
        [ProtoMember(2, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ObjectId { get; set; }
        
        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ShowDescription { get; set; }

        /// <summary>
        /// Still declared despite Obsolete, so tag 4 stays bound to this bool; giving 4 to a new
        /// field would make data written with this member read into that field.
        /// </summary>
        [Obsolete("Removed on 2021-11-26")]
        [ProtoMember(4, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool MailmanPurchase { get; set; }
        
        [ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public PurchasePickerCategory[] Categories { get; set; }
        
        [ProtoMember(6, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong InventoryObjectId { get; set; }

        [ProtoMember(7, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ShowCost { get; set; }

        /// <summary>
        /// MaxSelectableInRow here and MaxSelectableRows at tag 15 are separate fields, and both
        /// default to 0.
        /// </summary>
        [ProtoMember(8, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint MaxSelectableInRow { get; set; }

        [ProtoMember(9, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ShowDescriptionTooltip { get; set; }
        
        [ProtoMember(10, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool UseDialogPickResponse { get; set; }
        
        [ProtoMember(11, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString RightCustomText { get; set; }

        [ProtoMember(12, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString SubTotalText { get; set; }
        
        [ProtoMember(13, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint SubTotalCost { get; set; }

        [ProtoMember(14, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint DeliveryMethod { get; set; }
        
        [ProtoMember(15, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint MaxSelectableRows { get; set; }
    }
    
    public class PurchasePickerCategory : ProtoMessageBase<PurchasePickerCategory> {
        [ProtoMember(1, ValueTypes.UInt, Kind = LabelKinds.Required)]
        public uint TagType { get; set; }

        /// <summary>
        /// Qualified as UI.IconInfo because this file has no using for the UI namespace, unlike
        /// PickerFilterData; it resolves through the enclosing Network namespace.
        /// </summary>
        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public UI.IconInfo IconInfo { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString Description { get; set; }

        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString DisabledTooltip { get; set; }
    }
}
