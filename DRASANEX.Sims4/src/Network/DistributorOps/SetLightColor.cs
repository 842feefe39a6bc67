/*
 * Protobuf message wrapping one nested Vector3 as field 1; a new instance holds null until a color
 * is set.
 */
using DRASANEX.Sims4.Network.Math;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetLightColor : ProtoMessageBase<SetLightColor> {
		[ProtoMember(1, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public Vector3 Color { get; set; }
	}
}
