/*
 * Saves a tan level as a uint32 and a repeated list of PartData messages from the Outfits
 * namespace, each written as its own record.
 */
using DRASANEX.Sims4.Persistence.Outfits;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableSuntanTracker : ProtoMessageBase<PersistableSuntanTracker>
  {
    [DefaultValue(0)]
    [ProtoMember(1, ValueTypes.UInt32)]
    public uint TanLevel { get; set; }

    [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public PartData[] OutfitPartDataList { get; set; }
  }
}
