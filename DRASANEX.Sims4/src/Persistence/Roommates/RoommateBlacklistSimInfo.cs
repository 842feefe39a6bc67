/*
 * Pairs a sim id, stored as Fixed64, with a remaining-time value stored as a varint UInt64.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Roommates
{
	public class RoommateBlacklistSimInfo : ProtoMessageBase<RoommateBlacklistSimInfo>
	{
		[ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong SimId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
		public ulong TimeLeft
		{
			get;
			set;
		}
	}
}
