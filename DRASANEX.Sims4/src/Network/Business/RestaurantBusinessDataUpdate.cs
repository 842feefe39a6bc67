/*
 * Restaurant-specific settings for a zone: the chosen ingredient option, whether it is unlocked
 * and the chosen advertising option.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class RestaurantBusinessDataUpdate : ProtoMessageBase<RestaurantBusinessDataUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Sent as a uint32 varint, so small option values such as 2 take one byte.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_UINT32)]
		[DefaultValue(0)]
		public uint IngredientChosen
		{
			get;
			set;
		}
		
		[ProtoMember(3, ValueType=ValueTypes.TYPE_BOOL)]
		[DefaultValue(false)]
		public bool IsIngredientUnlocked
		{
			get;
			set;
		}
		
		/// <summary>
		/// Same encoding as IngredientChosen, but sent independently under field 4.
		/// </summary>
		[ProtoMember(4, ValueType=ValueTypes.TYPE_UINT32)]
		[DefaultValue(0)]
		public uint AdvertisingChosen
		{
			get;
			set;
		}
		
    }
}
