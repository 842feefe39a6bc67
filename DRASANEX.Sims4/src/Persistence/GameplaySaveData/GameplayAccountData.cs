/*
 * Holds account-wide gameplay data as a serializable message: achievement tracking, gameplay
 * options, a list of dialog messages and two cheat flags. Each property is a plain get/set over a
 * private field. The ProtoMemberAttribute on each property gives its field number and value type
 * for writing and reading the message. Both nested message members and the dialog array start as
 * null, and both booleans start false.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class GameplayAccountData : ProtoBuffer.Serialization.ProtoMessageBase<GameplayAccountData> {
        private AccountEventDataTracker achievementData;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public AccountEventDataTracker  AchievementData {
            get { return achievementData; }
            set { achievementData = value; }
        }
        private GameplayOptions gameplayOptions;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public GameplayOptions  GameplayOptions {
            get { return gameplayOptions; }
            set { gameplayOptions = value; }
        }
        /// <summary>
        /// Field numbers 3 to 7 are unused in this class. This repeated member has no
        /// DefaultValueAttribute, so on a new instance the array is null, not empty.
        /// </summary>
        private DRASANEX.Sims4.Network.Dialog.UiDialogMessage[] gameNotification;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public DRASANEX.Sims4.Network.Dialog.UiDialogMessage[]  GameNotification {
            get { return gameNotification; }
            set { gameNotification = value; }
        }
        private bool cheatsEnabled = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool CheatsEnabled {
            get { return cheatsEnabled; }
            set { cheatsEnabled = value; }
        }
        /// <summary>
        /// This flag has its own field and setter, so setting CheatsEnabled back to false leaves
        /// CheatsEverEnabled unchanged. Nothing in this class links the two values.
        /// </summary>
        private bool cheatsEverEnabled = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(10, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool CheatsEverEnabled {
            get { return cheatsEverEnabled; }
            set { cheatsEverEnabled = value; }
        }
    }
}

#pragma warning restore CS1591
