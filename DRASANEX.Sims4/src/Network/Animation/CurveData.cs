/*
 * Holds one curve point, mapping an input value to an output value, both required floats.
 * FocusEvent lists these in its DistanceCurve and FacingCurve arrays.
 */
namespace DRASANEX.Sims4.Network.Animation
{
  public class CurveData : ProtoBuffer.Serialization.ProtoMessageBase<CurveData>
  {
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Float, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public float InputValue { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Float, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public float OutputValue { get; set; }
  }
}
