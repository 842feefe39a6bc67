/*
 * Carries one zone's count of customers served that day, keyed by a fixed-width 64-bit zone id.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class BusinessDailyCustomersServedUpdate : ProtoMessageBase<BusinessDailyCustomersServedUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// A uint32 field is varint-encoded, so small counts stay short: 5 takes one byte and 300
		/// takes two.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_UINT32)]
		[DefaultValue(0)]
		public uint DailyCustomersServed
		{
			get;
			set;
		}
		
    }
}
