/*
 * Stores a packed uint64 list of situation ids in field 1 and nothing else. Each id takes one to
 * ten varint bytes depending on its size.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableSituationSchedulerComponent : ProtoMessageBase<PersistableSituationSchedulerComponent>
  {
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] SituationIds { get; set; }
  }
}
