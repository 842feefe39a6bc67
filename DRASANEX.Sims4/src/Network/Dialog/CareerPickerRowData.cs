/*
 * Obsolete protobuf row for a career picker that pairs the shared PickerBaseRowData with a list of
 * work days; each work day is a nested message holding a required start time and end time.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using System;
using DRASANEX.Sims4.Network.UI;

namespace DRASANEX.Sims4.Network.Dialog {
    [Obsolete("removed on 2018-11-13")]
    public class CareerPickerRowData : ProtoMessageBase<CareerPickerRowData> { 
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
        public PickerBaseRowData BaseData { get; set; }
        [ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public CareerWorkDay[] WorkDays { get; set; }

        /// <summary>
        /// Both times are Required, so under proto2 rules a work day missing either one is not
        /// well-formed.
        /// </summary>
        public class CareerWorkDay : ProtoMessageBase<CareerWorkDay> {
            [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
            public UiDayAndTime StartTime { get; set; }

            [ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Required)]
            public UiDayAndTime EndTime { get; set; }
        }
    }
}
