/*
 * Progress report for one interaction: the Sim as a fixed64 id, a localized name, the interaction
 * id, and the current percent with its rate of change as 32-bit floats.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class InteractionProgressUpdate : ProtoMessageBase<InteractionProgressUpdate>
    {
        [DefaultValue(0), ProtoMember(1, ValueTypes.Fixed64)]
        public ulong SimId { get; set; }

        [DefaultValue(null), ProtoMember(2, ValueTypes.Message)]
        public LocalizedString Name { get; set; }

        [DefaultValue(0f), ProtoMember(3, ValueTypes.Float)]
        public float Percent { get; set; }

        [DefaultValue(0f), ProtoMember(4, ValueTypes.Float)]
        public float RateChange { get; set; }

        [DefaultValue(0), ProtoMember(5, ValueTypes.UInt64)]
        public ulong InteractionId { get; set; }
    }
}
