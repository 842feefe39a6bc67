/*
 * Stores one course's progress as a protobuf message. It holds slot and course ids, final and
 * known grades, lecture and HomeworkCheated counts, a completion flag and a starting skill stored
 * as a float.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class CollegeCourseInfo : ProtoMessageBase<CollegeCourseInfo>
  {
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong CourseSlot { get; set; }

    [DefaultValue(0)]
    [ProtoMember(2, ValueTypes.UInt64)]
    public ulong CourseData { get; set; }

    /// <summary>
    /// The grade and count fields are Int64 varints without zigzag encoding. A negative value such
    /// as -1 takes 10 bytes, while small positive values take one.
    /// </summary>
    [ProtoMember(3, ValueTypes.Int64)]
    [DefaultValue(0)]
    public long FinalGrade { get; set; }

    [DefaultValue(0)]
    [ProtoMember(4, ValueTypes.Int64)]
    public long KnownGrade { get; set; }

    [ProtoMember(5, ValueTypes.Int64)]
    [DefaultValue(0)]
    public long Lectures { get; set; }

    [DefaultValue(false)]
    [ProtoMember(6, ValueTypes.Bool)]
    public bool FinalRequirementCompleted { get; set; }

    [DefaultValue(0)]
    [ProtoMember(7, ValueTypes.Int64)]
    public long HomeworkCheated { get; set; }

    [DefaultValue(0.0f)]
    [ProtoMember(8, ValueTypes.Float)]
    public float InitialSkill { get; set; }
  }
}
