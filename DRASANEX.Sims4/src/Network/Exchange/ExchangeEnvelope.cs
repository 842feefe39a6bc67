/*
 * Defines the protobuf message that wraps one exchange item: id bytes, owner name, required
 * product ids, a small and a large thumbnail blob, an opaque payload, the item's TrayMetadata and
 * a nested thumbnail message. Each property is bound to a fixed field number through ProtoMember,
 * and nested messages are referenced by their own types, so one envelope carries the whole
 * metadata tree. Every non-list field declares null as its default.
 */
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class ExchangeEnvelope : ProtoMessageBase<ExchangeEnvelope>
  {
    [ProtoMember(1, ValueTypes.Bytes)]
    [DefaultValue(null)]
    public byte[] Uuid { get; set; }

    [ProtoMember(2, ValueTypes.String)]
    [DefaultValue(null)]
    public string Owner { get; set; }

    [ProtoMember(3, ValueTypes.Object)]
    [DefaultValue(null)]
    public ExchangeItemPrerequisites ProductIds { get; set; }

    [ProtoMember(4, ValueTypes.Bytes)]
    [DefaultValue(null)]
    public byte[] SmallThumbnail { get; set; }

    [ProtoMember(5, ValueTypes.Bytes)]
    [DefaultValue(null)]
    public byte[] LargeThumbnail { get; set; }

    [DefaultValue(null)]
    [ProtoMember(6, ValueTypes.Bytes)]
    public byte[] Payload { get; set; }

    [ProtoMember(7, ValueTypes.Object)]
    [DefaultValue(null)]
    public TrayMetadata Metadata { get; set; }

    [ProtoMember(8, ValueTypes.Object)]
    [DefaultValue(null)]
    public ExchangeEnvelope.ExchangeEnvelopeThumbnailMessage ThumbnailMessage { get; set; }

    /// <summary>
    /// Carries thumbnails as two repeated fields, a packed list of uint values and a list of byte
    /// arrays; neither has a default, so both start null.
    /// </summary>
    public class ExchangeEnvelopeThumbnailMessage : ProtoMessageBase<ExchangeEnvelope.ExchangeEnvelopeThumbnailMessage>
    {
      [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.List, PackMode=ProtoPackMode.Packed)]
      public uint[] ThumbnailInfo { get; set; }

      [ProtoMember(2, ValueTypes.Bytes, Kind=LabelKinds.List)]
      public byte[][] ThumbnailData { get; set; }
    }
  }
}
