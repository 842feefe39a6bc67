/*
 * Protobuf message for a sim picker dialog: the SimPickerRowData rows, a show-names flag, optional
 * club building info, a packed RelBitCollectionIds list and a column count.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using DRASANEX.Sims4.Network;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Clubs;

namespace DRASANEX.Sims4.Network.Dialog {
    public class SimPickerData : ProtoMessageBase<SimPickerData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public SimPickerRowData[] RowData { get; set; }

        [ProtoMember(2, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool ShouldShowNames { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public ClubBuildingInfo ClubBuildingInfo { get; set; }

        /// <summary>
        /// Tags jump from 3 to 11, so numbers 4 to 10 are not declared here. Tags must match on
        /// both ends of the wire.
        /// </summary>
        [ProtoMember(11, ValueTypes.UInt32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public uint[] RelBitCollectionIds { get; set; }

        [ProtoMember(12, ValueTypes.UInt32)]
        [DefaultValue(3L)]
        public uint ColumnCount { get; set; }

        /// <summary>
        /// Sets the two non-zero defaults that the attributes declare: true for ShouldShowNames and
        /// 3 for ColumnCount.
        /// </summary>
        public SimPickerData() {
            this.ShouldShowNames = true;
            this.ColumnCount = 3;
        }
    }
}
