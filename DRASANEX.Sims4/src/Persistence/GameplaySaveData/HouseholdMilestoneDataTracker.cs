/*
 * Records a household's completed milestones and objectives as packed lists of uint ids, together
 * with an event data object and per-milestone completion counts.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class HouseholdMilestoneDataTracker : ProtoMessageBase<HouseholdMilestoneDataTracker>
	{
		/// <summary>
		/// Both id lists are packed repeated UInt32, so each is written as one length-delimited run
		/// of varints rather than one tag per id.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public uint[] MilestonesCompleted
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public uint[] ObjectivesCompleted
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Message), DefaultValue(null)]
		public SimObjectAttributes.EventDataObject Data
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public SimObjectAttributes.MilestoneCompletionCount[] MilestoneCompletionCounts
		{
			get;
			set;
		}
	}
}
