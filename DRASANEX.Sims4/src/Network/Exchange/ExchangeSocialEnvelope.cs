/*
 * Protobuf message pairing a required 64-bit Nucleusid with an owner name, a TrayMetadata, a
 * quantity and feed id bytes; its field numbers start at 2, so tag 1 has no property here.
 */
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class ExchangeSocialEnvelope : ProtoMessageBase<ExchangeSocialEnvelope>
  {
    /// <summary>
    /// Under protobuf's proto2 rules a required field must be present for the message to count as
    /// complete.
    /// </summary>
    [ProtoMember(2, ValueTypes.UInt64, Kind=LabelKinds.Required)]
    public ulong Nucleusid { get; set; }

    [ProtoMember(3, ValueTypes.String)]
    [DefaultValue(null)]
    public string Owner { get; set; }

    [ProtoMember(4, ValueTypes.Object)]
    [DefaultValue(null)]
    public TrayMetadata Metadata { get; set; }

    [ProtoMember(5, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong Quantity { get; set; }

    [DefaultValue(null)]
    [ProtoMember(6, ValueTypes.Bytes)]
    public byte[] Feedid { get; set; }
  }
}
