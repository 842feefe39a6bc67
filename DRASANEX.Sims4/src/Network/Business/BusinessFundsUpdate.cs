/*
 * Reports a zone's available funds and a second signed amount, both as 32-bit varints after the
 * fixed 64-bit zone id.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class BusinessFundsUpdate : ProtoMessageBase<BusinessFundsUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// A signed int32 field is sign-extended to 64 bits on the wire, so -5 takes ten bytes
		/// while 500 takes two.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int AvailableFunds
		{
			get;
			set;
		}
		
		[ProtoMember(3, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int VfxAmount
		{
			get;
			set;
		}
		
    }
}
