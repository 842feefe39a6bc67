/*
 * Returns one optional BillingClientResponseType code under field 1. Its declared default is the
 * enum's zero value.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.BillingClient
{
  public class BillingClientResponse : ProtoBuffer.Serialization.ProtoMessageBase<BillingClientResponse>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Enum)]
    [DefaultValue(0)]
    public BillingClientResponseType ResponseCode { get; set; }
  }
}
