/*
 * Sends Sims to a zone, carrying a fixed64 zone id, a packed list of fixed64 Sim ids and the
 * active Sim id.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class TravelSimsToZone : ProtoMessageBase<TravelSimsToZone>
    {
        [DefaultValue(0), ProtoMember(1, ValueTypes.Fixed64)]
        public ulong ZoneId { get; set; }

        [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] SimIds { get; set; }

        [DefaultValue(0), ProtoMember(3, ValueTypes.Fixed64)]
        public ulong ActiveSimId { get; set; }
    }
}
