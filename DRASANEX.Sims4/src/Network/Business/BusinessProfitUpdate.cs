/*
 * Reports a zone's net profit as a signed 32-bit value, so a loss is carried as a negative number.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class BusinessProfitUpdate : ProtoMessageBase<BusinessProfitUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Signed on purpose: a net loss of 200 is sent as -200 and takes ten varint bytes.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int NetProfit
		{
			get;
			set;
		}
		
    }
}
