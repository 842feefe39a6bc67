/*
 * Message carrying one required float that gives pregnancy progress, as field 1.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetPregnancyProgress : ProtoMessageBase<SetPregnancyProgress>
  {
    [ProtoMember(1, ValueTypes.Float, Kind = LabelKinds.Required)]
    public float PregnancyProgress { get; set; }
  }
}
