/*
 * Keeps a high score as a 4-byte float together with the packed ids of the sims tied to it. A
 * float holds about seven significant digits, so 16777217 is stored as 16777216.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableGameComponent : ProtoMessageBase<PersistableGameComponent>
  {
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] HighScoreSimIds { get; set; }

    [DefaultValue(0.0f)]
    [ProtoMember(2, ValueTypes.Float)]
    public float HighScore { get; set; }
  }
}
