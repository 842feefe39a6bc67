/*
 * Protobuf row for a lot picker, made of the required shared row fields plus an optional lot
 * description message.
 */
using DRASANEX.Sims4.Network.Lot;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Dialog {
    public class LotPickerRowData : ProtoMessageBase<LotPickerRowData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
        public PickerBaseRowData BaseData { get; set; }

        /// <summary>
        /// Optional with a declared default of null, so a row may carry no lot info at all.
        /// </summary>
        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LotInfoItem LotInfoItem { get; set; }

        public LotPickerRowData() {
        }
    }
}
