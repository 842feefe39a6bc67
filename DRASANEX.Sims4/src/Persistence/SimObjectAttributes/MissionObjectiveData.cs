/*
 * Holds one objective's id and a numeric State, plus nested MissionCreatedSituations messages.
 * CareerGigData carries a repeated list of these in its field 6, which gives a gig, objective,
 * zone nesting.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class MissionObjectiveData : ProtoMessageBase<MissionObjectiveData>
  {
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong ObjectiveId { get; set; }

    [DefaultValue(0)]
    [ProtoMember(2, ValueTypes.UInt32)]
    public uint State { get; set; }

    [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public MissionCreatedSituations[] CreatedSituations { get; set; }
  }
}
