/*
 * Holds the saved state of a gameplay scenario. GameplayScenarioTrackerData wraps at most one
 * active GameplayScenarioData, which stores the scenario guid, the elapsed sim time and a list of
 * goals, each wrapping one SituationGoalData message.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Persistence.SituationPersistence;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
    public class GameplayScenarioTrackerData : ProtoMessageBase<GameplayScenarioTrackerData>
    {
        [ProtoMember(1, ValueTypes.Object), DefaultValue(null)]
        public GameplayScenarioData ActiveScenarioData
        {
            get;
            set;
        }
    }

    public class GameplayScenarioData: ProtoMessageBase<GameplayScenarioData>
    {
        /// <summary>
        /// Wrapper message, so each active goal is one repeated entry holding an embedded
        /// SituationGoalData; a null GoalData means that field was not set.
        /// </summary>
        public class ScenarioGoalData : ProtoMessageBase<ScenarioGoalData>
        {
            [ProtoMember(1, ValueTypes.Object), DefaultValue(null)]
            public SituationGoalData GoalData
            {
                get;
                set;
            }
        }

        [ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
        public ulong ScenarioGuid
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Object, Kind = LabelKinds.Repeated)]
        public ScenarioGoalData[] ActiveGoals
        {
            get;
            set;
        }

        [ProtoMember(3, ValueTypes.UInt64), DefaultValue(0)]
        public ulong SimTimeLapsed
        {
            get;
            set;
        }
    }
}
