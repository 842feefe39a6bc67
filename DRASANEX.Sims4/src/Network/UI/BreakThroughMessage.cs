/*
 * Message giving a sim's progress toward a breakthrough and how long to show it; all three fields
 * are marked required.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class BreakThroughMessage : ProtoMessageBase<BreakThroughMessage>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind=LabelKinds.Required)]
        public ulong SimId { get; set; }

        /// <summary>
        /// Unsigned, so progress cannot be negative.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt32, Kind=LabelKinds.Required)]
        public uint Progress { get; set; }

        [ProtoMember(3, ValueTypes.Float, Kind=LabelKinds.Required)]
        public float DisplayTime { get; set; }
    }
}
