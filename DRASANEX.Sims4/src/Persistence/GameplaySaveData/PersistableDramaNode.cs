/*
 * Protobuf message for one drama node: its id and type, receiver and sender sims with float
 * scores, and a selection time. It also holds an opaque custom byte blob, a picked sim, a club id
 * and an optional stored situation seed.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Persistence.SituationPersistence;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableDramaNode : ProtoMessageBase<PersistableDramaNode>
	{
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong Uid { get; set; }

		[ProtoMember(2, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong NodeType { get; set; }

		[ProtoMember(3, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong ReceiverSimId { get; set; }

		[ProtoMember(4, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float ReceiverScore { get; set; }

		[ProtoMember(5, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong SenderSimId { get; set; }

		[ProtoMember(6, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float SenderScore { get; set; }

		[ProtoMember(7, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong SelectedTime { get; set; }

		/// <summary>
		/// Raw bytes with no structure declared here. They are stored as given and default to null.
		/// </summary>
		[ProtoMember(8, ValueTypes.Bytes)]
		[DefaultValue(null)]
		public byte[] CustomData { get; set; }

		[ProtoMember(9, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong PickedSimId { get; set; }

		/// <summary>
		/// Varint-encoded, like Club.ClubId, unlike the Fixed64 sim ids in this message.
		/// </summary>
		[ProtoMember(10, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong ClubId { get; set; }

		[ProtoMember(11, ValueTypes.Message)]
		[DefaultValue(null)]
		public SituationSeedData StoredSituation { get; set; }
	}
}
