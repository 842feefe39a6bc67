/*
 * Retail-specific update that carries only the zone id in field 1.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class RetailBusinessDataUpdate : ProtoMessageBase<RetailBusinessDataUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
    }
}
