/*
 * Protobuf message that pairs a drama node type, stored as fixed 8-byte field 1, with a varint
 * completion time in field 2.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class CooldownDramaNode : ProtoMessageBase<CooldownDramaNode>
	{
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong NodeType { get; set; }

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CompletedTime { get; set; }
	}
}
