/*
 * Reports goal status for an account: an optional account id followed by five packed repeated
 * arrays holding goal ids, values, objectives and two sets of boolean flags.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Area
{
  public class AcctGoalsStatusUpdate : ProtoBuffer.Serialization.ProtoMessageBase<AcctGoalsStatusUpdate>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong AccountId { get; set; }

    /// <summary>
    /// Packed mode writes all elements as one length-delimited tag-2 record, so three ids go out as
    /// a single record rather than three.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public ulong[] GoalsUpdated { get; set; }

    /// <summary>
    /// The five arrays are separate fields. Nothing in this type ties them together by index or
    /// checks that their lengths agree.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Int64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public long[] GoalValues { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Int64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public long[] GoalObjectives { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Bool, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public bool[] GoalsThatAreMoney { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Bool, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public bool[] GoalsThatShowProgress { get; set; }
  }
}
