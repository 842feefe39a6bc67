/*
 * Carries one zone's daily outgoing costs as a 64-bit zone id in field 1 and an unsigned 32-bit
 * total in field 2.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class BusinessDailyCostsUpdate : ProtoMessageBase<BusinessDailyCostsUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Marked required and given no DefaultValue, unlike ZoneId, so in proto2 terms a message
		/// without field 2 is incomplete.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_UINT32, Kind=LabelKinds.label_required)]
		public uint DailyOutgoingCosts
		{
			get;
			set;
		}
		
    }
}
