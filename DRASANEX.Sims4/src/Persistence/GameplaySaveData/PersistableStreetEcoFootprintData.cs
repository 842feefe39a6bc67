/*
 * Stores a street's eco footprint state, whether its effects are simulated, and a convergence
 * value as a serializable message with fields 1 to 3.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class PersistableStreetEcoFootprintData : ProtoBuffer.Serialization.ProtoMessageBase<PersistableStreetEcoFootprintData> {
        /// <summary>
        /// Sets CurrentEcoFootprintState to Neutral, the same value as the field initializer and
        /// the DefaultValueAttribute, so a new instance starts at Neutral whatever numeric value
        /// Neutral has.
        /// </summary>
        public PersistableStreetEcoFootprintData() {
            CurrentEcoFootprintState = EcoFootprintStateType.Neutral;
        }

        private EcoFootprintStateType currentEcoFootprintState = EcoFootprintStateType.Neutral;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)14)]
        [global::System.ComponentModel.DefaultValueAttribute(EcoFootprintStateType.Neutral)]
        public EcoFootprintStateType  CurrentEcoFootprintState {
            get { return currentEcoFootprintState; }
            set { currentEcoFootprintState = value; }
        }
        private bool effectsAreSimulated = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool EffectsAreSimulated {
            get { return effectsAreSimulated; }
            set { effectsAreSimulated = value; }
        }
        /// <summary>
        /// Convergence is a float that starts at 0, and this class places no range on it.
        /// </summary>
        private float convergence = 0;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)2)]
        [global::System.ComponentModel.DefaultValueAttribute(0f)]
        public float Convergence {
            get { return convergence; }
            set { convergence = value; }
        }
    }
}

#pragma warning restore CS1591
