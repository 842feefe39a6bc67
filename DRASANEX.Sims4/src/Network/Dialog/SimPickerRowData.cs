/*
 * Protobuf row for a sim picker: the required shared row fields, a sim id, a default-selection
 * flag and a packed list of FailedCriteria values.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using DRASANEX.Sims4.Network;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Dialog {
    public class SimPickerRowData : ProtoMessageBase<SimPickerRowData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
        public PickerBaseRowData BaseData { get; set; }

        /// <summary>
        /// A plain UInt64 is varint-encoded, so smaller ids take fewer bytes, unlike the Fixed64
        /// ids in some other row types.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public UInt64 SimId { get; set; }

        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool SelectDefault { get; set; }

        [ProtoMember(4, ValueTypes.UInt32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public uint[] FailedCriteria { get; set; }
    }
}
