/*
 * Message describing one activity for a sign display: a localized name, a localized description
 * and an icon, each optional with a null default.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class DynamicSignActivityInfo : ProtoMessageBase<DynamicSignActivityInfo>
    {
        [ProtoMember(1, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString Name { get; set; }

        [ProtoMember(2, ValueTypes.Message), DefaultValue(null)]
        public LocalizedString Description { get; set; }

        [ProtoMember(3, ValueTypes.Message), DefaultValue(null)]
        public IconInfo Icon { get; set; }
    }
}
