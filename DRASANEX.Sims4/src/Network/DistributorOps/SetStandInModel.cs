/*
 * Protobuf message wrapping one nested ResourceKey, ModelKey, marked Singular in field 1.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetStandInModel : ProtoMessageBase<SetStandInModel> {
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Singular)]
		public ResourceKey ModelKey { get; set; }
	}
}
