/*
 * Protobuf message holding one singular float, Dimmer, as field 1.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetLightDimmer : ProtoMessageBase<SetLightDimmer> {
		[ProtoMember(1, ValueTypes.Float, Kind=LabelKinds.Singular)]
		public float Dimmer { get; set; }
	}
}
