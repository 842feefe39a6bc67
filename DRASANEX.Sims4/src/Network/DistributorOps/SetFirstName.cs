/*
 * Message carrying one required string first name as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetFirstName : ProtoMessageBase<SetFirstName>
  {
    [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Required)]
    public string FirstName { get; set; }
  }
}
