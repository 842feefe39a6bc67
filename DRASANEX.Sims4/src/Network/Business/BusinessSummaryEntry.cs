/*
 * One row of a business summary: a localized name, a localized value and a row kind telling plain
 * rows apart from totals and subtotals.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class BusinessSummaryEntry : ProtoMessageBase<BusinessSummaryEntry>
    {
		/// <summary>
		/// Wire values follow declaration order: Normal is 0, Total is 1 and SubTotal is 2.
		/// </summary>
		public enum BusinessSummaryEntryType
		{
			Normal,
			Total,
			SubTotal
		}
		
		[ProtoMember(1, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public LocalizedString EntryName
		{
			get;
			set;
		}
		
		[ProtoMember(2, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public LocalizedString EntryValue
		{
			get;
			set;
		}
		
		[ProtoMember(3, ValueType=ValueTypes.TYPE_ENUM)]
		[DefaultValue(BusinessSummaryEntry.BusinessSummaryEntryType.Normal)]
		public BusinessSummaryEntry.BusinessSummaryEntryType EntryType
		{
			get;
			set;
		}
		
		/// <summary>
		/// A new entry starts as Normal, the same value the DefaultValue attribute on EntryType
		/// declares.
		/// </summary>
		public BusinessSummaryEntry()
		{
			this.EntryType = BusinessSummaryEntry.BusinessSummaryEntryType.Normal;
		}
    }
}
