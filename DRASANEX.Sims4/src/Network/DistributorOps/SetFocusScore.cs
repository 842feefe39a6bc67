/*
 * Message that describes focus scores as nested messages: an optional global score and a list of
 * per-species scores. Each score is a base value plus a list of multipliers, and each multiplier
 * may name a trait.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetFocusScore : ProtoMessageBase<SetFocusScore>
  {
    [DefaultValue(null)]
    [ProtoMember(1, ValueTypes.Message)]
    public FocusScoreEntry GlobalScore { get; set; }

    [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public SpecificFocusScoreEntry[] SpecificScores { get; set; }

    /// <summary>
    /// Ties a species code to its score. The score is field 10; protocol buffers identify fields by
    /// number, so the gap after field 1 is harmless, but the numbers must not change.
    /// </summary>
    public class SpecificFocusScoreEntry : ProtoMessageBase<SpecificFocusScoreEntry>
    {
      [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
      public uint Species { get; set; }

      [ProtoMember(10, ValueTypes.Message, Kind = LabelKinds.Required)]
      public FocusScoreEntry Score { get; set; }
    }

    public class FocusScoreEntry : ProtoMessageBase<FocusScoreEntry>
    {
      [ProtoMember(1, ValueTypes.Double, Kind = LabelKinds.Required)]
      public double Base { get; set; }

      [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
      public FocusScoreEntryMultiplier[] Multipliers { get; set; }

      public class FocusScoreEntryMultiplier : ProtoMessageBase<FocusScoreEntryMultiplier>
      {
        /// <summary>
        /// Optional; reads as zero when absent. The required Multiplier below likewise uses field
        /// number 10.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(1, ValueTypes.UnsignedInt64)]
        public ulong TraitId { get; set; }

        [ProtoMember(10, ValueTypes.Double, Kind = LabelKinds.Required)]
        public double Multiplier { get; set; }
      }
    }
  }
}
