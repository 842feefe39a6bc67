/*
 * Message listing retail markup choices, each a localized name with a multiplier and a selected
 * flag.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    /// <summary>
    /// One choice in the list; only Name is required.
    /// </summary>
    public class RetailMarkupMultiplierEntry : ProtoMessageBase<RetailMarkupMultiplierEntry>
    {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
        public LocalizedString Name { get; set; }

        [ProtoMember(2, ValueTypes.Float), DefaultValue(0.0f)]
        public float Multiplier { get; set; }

        /// <summary>
        /// Nothing here limits how many entries in the list are marked selected.
        /// </summary>
        [ProtoMember(3, ValueTypes.Bool), DefaultValue(false)]
        public bool IsSelected { get; set; }
    }

    public class RetailMarkupMultiplierMessage : ProtoMessageBase<RetailMarkupMultiplierMessage>
    {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public RetailMarkupMultiplierEntry[] MarkupMultipliers { get; set; }
    }
}
