/*
 * Obsolete protobuf message that wraps the career picker rows, each serialized under field 1 as an
 * embedded CareerPickerRowData.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Dialog {
    [Obsolete("removed on 2018-11-13")]
    public class CareerPickerData : ProtoMessageBase<CareerPickerData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public CareerPickerRowData[] RowData { get; set; }
    }
}
