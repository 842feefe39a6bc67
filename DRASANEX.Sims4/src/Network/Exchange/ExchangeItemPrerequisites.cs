/*
 * Protobuf message whose only field is a packed, repeated list of 64-bit ids; ExchangeEnvelope
 * holds it as ProductIds.
 */
using ProtoBuffer.Serialization;
using System;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class ExchangeItemPrerequisites : ProtoMessageBase<ExchangeItemPrerequisites>
  {
    [ProtoMember(1, ValueTypes.UInt64, Kind=LabelKinds.List, PackMode=ProtoPackMode.Packed)]
    public ulong[] Item { get; set; }
  }
}
