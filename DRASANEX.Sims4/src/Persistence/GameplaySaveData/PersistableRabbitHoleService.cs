using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class RabbitHoleData : ProtoMessageBase<RabbitHoleData>
	{
		#region Public Fields

		// ID of Sim Info that this rabbit hole is relevant to, if any.
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong SimId
		{
			get; set;
		}

		/// <summary>
		/// Identifies the rabbit hole kind, apart from the per-instance id in field 6.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong RabbitHoleId
		{
			get; set;
		}

		/// <summary>
		/// Remaining time is stored as an unsigned varint, so it cannot go below zero.
		/// </summary>
		[ProtoMember(3, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TimeRemaining
		{
			get; set;
		}

		// Store IDs of linked sims here for linked rabbit holes.
		[ProtoMember(4, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
		public ulong[] LinkedSimIds
		{
			get; set;
		}

		[ProtoMember(5, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong PickedStatId
		{
			get; set;
		}

		// Persistable ID of the corresponding RabbitHoleInstance
		[ProtoMember(6, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong RabbitHoleInstanceId
		{
			get; set;
		}

		// Store IDs of linked rabbit hole IDs for linked rabbit holes.
		[ProtoMember(7, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
		public ulong[] LinkedRabbitHoleIds
		{
			get; set;
		}

		/// <summary>
		/// Phase defaults to zero when it is not written.
		/// </summary>
		[ProtoMember(8, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Phase
		{
			get; set;
		}

		[ProtoMember(9, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CareerUid
		{
			get; set;
		}

		#endregion
	}

	public class PersistableRabbitHoleService : ProtoMessageBase<PersistableRabbitHoleService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
		public RabbitHoleData[] RabbitHoles
		{
			get; set;
		}

		#endregion
	}
}
