/*
 * Sends a repeated string field, ItemGuid. Strings cannot be packed, so each one is encoded as its
 * own field-1 record.
 */
namespace DRASANEX.Sims4.Network.BillingClient
{
  public class BillingClientRequest : ProtoBuffer.Serialization.ProtoMessageBase<BillingClientRequest>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.String, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public string[] ItemGuid { get; set; }
  }
}
