/*
 * Defines how a queued interaction is saved and how one caught mid-transition extends that record.
 * InteractionSaveData holds a required interaction id plus target, source, priority, part group
 * index and start time; TransitioningInteraction embeds one such record and adds three Fixed64
 * posture ids for body, left carry and right carry.
 */
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class InteractionSaveData : ProtoBuffer.Serialization.ProtoMessageBase<InteractionSaveData>
	{
		/// <summary>
		/// Required label: under proto2 rules a record without an interaction id is invalid, unlike
		/// the other fields here, which read as 0 when absent.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
		public ulong Interaction { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong TargetId { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint Source { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint Priority { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint TargetPartGroupIndex { get; set; }
		/// <summary>
		/// A varint UInt64, so small values stay short on the wire, while the Fixed64 ids above
		/// always use 8 bytes.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong StartTime { get; set; }
	}
	public class TransitioningInteraction : ProtoBuffer.Serialization.ProtoMessageBase<TransitioningInteraction>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.InteractionSaveData BaseInteractionData { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong PostureAspectBody { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong PostureCarryLeft { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong PostureCarryRight { get; set; }
	}
}
