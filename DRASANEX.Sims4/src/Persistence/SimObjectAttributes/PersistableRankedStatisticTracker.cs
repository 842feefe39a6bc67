/*
 * Wraps a repeated list of RankedStatistic messages, each written as a separate length-delimited
 * record under field 1.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableRankedStatisticTracker : ProtoMessageBase<PersistableRankedStatisticTracker>
  {
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public RankedStatistic[] RankedStatistics { get; set; }
  }
}
