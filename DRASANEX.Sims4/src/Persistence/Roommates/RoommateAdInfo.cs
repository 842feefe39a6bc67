/*
 * Records a household id together with packed lists of pending interview alarm values and
 * interviewee ids.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Roommates
{
	public class RoommateAdInfo : ProtoMessageBase<RoommateAdInfo>
	{
		[ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong HouseholdId
		{
			get;
			set;
		}

		/// <summary>
		/// The alarm values are varint UInt64 while the interviewee ids are 8-byte Fixed64, so the
		/// two packed lists use different encodings.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] PendingInterviewAlarms
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] IntervieweeIds
		{
			get;
			set;
		}
	}
}
