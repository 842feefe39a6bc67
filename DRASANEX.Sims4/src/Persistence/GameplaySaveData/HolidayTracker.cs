/*
 * Holds a repeated list of Holiday messages and a list of situation seed data. It also stores two
 * type/time pairs: one for a situation holiday and one for a cancelled holiday.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class HolidayTracker : ProtoMessageBase<HolidayTracker>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public Holiday[] Holidays
		{
			get;
			set;
		}

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SituationPersistence.SituationSeedData[] Situations
        {
            get;
            set;
        }

		/// <summary>
		/// Each holiday type id here uses Fixed64 while its matching time uses a varint UInt64, and
		/// every field in both pairs defaults to 0 when unset.
		/// </summary>
		[ProtoMember(3, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong SituationHolidayType
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt64), DefaultValue(0)]
		public ulong SituationHolidayTime
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong CancelledHolidayType
		{
			get;
			set;
		}

		[ProtoMember(6, ValueTypes.UInt64), DefaultValue(0)]
		public ulong CancelledHolidayTime
		{
			get;
			set;
		}
	}
}
