/*
 * Describes the holiday service's save message: Holidays, plus calendars that each give a season
 * length and a list of holiday placements by day and season. HolidayTimeData and HolidayCalendar
 * mark their scalar fields Required, so in protobuf terms a stored entry is complete only when
 * each of those fields is present. None of those fields carries a DefaultValue to fall back on.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class HolidayTimeData : ProtoMessageBase<HolidayTimeData>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
		public ulong HolidayId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
		public uint Day
		{
			get; set;
		}

		[ProtoMember(3, ValueTypes.UInt32, Kind = LabelKinds.Required)]
		public uint Season
		{
			get; set;
		}

		#endregion
	}

	public class HolidayCalendar : ProtoMessageBase<HolidayCalendar>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
		public uint SeasonLength
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public HolidayTimeData[] Holidays
		{
			get; set;
		}

		#endregion
	}

	public class PersistableHolidayService : ProtoMessageBase<PersistableHolidayService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
		public Holiday[] Holidays
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public HolidayCalendar[] Calendars
		{
			get; set;
		}

		#endregion
	}
}
