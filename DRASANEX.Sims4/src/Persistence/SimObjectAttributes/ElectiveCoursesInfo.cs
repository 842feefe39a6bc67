/*
 * Pairs a university id with a packed list of elective ids. Packed ids share one length-prefixed
 * record, so three ids under 128 take five bytes: the tag, the length and one byte each.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class ElectiveCoursesInfo : ProtoMessageBase<ElectiveCoursesInfo>
  {
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong UniversityId { get; set; }

    [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] ElectiveIds { get; set; }
  }
}
