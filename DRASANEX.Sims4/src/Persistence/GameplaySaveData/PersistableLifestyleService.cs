/*
 * Keeps three notification flags and a list of hidden lifestyle ids as a serializable message. The
 * three booleans are independent fields numbered 1 to 3, each starting false, so setting one does
 * not affect the others. HiddenLifestyles is a repeated ulong array declared with a PackMode
 * argument and no DefaultValueAttribute, and it is null rather than empty on a new instance.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class PersistableLifestyleService : ProtoBuffer.Serialization.ProtoMessageBase<PersistableLifestyleService> {
        private bool hasSeenDailyCapNotification = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool HasSeenDailyCapNotification {
            get { return hasSeenDailyCapNotification; }
            set { hasSeenDailyCapNotification = value; }
        }
        private bool hasSeenInProgressNotification = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool HasSeenInProgressNotification {
            get { return hasSeenInProgressNotification; }
            set { hasSeenInProgressNotification = value; }
        }
        private bool hasSeenHiddenNotification = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool HasSeenHiddenNotification {
            get { return hasSeenHiddenNotification; }
            set { hasSeenHiddenNotification = value; }
        }
        /// <summary>
        /// Nothing here keeps HiddenLifestyles free of duplicates; the array holds exactly what was
        /// assigned.
        /// </summary>
        private ulong[] hiddenLifestyles;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
        public ulong[]  HiddenLifestyles {
            get { return hiddenLifestyles; }
            set { hiddenLifestyles = value; }
        }
    }
}

#pragma warning restore CS1591
