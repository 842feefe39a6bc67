/*
 * Protobuf message describing a household: a FamilySize count, a repeated list of TraySimMetadata
 * entries and a PendingBabies count. Nothing in this class ties FamilySize to the length of
 * SimData.
 */
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class TrayHouseholdMetadata : ProtoMessageBase<TrayHouseholdMetadata>
  {
    [ProtoMember(1, ValueTypes.UInt32)]
    [DefaultValue(default (int))]
    public uint FamilySize { get; set; }

    [ProtoMember(2, ValueTypes.Object, Kind=LabelKinds.List)]
    public TraySimMetadata[] SimData { get; set; }

    [ProtoMember(3, ValueTypes.UInt32)]
    [DefaultValue(default (int))]
    public uint PendingBabies { get; set; }
  }
}
