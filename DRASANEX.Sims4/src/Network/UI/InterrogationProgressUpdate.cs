/*
 * Message that starts, updates or stops an interrogation progress display for a target, with the
 * current value and its decay rate.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class InterrogationProgressUpdate : ProtoMessageBase<InterrogationProgressUpdate>
    {
        /// <summary>
        /// Values are implicitly 0, 1 and 2 and go on the wire as numbers, so reordering the
        /// members changes their meaning.
        /// </summary>
        public enum UpdateType
        {
            Start,
            Update,
            Stop
        }

        /// <summary>
        /// Sets Type to Update to match its declared default; without this, a new instance would
        /// hold Start, the zero value.
        /// </summary>
        public InterrogationProgressUpdate()
        {
            Type = UpdateType.Update;
        }

        [ProtoMember(1, ValueTypes.Enum, Kind=LabelKinds.Required), DefaultValue(UpdateType.Update)]
        public UpdateType Type { get; set; }

        [ProtoMember(2, ValueTypes.UInt64, Kind=LabelKinds.Required)]
        public ulong TargetId { get; set; }

        [ProtoMember(3, ValueTypes.Float), DefaultValue(0f)]
        public float Value { get; set; }

        [ProtoMember(4, ValueTypes.Float), DefaultValue(0f)]
        public float DecayRate { get; set; }
    }
}
