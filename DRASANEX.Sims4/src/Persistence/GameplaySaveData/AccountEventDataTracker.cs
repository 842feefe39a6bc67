/*
 * Defines the save record for account-wide event progress: packed lists of completed milestone and
 * objective ids, one optional nested event data message that reads as null when absent, and a
 * repeated list of per-milestone completion count messages, each tied to a fixed protobuf field
 * number.
 */
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class AccountEventDataTracker : ProtoBuffer.Serialization.ProtoMessageBase<AccountEventDataTracker>
	{
		/// <summary>
		/// Packed means all ids share one length-delimited record; for example ids 1, 2 and 3 take
		/// 5 bytes packed, against 6 bytes when each is written with its own tag.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
		public uint[] MilestonesCompleted { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
		public uint[] ObjectivesCompleted { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Persistence.SimObjectAttributes.EventDataObject Data { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public DRASANEX.Sims4.Persistence.SimObjectAttributes.MilestoneCompletionCount[] MilestoneCompletionCounts { get; set; }
	}
}
