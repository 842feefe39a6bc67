/*
 * Protobuf message with a single boolean, Start, as field 1, false by default.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetHauntedLight : ProtoMessageBase<SetHauntedLight> {
		[ProtoMember(1, ValueTypes.Bool, Kind=LabelKinds.Singular)]
		public bool Start { get; set; }
	}
}
