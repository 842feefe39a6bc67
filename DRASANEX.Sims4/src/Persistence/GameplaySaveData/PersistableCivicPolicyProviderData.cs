/*
 * Holds the civic policy state for one provider as a serializable message. It contains custom data
 * for its policies and commodity, statistics and ranked-statistic trackers. Three ulong id lists
 * record balloted policies, policies up for repeal and loaded conditional layers, and a further
 * list holds default conditional layers that were turned off. Every property is a plain get/set
 * over a private field, numbered 1 to 9, and PersistableStreetData carries one of these per street
 * through CivicProviderData. Unlike most flags in these messages, RequiresInitialLayerSetup starts
 * true.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class PersistableCivicPolicyProviderData : ProtoBuffer.Serialization.ProtoMessageBase<PersistableCivicPolicyProviderData> {
        /// <summary>
        /// Sets RequiresInitialLayerSetup to true, which the field initializer and the
        /// DefaultValueAttribute also give. All three agree, so a new instance reports true until
        /// code sets the flag to false.
        /// </summary>
        public PersistableCivicPolicyProviderData() {
            RequiresInitialLayerSetup = true;
        }

        /// <summary>
        /// PolicyData uses the same PersistableCivicPolicyCustomData element type as EffectData in
        /// PersistableCivicPolicyStreetPolicyData, and it is null on a new instance.
        /// </summary>
        private PersistableCivicPolicyCustomData[] policyData;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableCivicPolicyCustomData[]  PolicyData {
            get { return policyData; }
            set { policyData = value; }
        }
        /// <summary>
        /// The three trackers come from the SimObjectAttributes namespace and occupy fields 2 to 4.
        /// Each starts null and must be checked before use.
        /// </summary>
        private DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableCommodityTracker commodityTracker;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableCommodityTracker  CommodityTracker {
            get { return commodityTracker; }
            set { commodityTracker = value; }
        }
        private DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableStatisticsTracker statisticsTracker;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableStatisticsTracker  StatisticsTracker {
            get { return statisticsTracker; }
            set { statisticsTracker = value; }
        }
        private DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableRankedStatisticTracker rankedStatisticTracker;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableRankedStatisticTracker  RankedStatisticTracker {
            get { return rankedStatisticTracker; }
            set { rankedStatisticTracker = value; }
        }
        /// <summary>
        /// BallotedPolicyIds, UpForRepealPolicyIds and LoadedConditionalLayers are repeated ulong
        /// arrays with one PackMode argument and no DefaultValueAttribute, so each is null until
        /// assigned. Nothing here compares the lists, so one id can appear in more than one of
        /// them.
        /// </summary>
        private ulong[] ballotedPolicyIds;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
        public ulong[]  BallotedPolicyIds {
            get { return ballotedPolicyIds; }
            set { ballotedPolicyIds = value; }
        }
        private ulong[] upForRepealPolicyIds;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
        public ulong[]  UpForRepealPolicyIds {
            get { return upForRepealPolicyIds; }
            set { upForRepealPolicyIds = value; }
        }
        private ulong[] loadedConditionalLayers;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
        public ulong[]  LoadedConditionalLayers {
            get { return loadedConditionalLayers; }
            set { loadedConditionalLayers = value; }
        }
        /// <summary>
        /// Turned-off default layers are stored as message entries, unlike LoadedConditionalLayers,
        /// which holds bare ulong ids.
        /// </summary>
        private PersistableDefaultConditionalLayerData[] turnedOffDefaultConditionalLayers;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableDefaultConditionalLayerData[]  TurnedOffDefaultConditionalLayers {
            get { return turnedOffDefaultConditionalLayers; }
            set { turnedOffDefaultConditionalLayers = value; }
        }
        private bool requiresInitialLayerSetup = true;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(true)]
        public bool RequiresInitialLayerSetup {
            get { return requiresInitialLayerSetup; }
            set { requiresInitialLayerSetup = value; }
        }
    }
}

#pragma warning restore CS1591
