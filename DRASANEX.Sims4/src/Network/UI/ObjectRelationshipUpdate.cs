/*
 * Message that starts, updates or stops a relationship value shown for a target object; unlike the
 * interrogation message, no field here is required.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class ObjectRelationshipUpdate : ProtoMessageBase<ObjectRelationshipUpdate>
    {
        public enum UpdateType
        {
            Start,
            Update,
            Stop
        }

        /// <summary>
        /// Sets Type to Update so a new instance matches the declared default instead of Start, the
        /// zero value.
        /// </summary>
        public ObjectRelationshipUpdate()
        {
            Type = UpdateType.Update;
        }

        [ProtoMember(1, ValueTypes.Enum), DefaultValue(UpdateType.Update)]
        public UpdateType Type { get; set; }

        [ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
        public ulong TargetId { get; set; }

        [ProtoMember(3, ValueTypes.Float), DefaultValue(0f)]
        public float Value { get; set; }
    }
}
