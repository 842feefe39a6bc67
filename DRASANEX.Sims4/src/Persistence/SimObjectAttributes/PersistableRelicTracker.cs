/*
 * Keeps the known relic ids as one packed repeated uint64 field, so all ids share a single
 * length-prefixed record.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableRelicTracker : ProtoMessageBase<PersistableRelicTracker>
  {
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] KnownRelics { get; set; }
  }
}
