/*
 * Stores one camera state as a serializable message: an optional target object id, target and
 * camera positions, a follow-mode flag, and the zone and household it belongs to. Properties are
 * plain get/set pairs over private fields, and ProtoMemberAttribute gives each a field number from
 * 1 to 6 and a value type. The three ulong ids share one value-type argument and start at 0, the
 * two Vector3 members start as null, and FollowMode starts false.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class GameplayCameraData : ProtoBuffer.Serialization.ProtoMessageBase<GameplayCameraData> {
        private ulong targetId = 0;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)6)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong TargetId {
            get { return targetId; }
            set { targetId = value; }
        }
        /// <summary>
        /// Both positions are reference-typed message members marked DefaultValueAttribute(null),
        /// so neither is set on a new instance and code must handle null before reading
        /// coordinates.
        /// </summary>
        private DRASANEX.Sims4.Network.Math.Vector3 targetPosition;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Network.Math.Vector3  TargetPosition {
            get { return targetPosition; }
            set { targetPosition = value; }
        }
        private DRASANEX.Sims4.Network.Math.Vector3 cameraPosition;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Network.Math.Vector3  CameraPosition {
            get { return cameraPosition; }
            set { cameraPosition = value; }
        }
        private bool followMode = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool FollowMode {
            get { return followMode; }
            set { followMode = value; }
        }
        /// <summary>
        /// ZoneId and HouseholdId use the same value-type argument as TargetId. If these ids are
        /// retyped, keep the three attributes matching.
        /// </summary>
        private ulong zoneId = 0;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)6)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong ZoneId {
            get { return zoneId; }
            set { zoneId = value; }
        }
        private ulong householdId = 0;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, (ProtoBuffer.Serialization.ValueTypes)6)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong HouseholdId {
            get { return householdId; }
            set { householdId = value; }
        }
    }
}

#pragma warning restore CS1591
