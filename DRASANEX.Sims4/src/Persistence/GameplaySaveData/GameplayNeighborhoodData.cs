/*
 * Records how far neighborhood NPC population has progressed, as a serializable message with one
 * enum field, numbered 1.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class GameplayNeighborhoodData : ProtoBuffer.Serialization.ProtoMessageBase<GameplayNeighborhoodData> {
        /// <summary>
        /// Sets NpcPopulationState to NotStarted, the same value as the field initializer and the
        /// DefaultValueAttribute, so a new instance starts at 0 by all three routes.
        /// </summary>
        public GameplayNeighborhoodData() {
            NpcPopulationState = GameplayNeighborhoodData.GameplayNeighborhoodDataNpcPopulationState.NotStarted;
        }

        /// <summary>
        /// Values run from 0 to 3 in the order listed, and only NotStarted (0) is used as the
        /// starting state.
        /// </summary>
        public enum GameplayNeighborhoodDataNpcPopulationState {
            NotStarted = 0,
            Started = 1,
            DialogDisplayed = 2,
            Completed = 3,
        }

        private GameplayNeighborhoodData.GameplayNeighborhoodDataNpcPopulationState npcPopulationState = GameplayNeighborhoodData.GameplayNeighborhoodDataNpcPopulationState.NotStarted;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)14)]
        [global::System.ComponentModel.DefaultValueAttribute(GameplayNeighborhoodData.GameplayNeighborhoodDataNpcPopulationState.NotStarted)]
        public GameplayNeighborhoodData.GameplayNeighborhoodDataNpcPopulationState NpcPopulationState {
            get { return npcPopulationState; }
            set { npcPopulationState = value; }
        }
    }
}

#pragma warning restore CS1591
