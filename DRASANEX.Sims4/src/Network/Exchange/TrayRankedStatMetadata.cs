/*
 * Protobuf message pairing a required 64-bit Id with a float Value whose default is 0;
 * TraySimMetadata uses it for its Fame field.
 */
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class TrayRankedStatMetadata : ProtoMessageBase<TrayRankedStatMetadata>
  {
    [ProtoMember(1, ValueTypes.UInt64, Kind=LabelKinds.Required)]
    public ulong Id { get; set; }

    [ProtoMember(2, ValueTypes.Float)]
    [DefaultValue(default (float))]
    public float Value { get; set; }
  }
}
