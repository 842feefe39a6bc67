/*
 * Message carrying a list of suffix overrides; each override is a required pair of unsigned 32-bit
 * values, the suffix type and its replacement.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetVoiceSuffixOverrides : ProtoMessageBase<SetVoiceSuffixOverrides>
  {
    /// <summary>
    /// Repeated but not packed, since protocol buffers pack only scalar values, not nested
    /// messages.
    /// </summary>
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public SuffixOverride[] SuffixOverrides { get; set; }

    public class SuffixOverride : ProtoMessageBase<SuffixOverride>
    {
      [ProtoMember(1, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
      public uint SuffixType { get; set; }

      [ProtoMember(2, ValueTypes.UnsignedInt32, Kind = LabelKinds.Required)]
      public uint Override { get; set; }
    }
  }
}
