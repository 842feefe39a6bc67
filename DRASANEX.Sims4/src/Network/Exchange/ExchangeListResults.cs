/*
 * Protobuf message whose only field is a repeated list of ExchangeEnvelope entries, null until
 * assigned.
 */
using ProtoBuffer.Serialization;
using System;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class ExchangeListResults : ProtoMessageBase<ExchangeListResults>
  {
    [ProtoMember(1, ValueTypes.Object, Kind=LabelKinds.List)]
    public ExchangeEnvelope[] Results { get; set; }
  }
}
