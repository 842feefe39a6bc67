/*
 * Protobuf message that pairs a cooldown group id with a completion time, both unsigned 64-bit
 * varints defaulting to zero. PersistableDramaScheduleService stores these as a list.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class DramaNodeCooldownGroup : ProtoMessageBase<DramaNodeCooldownGroup>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Group { get; set; }

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CompletedTime { get; set; }
	}
}
