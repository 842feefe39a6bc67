/*
 * Message with a required spin speed and an optional transition speed that reads as zero when
 * absent.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetPinWheelSpinSpeed : ProtoMessageBase<SetPinWheelSpinSpeed>
  {
    [ProtoMember(1, ValueTypes.Float, Kind = LabelKinds.Required)]
    public float SpinSpeed { get; set; }

    [DefaultValue(0f)]
    [ProtoMember(2, ValueTypes.Float)]
    public float TransitionSpeed { get; set; }
  }
}
