/*
 * Protobuf message carrying one nested ResourceKey, Key, as singular field 1.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetThumbnail : ProtoMessageBase<SetThumbnail> {
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Singular)]
		public ResourceKey Key { get; set; }
	}
}
