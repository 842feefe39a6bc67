/*
 * Protobuf message that carries one zone's advertising choice; each field defaults to 0, which is
 * left off the wire.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    /// <summary>
    /// Advertising choice for one zone, sent as an index.
    /// </summary>
    public class BusinessAdvertisementUpdate : ProtoMessageBase<BusinessAdvertisementUpdate>
    {
		/// <summary>
		/// Fixed64 always takes 8 bytes, whatever the zone id.
		/// </summary>
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// A uint32 varint, so an index below 128 takes one byte.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_UINT32)]
		[DefaultValue(0)]
		public uint AdvertisementChosen
		{
			get;
			set;
		}
		
    }
}
