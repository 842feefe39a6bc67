/*
 * Protobuf message for one-directional relationship state. It holds packed bit ids, timeouts, an
 * optional knowledge record, packed buff ids added by bits, bit locks, a sentiment proximity
 * cooldown end time and tracks.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableUnidirectionalRelationshipData : ProtoMessageBase<PersistableUnidirectionalRelationshipData>
	{
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] Bits { get; set; }

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public Timeout[] Timeouts { get; set; }

		[ProtoMember(3, ValueTypes.Message)]
		[DefaultValue(null)]
		public SimKnowledge Knowledge { get; set; }

		[ProtoMember(4, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] BitAddedBuffs { get; set; }

		/// <summary>
		/// Tags 5 and 7 here hold locks and tracks, which the bidirectional message stores as 4 and
		/// 3. Keep each class's numbers as they are.
		/// </summary>
		[ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableRelationshipBitLock[] RelationshipBitLocks { get; set; }

		[ProtoMember(6, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong SentimentProximityCooldownEnd { get; set; }

		[ProtoMember(7, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableRelationshipTrack[] Tracks { get; set; }
	}
}
