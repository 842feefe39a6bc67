/*
 * Describes a notification dialog: how it expands, its criticality, its level and visual style,
 * two optional icon responses, a save uid, a persistence flag and optional career details. The
 * career details sit in a nested UiCareerNotificationArgs message that holds the career, level,
 * track, sim, time-off and schedule fields.
 */
using DRASANEX.Sims4.S4Common;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Dialog
{
    public class UiDialogNotification : ProtoMessageBase<UiDialogNotification>
    {
        /// <summary>
        /// DefaultValue(true) on DoesPersist does not set the property, and a C# bool starts as
        /// false, so the constructor assigns true to make a new instance match its declared
        /// default.
        /// </summary>
        public UiDialogNotification()
        {
            DoesPersist = true;
        }

        /// <summary>
        /// Unnumbered members count up from the one before, so Speech is 1 and SpecialMoment is 2;
        /// these are the wire values, so reordering members changes what is sent.
        /// </summary>
        public enum NotificationVisualType
        {
            Information = 0,
            Speech,
            SpecialMoment
        }

        public enum NotificationExpandBehavior
        {
            UserSetting = 0,
            ForceExpand
        }

        public enum NotificationCriticality
        {
            Default = 0,
            Urgent
        }

        /// <summary>
        /// No member has an explicit value, so Player is 0, Sim is 1 and Gallery is 2; Player
        /// matches the DefaultValue(0) on InformationLevel.
        /// </summary>
        public enum NotificationLevel
        {
            Player,
            Sim,
            Gallery,
        }

        [ProtoMember(1, ValueTypes.Enum)]
        [DefaultValue(0)]
        public NotificationExpandBehavior ExpandBehavior { get; set; }


        [ProtoMember(2, ValueTypes.Enum)]
        [DefaultValue(0)]
        public NotificationCriticality Criticality { get; set; }


        [ProtoMember(3, ValueTypes.Enum)]
        [DefaultValue(0)]
        public NotificationLevel InformationLevel { get; set; }


        [ProtoMember(4, ValueTypes.Enum)]
        [DefaultValue(0)]
        public NotificationVisualType VisualType { get; set; }


        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiDialogChoiceMessage PrimaryIconResponse { get; set; }


        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiDialogChoiceMessage SecondaryIconResponse { get; set; }

        [ProtoMember(7, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong SaveUid { get; set; }

        [ProtoMember(8, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool DoesPersist { get; set; }

        [ProtoMember(9, ValueTypes.Message)]
        [DefaultValue(null)]
        public UiCareerNotificationArgs CareerArgs { get; set; }
    }

    /// <summary>
    /// Carried in the CareerArgs field of UiDialogNotification; the career uid, track and sim id
    /// are ULong, while both levels and the time-off count are UInt.
    /// </summary>
    public class UiCareerNotificationArgs : ProtoMessageBase<UiCareerNotificationArgs>
    {
        [ProtoMember(1, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong CareerUid { get; set; }

        [ProtoMember(2, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint CareerLevel { get; set; }

        [ProtoMember(3, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong CareerTrack { get; set; }

        [ProtoMember(4, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint UserCareerLevel { get; set; }

        [ProtoMember(5, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }


        [ProtoMember(6, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint PaidTimeOffAvailable { get; set; }

        [ProtoMember(7, ValueTypes.Message)]
        [DefaultValue(null)]
        public Schedule WorkSchedule { get; set; }

        [ProtoMember(8, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool PaidTimeOffDisabled { get; set; }

        [ProtoMember(9, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint ScheduleShiftType { get; set; }
    }
}
