/*
 * Holds roommate state for one zone and household: roommate entries, blacklist entries, pending
 * decoration ids to destroy, a locked-out id and an available bed count.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Roommates
{
	public class RoommateData : ProtoMessageBase<RoommateData>
	{
		[ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong HouseholdId
		{
			get;
			set;
		}

		/// <summary>
		/// Tags 3 and 6 are not declared in this message, and each declared tag must stay unique
		/// within it.
		/// </summary>
		[ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public RoommateInfo[] RoommateInfos
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public RoommateBlacklistSimInfo[] BlacklistInfos
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] PendingDestroyDecorationIds
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong LockedOutId
		{
			get;
			set;
		}

		/// <summary>
		/// AvailableBeds is a signed Int32 that defaults to 0.
		/// </summary>
		[ProtoMember(9, ValueTypes.Int32), DefaultValue(0)]
		public int AvailableBeds
		{
			get;
			set;
		}
	}
}
