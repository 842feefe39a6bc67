/*
 * Protobuf message holding the fields that every other picker row type in this namespace embeds as
 * BaseData: a required option id, enable and selection flags, a name, a description, a tooltip,
 * two icon forms and two tag lists.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;

namespace DRASANEX.Sims4.Network.Dialog {
    public class PickerBaseRowData : ProtoMessageBase<PickerBaseRowData> {

        /// <summary>
        /// The only Required field, so under proto2 rules a row without an option id is not
        /// well-formed.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Required)]
        public uint OptionId { get; set; }

        [ProtoMember(2, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool IsEnable { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString Name { get; set; }

        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public ResourceKey Icon { get; set; }

        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString Description { get; set; }

        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo IconInfo { get; set; }

        [ProtoMember(7, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString Tooltip { get; set; }

        [ProtoMember(8, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsSelected { get; set; }

        /// <summary>
        /// Packed: all tags are written as one length-delimited run of varints rather than as one
        /// tagged record each.
        /// </summary>
        [ProtoMember(9, ValueTypes.UInt32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public uint[] TagList { get; set; }

        [ProtoMember(10, ValueTypes.UInt32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public uint[] SecondTagList { get; set; }

        /// <summary>
        /// Sets IsEnable to true so a new row matches its declared default; every other field
        /// starts at its type default.
        /// </summary>
        public PickerBaseRowData() {
            IsEnable = true;
        }
    }
}
