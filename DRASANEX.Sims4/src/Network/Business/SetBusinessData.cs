/*
 * Full snapshot of one zone's business: name, open state, funds, profit, daily totals, review data
 * and timing. It also holds optional nested records for restaurant, retail and vet clinic data.
 * Several of its fields repeat values that the smaller per-field update messages send one at a
 * time.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class SetBusinessData : ProtoMessageBase<SetBusinessData>
    {
		/// <summary>
		/// Fixed64, so the zone id always takes eight bytes.
		/// </summary>
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		[ProtoMember(2, ValueType=ValueTypes.TYPE_STRING)]
		[DefaultValue(null)]
		public string Name
		{
			get;
			set;
		}
		
		[ProtoMember(3, ValueType=ValueTypes.TYPE_BOOL)]
		[DefaultValue(false)]
		public bool IsOpen
		{
			get;
			set;
		}
		
		/// <summary>
		/// Signed 32-bit varint; a negative balance such as -100 takes ten bytes.
		/// </summary>
		[ProtoMember(4, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int Funds
		{
			get;
			set;
		}
		
		/// <summary>
		/// Nests a whole ReviewDataUpdate, which carries its own ZoneId field next to this one.
		/// </summary>
		[ProtoMember(5, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public ReviewDataUpdate ReviewData
		{
			get;
			set;
		}
		
		[ProtoMember(6, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int NetProfit
		{
			get;
			set;
		}
		
		[ProtoMember(7, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public ResourceKey Icon
		{
			get;
			set;
		}
		
		/// <summary>
		/// Float, four bytes on the wire; the markup need not be a whole number, such as 1.25.
		/// </summary>
		[ProtoMember(9, ValueType=ValueTypes.TYPE_FLOAT)]
		[DefaultValue(0f)]
		public float MarkupChosen
		{
			get;
			set;
		}
		
		[ProtoMember(10, ValueType=ValueTypes.TYPE_UINT64)]
		[DefaultValue(0)]
		public ulong TimeOpened
		{
			get;
			set;
		}
		
		[ProtoMember(11, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int DailyRevenue
		{
			get;
			set;
		}
		
		[ProtoMember(12, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int DailyItemsSold
		{
			get;
			set;
		}
		
		/// <summary>
		/// Signed int32 here, while BusinessDailyCostsUpdate sends the same figure as uint32; for
		/// non-negative values both use the same varint bytes.
		/// </summary>
		[ProtoMember(13, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int DailyOutgoingCosts
		{
			get;
			set;
		}
		
		[ProtoMember(14, ValueType=ValueTypes.TYPE_UINT64)]
		[DefaultValue(0)]
		public ulong OpenTime
		{
			get;
			set;
		}
		
		/// <summary>
		/// Tags are matched by number, not by order of declaration, so listing 17 and 18 ahead of
		/// 15 and 16 does not change the encoding.
		/// </summary>
		[ProtoMember(17, ValueType=ValueTypes.TYPE_UINT32)]
		[DefaultValue(0)]
		public uint DailyCustomersServed
		{
			get;
			set;
		}
		
		[ProtoMember(18, ValueType=ValueTypes.TYPE_BOOL)]
		[DefaultValue(false)]
		public bool MinimumEmployeeRequirementsMet
		{
			get;
			set;
		}
		
		/// <summary>
		/// Each nested record is written only as a length-delimited message under its own tag: 15,
		/// 16 or 19.
		/// </summary>
		[ProtoMember(15, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public RestaurantBusinessDataUpdate RestaurantData
		{
			get;
			set;
		}
		
		[ProtoMember(16, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public RetailBusinessDataUpdate RetailData
		{
			get;
			set;
		}
		
		[ProtoMember(19, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public VetClinicBusinessDataUpdate VetClinicData
		{
			get;
			set;
		}
		
    }
}
