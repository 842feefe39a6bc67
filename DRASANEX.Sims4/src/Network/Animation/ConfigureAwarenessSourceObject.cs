/*
 * Protocol-buffer message that sets what an awareness source object emits: values for gameplay
 * channels, plus an audio volume multiplier and the full-volume and falloff radii.
 */
namespace DRASANEX.Sims4.Network.Animation
{
    using ProtoBuffer.Serialization;
    using System.ComponentModel;
    public class ConfigureAwarenessSourceObject : ProtoMessageBase<ConfigureAwarenessSourceObject>
    {
        #region Nested Types
        /// <summary>
        /// One channel name and value pair; both fields are required, so an entry cannot leave out
        /// either one.
        /// </summary>
        public class GameplayChannelValue : ProtoMessageBase<ConfigureAwarenessSourceObject.GameplayChannelValue>
        {
            #region Serialized Members
            [ProtoMember(1, ValueTypes.ENUM, Kind = LabelKinds.REQUIRED)]
            public AwarenessChannelName Name { get; set; }
            [ProtoMember(2, ValueTypes.FLOAT, Kind = LabelKinds.REQUIRED)]
            public float Value { get; set; }
            #endregion
        }
        #endregion
        #region Serialized Members
        /// <summary>
        /// Repeated embedded message, with one entry per gameplay channel value sent.
        /// </summary>
        [ProtoMember(3, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
        public GameplayChannelValue[] GameplayChannelValues { get; set; }
        /// <summary>
        /// The audio fields declare a default of 0 when they are absent.
        /// </summary>
        [ProtoMember(4, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public float AudioVolumeMultiplier { get; set; }
        [ProtoMember(5, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public float AudioFullVolumeRadius { get; set; }
        [ProtoMember(6, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public float AudioFalloffRadius { get; set; }
        #endregion
    }
}
