/*
 * One world and its zones: a plain name, a localized default name, a world id, and a repeated list
 * of ZoneInfo messages, each of which also carries a WorldId. CASAvailableZonesInfo nests a list
 * of these messages.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class WorldZonesInfo : ProtoMessageBase<WorldZonesInfo>
    {
        [DefaultValue(null), ProtoMember(1, ValueTypes.String)]
        public string Name { get; set; }

        [DefaultValue(null), ProtoMember(2, ValueTypes.Message)]
        public LocalizedString DefaultName { get; set; }

        [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public ZoneInfo[] Zones { get; set; }

        [DefaultValue(0), ProtoMember(4, ValueTypes.UInt32)]
        public uint WorldId { get; set; }
    }
}
