/*
 * Protobuf message with a float duration in field 1 and a float target value in field 2, both 0 in
 * a new instance.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class FadeOpacity : ProtoMessageBase<FadeOpacity> {
		[ProtoMember(1, ValueTypes.Float, Kind=LabelKinds.Singular)]
		public float Duration { get; set; }
		[ProtoMember(2, ValueTypes.Float, Kind=LabelKinds.Singular)]
		public float TargetValue { get; set; }
	}
}
