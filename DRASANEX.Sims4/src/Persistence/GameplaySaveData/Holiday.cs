/*
 * Describes one holiday as a message with a required type id, an optional name and icon resource
 * key, flags for time off work and school, a packed list of tradition ids and a decoration preset
 * id.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.ResourceKeys;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class Holiday : ProtoMessageBase<Holiday>
	{
		/// <summary>
		/// HolidayType is labelled Required and has no DefaultValue, unlike every other field in
		/// this message.
		/// </summary>
		[ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
		public ulong HolidayType
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.String), DefaultValue(null)]
		public string Name
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Message), DefaultValue(null)]
		public ResourceKey Icon
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Bool), DefaultValue(false)]
		public bool TimeOffForWork
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Bool), DefaultValue(false)]
		public bool TimeOffForSchool
		{
			get;
			set;
		}

		/// <summary>
		/// A packed repeated Fixed64 field writes all tradition ids as one length-delimited block
		/// of 8-byte values instead of one tag per element.
		/// </summary>
		[ProtoMember(6, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] Traditions
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong LotDecorationPreset
		{
			get;
			set;
		}
	}
}
