/*
 * Protobuf message that pairs a bit lock type id, as fixed 8-byte field 1, with a varint locked
 * time in field 2. Both relationship data messages list these.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableRelationshipBitLock : ProtoMessageBase<PersistableRelationshipBitLock>
	{
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong RelationshipBitLockType { get; set; }

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong LockedTime { get; set; }
	}
}
