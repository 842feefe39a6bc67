/*
 * Describes one outfit with a required id, a category, part ids and body types, a creation value,
 * two flag words and part color shifts. OutfitList holds these messages as a repeated field.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
using Sims4.GameData.Enums;
namespace DRASANEX.Sims4.Persistence.Outfits
{
	public class OutfitData : ProtoMessageBase<OutfitData>
	{
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
		public ulong OutfitId
		{
			get;
			set;
		}

		/// <summary>
		/// Category is an OutfitCategory enum written as a UInt32 varint. The tag sequence in this
		/// message skips 3.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
		public OutfitCategory Category
		{
			get;
			set;
		}

		/// <summary>
		/// This property is marked Obsolete but is still mapped to tag 4, so data under that tag
		/// keeps landing here, and the compiler warns wherever it is used. UniformComponents at tag
		/// 8 works the same way.
		/// </summary>
		[ProtoMember(4, ValueTypes.UInt32), Obsolete("Removed 2015-12-04"), DefaultValue(0)]
		public uint OutfitIndex
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Message), DefaultValue(null)]
		public S4Common.IdList Parts
		{
			get;
			set;
		}

		[ProtoMember(6, ValueTypes.UInt64), DefaultValue(0)]
		public ulong Created
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.Message), DefaultValue(null)]
		public BodyTypesList BodyTypesList
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.UInt64), Obsolete("Removed 2015-12-04"), DefaultValue(0)]
		public ulong UniformComponents
		{
			get;
			set;
		}

		[ProtoMember(9, ValueTypes.Bool), DefaultValue(false)]
		public bool MatchHairStyle
		{
			get;
			set;
		}

		[ProtoMember(10, ValueTypes.UInt64), DefaultValue(0)]
		public ulong OutfitFlags
		{
			get;
			set;
		}

		/// <summary>
		/// OutfitFlagsHigh is a second 64-bit word alongside OutfitFlags at tag 10, giving 128 flag
		/// bits in all.
		/// </summary>
		[ProtoMember(11, ValueTypes.UInt64), DefaultValue(0L)]
		public ulong OutfitFlagsHigh
		{
			get;
			set;
		}

		[ProtoMember(12, ValueTypes.Message), DefaultValue(null)]
		public ColorShiftList PartShifts
		{
			get;
			set;
		}
	}
}
