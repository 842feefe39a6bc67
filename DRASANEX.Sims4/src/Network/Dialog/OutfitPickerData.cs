/*
 * Carries outfit picker rows, a thumbnail kind and a repeated list of outfit category filters;
 * UiDialogPicker carries it in its OutfitPickerData field.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Dialog {
    public class OutfitPickerData : ProtoMessageBase<OutfitPickerData> {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public OutfitPickerRowData[] RowData { get; set; }
        
        [ProtoMember(2, ValueTypes.Enum)]
        [DefaultValue(0)]
        public ObjectPickerThumbnailType ThumbnailType { get; set; }

        [ProtoMember(3, ValueTypes.UInt, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Linear)]
        public uint[] OutfitCategoryFilters { get; set; }
        
        /// <summary>
        /// Members start at 1, so the declared default of 0 on ThumbnailType matches no named
        /// member; these numbers go over the wire, so they must not change.
        /// </summary>
        public enum ObjectPickerThumbnailType
        {
            SimInfo = 1,
            Mannequin = 2
        }
    }
}
