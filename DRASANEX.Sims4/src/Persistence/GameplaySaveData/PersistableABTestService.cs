/*
 * Stores a list of named tests, each with a two-value state, as a serializable message. The outer
 * class holds only the repeated AbTestData array, and each nested ABTestData entry pairs a string
 * Name with a State. The array is null on a new instance.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class PersistableABTestService : ProtoBuffer.Serialization.ProtoMessageBase<PersistableABTestService> {
        public class ABTestData : ProtoBuffer.Serialization.ProtoMessageBase<PersistableABTestService.ABTestData> {
            /// <summary>
            /// Completed is 0 and is the initial value of State, so a new entry reads as Completed,
            /// not Active.
            /// </summary>
            public enum ABTestState {
                Completed = 0,
                Active = 1,
            }

            /// <summary>
            /// Name has no initializer and is marked DefaultValueAttribute(null), so a new entry
            /// has a null name.
            /// </summary>
            private string name;
            [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)9)]
            [global::System.ComponentModel.DefaultValueAttribute(null)]
            public string Name {
                get { return name; }
                set { name = value; }
            }
            private PersistableABTestService.ABTestData.ABTestState state = PersistableABTestService.ABTestData.ABTestState.Completed;
            [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)14)]
            [global::System.ComponentModel.DefaultValueAttribute(PersistableABTestService.ABTestData.ABTestState.Completed)]
            public PersistableABTestService.ABTestData.ABTestState State {
                get { return state; }
                set { state = value; }
            }
        }

        private PersistableABTestService.ABTestData[] abTestData;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistableABTestService.ABTestData[]  AbTestData {
            get { return abTestData; }
            set { abTestData = value; }
        }
    }
}

#pragma warning restore CS1591
