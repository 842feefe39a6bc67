/*
 * Wraps one full UiDialogPicker inside a multi-picker, along with a numeric PickerId and two
 * optional tooltips.
 */
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Dialog
{
    public class UiDialogMultiPickerItem : ProtoMessageBase<UiDialogMultiPickerItem>
    {
        [ProtoMember(1, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiDialogPicker PickerData { get; set; }

        /// <summary>
        /// Sits beside the embedded picker rather than inside it, so each entry in
        /// UiDialogMultiPicker.MultiPickerItems carries its number at this level.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint PickerId { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString DisabledTooltip { get; set; }

        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString MaxSelectedTooltip { get; set; }
    }
}
