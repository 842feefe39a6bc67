/*
 * Protobuf message that groups relationship bit ids, as a packed varint list, with repeated
 * timeout, track and bit-lock messages. PersistableUnidirectionalRelationshipData holds the same
 * four kinds but numbers tracks and locks 7 and 5 instead of 3 and 4, so the bytes of one cannot
 * be read as the other.
 */
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableBidirectionalRelationshipData : ProtoMessageBase<PersistableBidirectionalRelationshipData>
	{
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] Bits { get; set; }

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public Timeout[] Timeouts { get; set; }

		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableRelationshipTrack[] Tracks { get; set; }

		[ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableRelationshipBitLock[] RelationshipBitLocks { get; set; }
	}
}
