/*
 * Message carrying one required string last name as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetLastName : ProtoMessageBase<SetLastName>
  {
    [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Required)]
    public string LastName { get; set; }
  }
}
