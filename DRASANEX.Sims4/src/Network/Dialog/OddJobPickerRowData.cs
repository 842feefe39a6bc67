/*
 * Two protobuf messages for an odd-job picker. OddJobPickerData carries the repeated
 * OddJobPickerRowData rows along with a star ranking, a background resource key and a flag to hide
 * the rating. Each row adds a customer id, several texts and several icons to the shared
 * PickerBaseRowData fields.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using System;
using DRASANEX.Sims4.Network.Localization;
using System.ComponentModel;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;

namespace DRASANEX.Sims4.Network.Dialog {
    public class OddJobPickerRowData : ProtoMessageBase<OddJobPickerRowData> {
        /// <summary>
        /// Unlike the other picker row types in this namespace, BaseData here is optional rather
        /// than Required, so a row without it is still well-formed under proto2 rules.
        /// </summary>
        [ProtoMember(1, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public PickerBaseRowData BaseData { get; set; }

        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong CustomerId { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString CustomerDescription { get; set; }

        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString TipTitle { get; set; }

        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo TipIcon { get; set; }

        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo CustomerThumbnailOverride { get; set; }

        [ProtoMember(7, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo CustomerBackground { get; set; }

        [ProtoMember(8, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString CustomerName { get; set; }
    }

    public class OddJobPickerData : ProtoMessageBase<OddJobPickerData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public OddJobPickerRowData[] RowData { get; set; }

        /// <summary>
        /// Optional with a declared default of 0. HideStarRating is a separate flag, so a ranking
        /// can be sent while the rating is hidden.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint StarRanking { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public ResourceKey PickerBackground { get; set; }

        [ProtoMember(4, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool HideStarRating { get; set; }
    }
}
