/*
 * Protobuf message with two required unsigned 64-bit ids and an optional transition type taken
 * from its own nested enum rather than a shared one.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.VFX
{
    public class VFXStop : ProtoMessageBase<VFXStop>
    {
        /// <summary>
        /// Implicit values make SoftTransition 0 and HardTransition 1, so the field's
        /// DefaultValue(0) means SoftTransition, which a new instance also holds.
        /// </summary>
        public enum VFXStopTransitionType
        {
            SoftTransition,
            HardTransition
        }

        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ObjectId
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ActorId
        {
            get;
            set;
        }

        [ProtoMember(3, ValueTypes.Enum)]
        [DefaultValue(0)]
        public VFXStopTransitionType TransitionType
        {
            get;
            set;
        }
    }
}
