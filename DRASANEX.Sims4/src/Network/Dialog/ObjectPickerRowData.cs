/*
 * Protobuf row for an object picker: the required shared row fields under tag 1, followed by
 * optional object and definition ids, a count, two rarity texts, a flair icon and a style number.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using System.ComponentModel;
using DRASANEX.Sims4.Network.UI;

namespace DRASANEX.Sims4.Network.Dialog {
    public class ObjectPickerRowData : ProtoMessageBase<ObjectPickerRowData> {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
        public PickerBaseRowData BaseData { get; set; }

        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public UInt64 ObjectId { get; set; }

        [ProtoMember(3, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public UInt64 DefId { get; set; }

        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Count { get; set; }
        
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString RarityText { get; set; }

        /// <summary>
        /// The declared default is true rather than the bool default of false, so the constructor
        /// below sets it to keep a new object in line with that default.
        /// </summary>
        [ProtoMember(6, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool UseCatalogProductThumbnails { get; set; }

        [ProtoMember(7, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString SecondRarityText { get; set; }

        [ProtoMember(8, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo FlairIcon { get; set; }
        
        /// <summary>
        /// Sent as a plain uint; nothing in this class names its possible values.
        /// </summary>
        [ProtoMember(9, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint ObjectPickerStyle { get; set; }

        public ObjectPickerRowData() {
            this.UseCatalogProductThumbnails = true;
        }
    }
}
