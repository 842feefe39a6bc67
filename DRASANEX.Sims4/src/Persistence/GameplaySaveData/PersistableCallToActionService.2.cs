/*
 * Tracks call-to-action entries as a serializable message: an init time plus two separate repeated
 * lists of PersistableCTAData. Each entry holds an id, a time shown and a display count. The two
 * lists share one element type but are different fields (2 and 3), so an entry placed in CtaSet1
 * does not appear through CtaSet2. Both arrays are null on a new instance, and the numbers start
 * at 0.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class PersistableCallToActionService : ProtoBuffer.Serialization.ProtoMessageBase<PersistableCallToActionService> {
        public class PersistableCTAData : ProtoBuffer.Serialization.ProtoMessageBase<PersistableCallToActionService.PersistableCTAData> {
            private ulong id = 0;
            [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)6)]
            [global::System.ComponentModel.DefaultValueAttribute(0)]
            public ulong Id {
                get { return id; }
                set { id = value; }
            }
            private ulong timeShown = 0;
            [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)6)]
            [global::System.ComponentModel.DefaultValueAttribute(0)]
            public ulong TimeShown {
                get { return timeShown; }
                set { timeShown = value; }
            }
            /// <summary>
            /// NumTimesDisplayed is a uint while Id and TimeShown are ulong, so the count tops out
            /// at 4294967295. Incrementing past that in unchecked code wraps it to 0.
            /// </summary>
            private uint numTimesDisplayed = 0;
            [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)13)]
            [global::System.ComponentModel.DefaultValueAttribute(0)]
            public uint NumTimesDisplayed {
                get { return numTimesDisplayed; }
                set { numTimesDisplayed = value; }
            }
        }

        /// <summary>
        /// InitTime belongs to the service, not to each entry, so one value covers both lists.
        /// </summary>
        private ulong initTime = 0;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)6)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong InitTime {
            get { return initTime; }
            set { initTime = value; }
        }
        private PersistableCallToActionService.PersistableCTAData[] ctaSet1;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableCallToActionService.PersistableCTAData[]  CtaSet1 {
            get { return ctaSet1; }
            set { ctaSet1 = value; }
        }
        private PersistableCallToActionService.PersistableCTAData[] ctaSet2;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableCallToActionService.PersistableCTAData[]  CtaSet2 {
            get { return ctaSet2; }
            set { ctaSet2 = value; }
        }
    }
}

#pragma warning restore CS1591
