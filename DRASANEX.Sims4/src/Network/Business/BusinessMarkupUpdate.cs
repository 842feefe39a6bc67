/*
 * Protobuf message that carries one zone's markup choice, the same value SetBusinessData holds as
 * field 9.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    /// <summary>
    /// Markup change for one zone.
    /// </summary>
    public class BusinessMarkupUpdate : ProtoMessageBase<BusinessMarkupUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// A 32-bit float that always takes 4 bytes; 0 matches the default and is not written.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_FLOAT)]
		[DefaultValue(0f)]
		public float MarkupChosen
		{
			get;
			set;
		}
		
    }
}
