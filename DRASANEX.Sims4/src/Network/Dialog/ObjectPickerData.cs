/*
 * Protobuf message for an object picker dialog, holding its rows as repeated embedded
 * ObjectPickerRowData under field 1 and a column count under field 2.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using DRASANEX.Sims4.Network.UI;

namespace DRASANEX.Sims4.Network.Dialog {
    public class ObjectPickerData : ProtoMessageBase<ObjectPickerData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public ObjectPickerRowData[] RowData { get; set; }

        /// <summary>
        /// Optional; the declared default is 0.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint NumColumns { get; set; }
    }
}
