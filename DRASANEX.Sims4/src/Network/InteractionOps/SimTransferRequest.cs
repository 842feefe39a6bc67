/*
 * Moves a Sim between households, carrying the source household id, the target household id and
 * the active Sim id, all fixed64 and defaulting to 0.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class SimTransferRequest : ProtoMessageBase<SimTransferRequest>
    {
        [DefaultValue(0), ProtoMember(1, ValueTypes.Fixed64)]
        public ulong SourceHouseholdId { get; set; }

        [DefaultValue(0), ProtoMember(2, ValueTypes.Fixed64)]
        public ulong TargetHouseholdId { get; set; }

        [DefaultValue(0), ProtoMember(3, ValueTypes.Fixed64)]
        public ulong ActiveSimId { get; set; }
     }
}
