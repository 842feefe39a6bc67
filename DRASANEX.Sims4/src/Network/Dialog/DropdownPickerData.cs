/*
 * Defines the messages for a dropdown picker. DropdownPickerData holds an optional default item, a
 * repeated list of UiDialogDropdownItem entries, an invalid-state tooltip, a selected id and an
 * options word. Each item pairs localized text and an icon with a numeric Id. Both classes get
 * their serialization from ProtoMessageBase, and the ProtoMember tag numbers map each property to
 * its field.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.UI;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Dialog
{
    public class DropdownPickerData : ProtoMessageBase<DropdownPickerData>
    {
        [ProtoMember(1, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiDialogDropdownItem DefaultItem { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public UiDialogDropdownItem[] Items { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString InvalidTooltip { get; set; }

        /// <summary>
        /// Same uint type as UiDialogDropdownItem.Id, the only numeric field an item carries.
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint SelectedItemId { get; set; }

        [ProtoMember(5, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint Options { get; set; }
        
    }

    public class UiDialogDropdownItem : ProtoMessageBase<UiDialogDropdownItem>
    {
        [ProtoMember(1, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString Text { get; set; }

        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public IconInfo IconInfo { get; set; }

        [ProtoMember(3, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint Id { get; set; }
    }
}
