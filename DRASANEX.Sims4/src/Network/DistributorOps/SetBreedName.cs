/*
 * Message carrying one required string breed name as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetBreedName : ProtoMessageBase<SetBreedName>
  {
    [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Required)]
    public string BreedName { get; set; }
  }
}
