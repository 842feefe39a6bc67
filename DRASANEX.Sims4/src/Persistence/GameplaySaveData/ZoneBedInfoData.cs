/*
 * Summarizes a zone's sleeping capacity as counts and flags; GameplayZoneData stores one of these
 * at tag 8.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class ZoneBedInfoData : ProtoMessageBase<ZoneBedInfoData>
	{
		/// <summary>
		/// The three counts are UInt32 varints that default to 0 and the two bools default to
		/// false, so a message with every field unset yields zero counts and false flags.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt32), DefaultValue(0)]
		public uint NumBeds
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Bool), DefaultValue(false)]
		public bool DoubleBedExist
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Bool), DefaultValue(false)]
		public bool KidBedExist
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt32), DefaultValue(0)]
		public uint AlternativeSleepingSpots
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.UInt32), DefaultValue(0)]
		public uint UniversityRoommateBeds
		{
			get;
			set;
		}
	}
}
