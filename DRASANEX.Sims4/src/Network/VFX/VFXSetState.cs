/*
 * Protobuf message with three required fields, two unsigned 64-bit ids and a signed 32-bit state
 * index, plus an optional transition type whose declared default is HardTransition.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.VFX
{
    public class VFXSetState : ProtoMessageBase<VFXSetState>
    {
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

        [ProtoMember(3, ValueTypes.Int32, Kind = LabelKinds.Required)]
        public int StateIndex
        {
            get;
            set;
        }

        [ProtoMember(4, ValueTypes.Enum)]
        [DefaultValue(VFXTransitionType.HardTransition)]
        public VFXTransitionType TransitionType
        {
            get;
            set;
        }

        /// <summary>
        /// Sets TransitionType explicitly so a new instance agrees with its DefaultValue attribute
        /// even if HardTransition is not the enum's zero member.
        /// </summary>
        public VFXSetState()
        {
            TransitionType = VFXTransitionType.HardTransition;
        }
    }
}
