/*
 * Bundles what a business summary needs into one message: a nested SetBusinessData snapshot, a
 * list of summary rows and a list of employee rows.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class BusinessSummaryDialog : ProtoMessageBase<BusinessSummaryDialog>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public SetBusinessData BusinessData
		{
			get;
			set;
		}
		
		/// <summary>
		/// Repeated message field, so each row is written as its own length-delimited field 2 and
		/// rows keep their array order.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public BusinessSummaryEntry[] LinesEntries
		{
			get;
			set;
		}
		
		[ProtoMember(3, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public ManageEmployeeRowData[] Employees
		{
			get;
			set;
		}
		
    }
}
