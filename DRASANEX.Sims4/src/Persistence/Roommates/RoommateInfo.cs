/*
 * Describes one roommate by sim id and bed id, with a packed list of decoration ids and a repeated
 * list of RoommateLeaveReasonInfo messages.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Roommates
{
	public class RoommateInfo : ProtoMessageBase<RoommateInfo>
	{
		[ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong SimId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
		public ulong BedId
		{
			get;
			set;
		}

		/// <summary>
		/// SimId uses Fixed64, while BedId and these decoration ids use varint UInt64.
		/// </summary>
		[ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] DecorationIds
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public RoommateLeaveReasonInfo[] LeaveReasonInfos
		{
			get;
			set;
		}
	}
}
