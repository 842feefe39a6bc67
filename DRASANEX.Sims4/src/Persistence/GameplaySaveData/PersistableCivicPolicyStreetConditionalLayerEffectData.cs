/*
 * Stores a single start tick, field 1, as a serializable message. The tick starts at 0 on a new
 * instance, and 0 is also its DefaultValueAttribute.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class PersistableCivicPolicyStreetConditionalLayerEffectData : ProtoBuffer.Serialization.ProtoMessageBase<PersistableCivicPolicyStreetConditionalLayerEffectData> {
        private ulong startTick = 0;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong StartTick {
            get { return startTick; }
            set { startTick = value; }
        }
    }
}

#pragma warning restore CS1591
