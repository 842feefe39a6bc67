/*
 * Reports whether a zone's business is open, together with an opening time, keyed by zone id.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class BusinessIsOpenUpdate : ProtoMessageBase<BusinessIsOpenUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Bools go on the wire as a one-byte varint, 0 for false and 1 for true.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_BOOL)]
		[DefaultValue(false)]
		public bool IsOpen
		{
			get;
			set;
		}
		
		/// <summary>
		/// Declared as varint uint64, unlike the fixed-width ZoneId, so small values encode in
		/// fewer than eight bytes.
		/// </summary>
		[ProtoMember(3, ValueType=ValueTypes.TYPE_UINT64)]
		[DefaultValue(0)]
		public ulong TimeOpened
		{
			get;
			set;
		}
		
    }
}
