/*
 * Records where an object was taken from. It holds a text string, a household id stored as a
 * varint, and a career guid stored as Fixed64, which always takes 8 bytes.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableStolenComponent : ProtoMessageBase<PersistableStolenComponent>
  {
    [ProtoMember(1, ValueTypes.String)]
    [DefaultValue(null)]
    public string StolenFromText { get; set; }

    [DefaultValue(0)]
    [ProtoMember(2, ValueTypes.UInt64)]
    public ulong StolenFromHouseholdId { get; set; }

    [ProtoMember(3, ValueTypes.Fixed64)]
    [DefaultValue(0)]
    public ulong StolenFromCareerGuid { get; set; }
  }
}
