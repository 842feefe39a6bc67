/*
 * Saves a brand's settings as a protobuf message. It holds numeric product and target-market
 * codes, a logo given as a nested ResourceKey message, a name string and a count of active days.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableLifestyleBrandTracker : ProtoMessageBase<PersistableLifestyleBrandTracker>
  {
    [ProtoMember(1, ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint Product { get; set; }

    [DefaultValue(0)]
    [ProtoMember(2, ValueTypes.UInt32)]
    public uint TargetMarket { get; set; }

    /// <summary>
    /// The logo is written as a nested length-delimited message. Its layout comes from the
    /// ResourceKey type in the Network namespace, not from this class.
    /// </summary>
    [ProtoMember(3, ValueTypes.Message)]
    [DefaultValue(null)]
    public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Logo { get; set; }

    [ProtoMember(4, ValueTypes.String)]
    [DefaultValue(null)]
    public string BrandName { get; set; }

    [ProtoMember(5, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong DaysActive { get; set; }
  }
}
