/*
 * Protobuf message with two singular floats, a duration and a target value, laid out field for
 * field like FadeOpacity.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class FadeFadeablePartOpacity : ProtoMessageBase<FadeFadeablePartOpacity> {
		[ProtoMember(1, ValueTypes.Float, Kind=LabelKinds.Singular)]
		public float Duration { get; set; }
		[ProtoMember(2, ValueTypes.Float, Kind=LabelKinds.Singular)]
		public float TargetValue { get; set; }
	}
}
