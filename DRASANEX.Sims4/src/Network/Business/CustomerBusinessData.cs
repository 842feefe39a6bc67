/*
 * Per-customer business record holding the customer id, a packed list of buff ids, per-bucket
 * totals and the id of the most recent buff.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class CustomerBusinessData : ProtoMessageBase<CustomerBusinessData>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong CustomerId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Packed repeated fixed64: three buff ids go out as one field-2 tag, a length of 24 and 24
		/// bytes of data, rather than three tagged values.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_FIXED64, Kind=LabelKinds.label_repeated, PackMode=ProtoPackMode.PACKED)]
		public ulong[] CustomerBuffs
		{
			get;
			set;
		}
		
		[ProtoMember(3, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public BusinessBuffBucketTotal[] BuffBucketTotals
		{
			get;
			set;
		}
		
		/// <summary>
		/// Fixed64, like CustomerId, so it always takes eight bytes whatever its value.
		/// </summary>
		[ProtoMember(4, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong LastBuffId
		{
			get;
			set;
		}
		
    }
}
