/*
 * Describes one filter choice for a picker: a required tag type plus an optional icon and a
 * localized description.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Dialog;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.UI;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Dialog
{
    public class PickerFilterData : ProtoMessageBase<PickerFilterData>
    {
        /// <summary>
        /// Required, so it carries no DefaultValue like the optional fields do;
        /// PurchasePickerCategory repeats this same layout in tags 1 to 3.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt, Kind = LabelKinds.Required)]
        public uint TagType { get; set; }

        [ProtoMember(2, ValueTypes.Message)]
        [DefaultValue(null)]
        public IconInfo IconInfo { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString Description { get; set; }
    }
}
