/*
 * Protocol-buffer message that reconfigures an actor's awareness. It lists channels to remove,
 * carries one ChannelOptions entry per channel to configure, and sets the inner and outer
 * proximity radii. ChannelOptions and ChannelEvaluationMode are nested here because they are only
 * used inside this message.
 */
namespace DRASANEX.Sims4.Network.Animation
{
    using ProtoBuffer.Serialization;
    using System.ComponentModel;
    public class ConfigureAwarenessActor : ProtoMessageBase<ConfigureAwarenessActor>
    {
        #region Nested Types
        public class ChannelOptions : ProtoMessageBase<ConfigureAwarenessActor.ChannelOptions>
        {
            #region Serialized Members
            /// <summary>
            /// Marked required, so every options entry must name the channel it applies to.
            /// </summary>
            [ProtoMember(1, ValueTypes.ENUM, Kind = LabelKinds.REQUIRED)]
            public AwarenessChannelName Name { get; set; }
            /// <summary>
            /// Peak is the first ChannelEvaluationMode member, with value 0, so the declared
            /// default equals the enum's zero value.
            /// </summary>
            [ProtoMember(2, ValueTypes.ENUM)]
            [DefaultValue((int)ChannelEvaluationMode.Peak)]
            public ChannelEvaluationMode EvalMode { get; set; }
            [ProtoMember(3, ValueTypes.FLOAT)]
            [DefaultValue(0f)]
            public float Gate { get; set; }
            [ProtoMember(4, ValueTypes.FLOAT)]
            [DefaultValue(0f)]
            public float Gain { get; set; }
            [ProtoMember(5, ValueTypes.FLOAT)]
            [DefaultValue(0f)]
            public float Limit { get; set; }
            [ProtoMember(6, ValueTypes.FLOAT)]
            [DefaultValue(0f)]
            public float TriggerThresholdDelta { get; set; }
            [ProtoMember(7, ValueTypes.STRING)]
            [DefaultValue((string)null)]
            public string TypeName { get; set; }
            [ProtoMember(8, ValueTypes.FLOAT)]
            [DefaultValue(1.5f)]
            public float HoldTime { get; set; }
            [ProtoMember(9, ValueTypes.FLOAT)]
            [DefaultValue(1.5f)]
            public float CoolDownTime { get; set; }
            #endregion
            #region Constructors
            /// <summary>
            /// Sets HoldTime and CoolDownTime to 1.5, which matches their DefaultValue attributes,
            /// so a new instance starts at the declared defaults instead of 0.
            /// </summary>
            public ChannelOptions()
            {
                this.HoldTime = 1.5f;
                this.CoolDownTime = 1.5f;
            }
            #endregion
        }
        /// <summary>
        /// Modes numbered from 0 in declaration order, from Peak through AverageSplitsign at 4.
        /// </summary>
        public enum ChannelEvaluationMode
        {
            Peak,
            Average,
            Sum,
            SumSplitsign,
            AverageSplitsign,
        }
        #endregion
        #region Serialized Members
        /// <summary>
        /// Written as a packed array of enum values, unlike ChannelsToConfigure, which repeats an
        /// embedded message per entry.
        /// </summary>
        [ProtoMember(3, ValueTypes.ENUM, PackMode = ProtoPackMode.ARRAY, Kind = LabelKinds.REPEATED)]
        public AwarenessChannelName[] ChannelsToRemove { get; set; }
        /// <summary>
        /// One ChannelOptions entry per channel to configure.
        /// </summary>
        [ProtoMember(4, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
        public ChannelOptions[] ChannelsToConfigure { get; set; }
        [ProtoMember(5, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public float ProximityInnerRadius { get; set; }
        [ProtoMember(6, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public float ProximityOuterRadius { get; set; }
        #endregion
    }
}
