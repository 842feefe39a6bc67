/*
 * Wraps a packed list of 64-bit color shift values; OutfitData stores one of these as PartShifts
 * at tag 12.
 */
using System;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Outfits
{
	public class ColorShiftList : ProtoMessageBase<ColorShiftList>
	{
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] ColorShift
		{
			get;
			set;
		}
	}
}
