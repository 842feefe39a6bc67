/*
 * Persists a sim's college state as one flat protobuf message of 24 fields. It holds the current
 * major and university, credit and grade totals, and histories of earlier majors and courses. It
 * also holds current and elective course entries, scholarship ids sorted by state, and several
 * time values. Every scalar is optional with a zero or false default. Every repeated field is
 * either a packed array of unsigned 64-bit values or an array of nested messages, and all of them
 * are null on a new instance. Field numbers 1 to 24 fix the wire layout, so renumbering or reusing
 * one breaks reading data that was written earlier.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableDegreeTracker : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableDegreeTracker>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong CurrentMajor { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong CurrentUniversity { get; set; }

        /// <summary>
        /// Credits and course totals are signed 64-bit varints. In protobuf, a negative int64 takes
        /// the full ten bytes on the wire.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Int64), System.ComponentModel.DefaultValue(0)]
        public long CurrentCredits { get; set; }

        /// <summary>
        /// This total is held as a 32-bit float, which keeps about seven significant digits, so
        /// very large totals lose precision.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0.0f)]
        public float TotalGradepoints { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Int64), System.ComponentModel.DefaultValue(0)]
        public long TotalCourses { get; set; }

        /// <summary>
        /// Earlier majors and earlier courses are packed arrays, so n values share one
        /// length-delimited record instead of n separately tagged fields.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] PreviousMajors { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] PreviousCourses { get; set; }

        /// <summary>
        /// Course entries and accepted degrees are nested messages. They are repeated without
        /// packing because protobuf packs only scalar types.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(8, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.CollegeCourseInfo[] CurrentCourses { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(9, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.AcceptedDegrees[] AcceptedDegrees { get; set; }

        /// <summary>
        /// The status is stored as a signed 64-bit number, and this class gives no meaning to its
        /// values.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(10, ProtoBuffer.Serialization.ValueTypes.Int64), System.ComponentModel.DefaultValue(0)]
        public long EnrollmentStatus { get; set; }

        /// <summary>
        /// Fields 11 to 14 and 17 are unsigned 64-bit time values with a default of zero. This
        /// class keeps no separate flag for whether they were set, so reading the property cannot
        /// tell zero from unset.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(11, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong EndOfTermTime { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(12, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong ReenrollmentTime { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(13, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong StartTermAlarmTime { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(14, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong TermStartedTime { get; set; }

        /// <summary>
        /// The kickout reason and the destination zone are two plain unsigned 64-bit values, each
        /// with a zero default.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(15, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong KickoutReason { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(16, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong KickoutDestinationZone { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(17, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong DiplomaMailTime { get; set; }

        /// <summary>
        /// Scholarship ids are split across three packed arrays, and PendingScholarships holds
        /// nested messages instead. These classes do not stop one id from appearing in more than
        /// one list.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(18, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] ActiveScholarships { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(19, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] AcceptedScholarships { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(20, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] RejectedScholarships { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(21, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.ScholarshipInfo[] PendingScholarships { get; set; }

        /// <summary>
        /// This single timestamp is separate from the ElectiveCourses entries that follow it.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(22, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong ElectiveTimestamp { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(23, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.ElectiveCoursesInfo[] ElectiveCourses { get; set; }

        /// <summary>
        /// This is a boolean flag with a default of false, encoded as a protobuf varint bool.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(24, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool ShowReenrollmentDialogOnSpinUp { get; set; }

        public PersistableDegreeTracker()
            : base()
        {
        }
    }
}
