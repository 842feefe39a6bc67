/*
 * Pairs a university id with a packed list of degree ids as a protobuf message. Field numbers 1
 * and 2 must stay fixed so stored data can still be read.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class AcceptedDegrees : ProtoMessageBase<AcceptedDegrees>
  {
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong UniversityId { get; set; }

    [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] DegreeIds { get; set; }
  }
}
