/*
 * Vet clinic settings for a zone: the chosen advertising option, plus whether a quality option is
 * unlocked and which one is chosen.
 */
using DRASANEX.Sims4.Network;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class VetClinicBusinessDataUpdate : ProtoMessageBase<VetClinicBusinessDataUpdate>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		[ProtoMember(2, ValueType=ValueTypes.TYPE_UINT32)]
		[DefaultValue(0)]
		public uint AdvertisingChosen
		{
			get;
			set;
		}
		
		/// <summary>
		/// Bool, one varint byte: 0 for false, 1 for true.
		/// </summary>
		[ProtoMember(3, ValueType=ValueTypes.TYPE_BOOL)]
		[DefaultValue(false)]
		public bool IsQualityUnlocked
		{
			get;
			set;
		}
		
		/// <summary>
		/// A uint32 varint; values below 128 fit in one byte.
		/// </summary>
		[ProtoMember(4, ValueType=ValueTypes.TYPE_UINT32)]
		[DefaultValue(0)]
		public uint QualityChosen
		{
			get;
			set;
		}
		
    }
}
