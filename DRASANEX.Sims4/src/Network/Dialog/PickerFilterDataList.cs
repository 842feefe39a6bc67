/*
 * Groups filter choices with two settings; UiDialogPicker holds a repeated array of these lists in
 * its FilterData field at tag 19.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Dialog
{
    public class PickerFilterDataList : ProtoMessageBase<PickerFilterDataList>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public PickerFilterData[] FilterData { get; set; }

        /// <summary>
        /// Typed uint here, while UiDialogPicker declares a bool of the same name at its tag 16.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint UseDropdownFilter { get; set; }

        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool AddAllCategory { get; set; }
    }
}
