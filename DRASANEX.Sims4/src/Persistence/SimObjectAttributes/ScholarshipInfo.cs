/*
 * Pairs a scholarship id with a remaining evaluation time, both stored as uint64 varints. Values
 * under 128 take one byte, and the full range takes up to ten.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class ScholarshipInfo : ProtoMessageBase<ScholarshipInfo>
  {
    [DefaultValue(0)]
    [ProtoMember(1, ValueTypes.UInt64)]
    public ulong ScholarshipId { get; set; }

    [DefaultValue(0)]
    [ProtoMember(2, ValueTypes.UInt64)]
    public ulong RemainingEvaluationTime { get; set; }
  }
}
