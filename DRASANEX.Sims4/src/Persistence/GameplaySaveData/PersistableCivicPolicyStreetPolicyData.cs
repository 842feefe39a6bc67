/*
 * Records whether one street policy is enacted, together with its custom effect data, as a
 * serializable message. Enacted starts false, and EffectData is a repeated
 * PersistableCivicPolicyCustomData array that is null until assigned.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class PersistableCivicPolicyStreetPolicyData : ProtoBuffer.Serialization.ProtoMessageBase<PersistableCivicPolicyStreetPolicyData> {
        private bool enacted = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool Enacted {
            get { return enacted; }
            set { enacted = value; }
        }
        private PersistableCivicPolicyCustomData[] effectData;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableCivicPolicyCustomData[]  EffectData {
            get { return effectData; }
            set { effectData = value; }
        }
    }
}

#pragma warning restore CS1591
