/*
 * Wraps an array of ResourceKey values as one message under repeated tag 1.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.ResourceKeys
{
	public class ResourceKeyList : ProtoMessageBase<ResourceKeyList>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public ResourceKey[] ResourceKeys { get; set; }
	}
}
