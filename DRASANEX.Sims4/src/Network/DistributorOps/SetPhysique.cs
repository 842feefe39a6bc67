/*
 * Message carrying one required physique value, encoded as a string, as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetPhysique : ProtoMessageBase<SetPhysique>
  {
    [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Required)]
    public string Physique { get; set; }
  }
}
