/*
 * Bundles several pickers into one dialog: a repeated list of UiDialogMultiPickerItem entries, a
 * style, and a bool with a tooltip both named for selection equality.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;

namespace DRASANEX.Sims4.Network.Dialog
{
    public class UiDialogMultiPicker : ProtoMessageBase<UiDialogMultiPicker>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public UiDialogMultiPickerItem[] MultiPickerItems { get; set; }

        [ProtoMember(2, ValueTypes.Enum)]
        [DefaultValue(0)]
        public UiDialogMultiPickerStyle MultiPickerStyle { get; set; }

        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool MultiPickerSelectionEquality { get; set; }

        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString MultiSelectionInequalityTooltip { get; set; }

        /// <summary>
        /// Default is set to 0, and the unnumbered members follow as 1 and 2; inserting a member
        /// above PhotopairSelect would shift its wire value.
        /// </summary>
        public enum UiDialogMultiPickerStyle
        {
            Default = 0,
            PhotopairOrganizeDelete,
            PhotopairSelect
        }
    }
}
