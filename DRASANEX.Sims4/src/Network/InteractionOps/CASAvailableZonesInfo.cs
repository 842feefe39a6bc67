/*
 * List of worlds, each a WorldZonesInfo that carries its own zones, sent as repeated nested
 * messages under tag 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class CASAvailableZonesInfo : ProtoMessageBase<CASAvailableZonesInfo>
    {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public WorldZonesInfo[] Zones { get; set; }
    }
}
