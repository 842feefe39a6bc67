/*
 * Stores live event progress as a serializable message: a repeated array of entries, each with a
 * uint event id and a state of either Completed or Active. The outer array starts null, and each
 * new entry starts with EventId 0 and State Completed.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class PersistableLiveEventService : ProtoBuffer.Serialization.ProtoMessageBase<PersistableLiveEventService> {
        public class PersistableLiveEventServiceLiveEventData : ProtoBuffer.Serialization.ProtoMessageBase<PersistableLiveEventService.PersistableLiveEventServiceLiveEventData> {
            /// <summary>
            /// Sets State to Completed, the value the field initializer and the
            /// DefaultValueAttribute also give, so a new entry is not Active until code assigns it.
            /// </summary>
            public PersistableLiveEventServiceLiveEventData() {
                State = PersistableLiveEventService.PersistableLiveEventServiceLiveEventData.LiveEventState.Completed;
            }

            /// <summary>
            /// Completed is 0 and Active is 1, the same layout as the ABTestState enum in
            /// PersistableABTestService.
            /// </summary>
            public enum LiveEventState {
                Completed = 0,
                Active = 1,
            }

            /// <summary>
            /// EventId is a uint, unlike most ids in these messages, which are ulong.
            /// </summary>
            private uint eventId = 0;
            [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)13)]
            [global::System.ComponentModel.DefaultValueAttribute(0)]
            public uint EventId {
                get { return eventId; }
                set { eventId = value; }
            }
            private PersistableLiveEventService.PersistableLiveEventServiceLiveEventData.LiveEventState state = PersistableLiveEventService.PersistableLiveEventServiceLiveEventData.LiveEventState.Completed;
            [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)14)]
            [global::System.ComponentModel.DefaultValueAttribute(PersistableLiveEventService.PersistableLiveEventServiceLiveEventData.LiveEventState.Completed)]
            public PersistableLiveEventService.PersistableLiveEventServiceLiveEventData.LiveEventState State {
                get { return state; }
                set { state = value; }
            }
        }

        private PersistableLiveEventService.PersistableLiveEventServiceLiveEventData[] liveEventData;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableLiveEventService.PersistableLiveEventServiceLiveEventData[]  LiveEventData {
            get { return liveEventData; }
            set { liveEventData = value; }
        }
    }
}

#pragma warning restore CS1591
