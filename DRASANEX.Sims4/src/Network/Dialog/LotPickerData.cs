/*
 * Wraps a repeated list of lot picker rows as field 1; UiDialogPicker carries it in its
 * LotPickerData field at tag 13.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Dialog {
    public class LotPickerData : ProtoMessageBase<LotPickerData> {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public LotPickerRowData[] RowData { get; set; }
    }
}
