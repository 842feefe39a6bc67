/*
 * A zone's review summary: a float score, a signed review count and a list of icon entries, each
 * icon with its own title, description and image.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class ReviewDataUpdate : ProtoMessageBase<ReviewDataUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Float field, always four bytes on the wire, such as 3.5.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_FLOAT)]
		[DefaultValue(0f)]
		public float Score
		{
			get;
			set;
		}
		
		[ProtoMember(3, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int ReviewCount
		{
			get;
			set;
		}
		
		/// <summary>
		/// Each icon is written as its own length-delimited field 4, so their order is kept.
		/// </summary>
		[ProtoMember(4, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public ReviewIconData[] Icons
		{
			get;
			set;
		}
		
    }
}
