/*
 * Declares the serialized message for a zone's gameplay state. Each property's ProtoMember
 * attribute gives it a field tag and a wire type. Message-typed properties nest other messages,
 * such as venue, bed, situation, ensemble and tracker data, while the scalar properties carry
 * DefaultValue attributes. The constructor sets CurfewSetting so that a new instance already
 * matches its declared default of -1.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class GameplayZoneData : ProtoMessageBase<GameplayZoneData>
	{
		[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
		public ulong GameTime
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
		public uint ClockSpeedMode
		{
			get;
			set;
		}
        [ProtoMember(3, ValueTypes.Message), DefaultValue(null)]
        public SituationPersistence.AllSituationData SituationsData
        {
            get;
            set;
        }

		[ProtoMember(4, ValueTypes.Message), DefaultValue(null)]
		public VenueData VenueData
		{
			get;
			set;
		}

		/// <summary>
		/// The household, travel-group and venue-type ids use Fixed64, the 8-byte fixed encoding,
		/// while GameTime at tag 1 is a variable-length UInt64. Changing a field's wire type would
		/// make existing encoded data decode wrongly.
		/// </summary>
		[ProtoMember(5, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong ActiveHouseholdIdOnSave
		{
			get;
			set;
		}

		[ProtoMember(6, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong LotOwnerHouseholdIdOnSave
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong VenueTypeIdOnSave
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.Message), DefaultValue(null)]
		public ZoneBedInfoData BedInfoData
		{
			get;
			set;
		}

		[ProtoMember(9, ValueTypes.Message), DefaultValue(null)]
		public SimObjectAttributes.PersistableCommodityTracker CommodityTracker
		{
			get;
			set;
		}

		[ProtoMember(10, ValueTypes.Message), DefaultValue(null)]
		public SimObjectAttributes.PersistableStatisticsTracker StatisticsTracker
		{
			get;
			set;
		}

		[ProtoMember(11, ValueTypes.Message), DefaultValue(null)]
		public SimObjectAttributes.PersistableSkillTracker SkillTracker
		{
			get;
			set;
		}

		[ProtoMember(12, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong ActiveTravelGroupIdOnSave
		{
			get;
			set;
		}

		[ProtoMember(13, ValueTypes.Message), DefaultValue(null)]
		public EnsembleServiceData EnsembleServiceData
		{
			get;
			set;
		}

		[ProtoMember(14, ValueTypes.Message), DefaultValue(null)]
		public SimObjectAttributes.PersistableRankedStatisticTracker RankedStatisticTracker
		{
			get;
			set;
		}

		/// <summary>
		/// CurfewSetting defaults to -1 rather than 0, and the constructor below assigns that same
		/// value.
		/// </summary>
		[ProtoMember(15, ValueTypes.Int32), DefaultValue(-1)]
		public int CurfewSetting
		{
			get;
			set;
		}

		[ProtoMember(16, ValueTypes.Message), DefaultValue(null)]
		public HiddenSimServiceData HiddenSimServiceData
		{
			get;
			set;
		}

		/// <summary>
		/// Each element of these repeated message fields (tags 17 to 19) is a separate nested
		/// message, and none of them has a DefaultValue. CurfewSettings is separate from the single
		/// CurfewSetting at tag 15.
		/// </summary>
		[ProtoMember(17, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public ZoneCurfewData[] CurfewSettings
		{
			get;
			set;
		}

		[ProtoMember(18, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public SimObjectAttributes.Statistic[] ArchitecturalStatistics
		{
			get;
			set;
		}

		[ProtoMember(19, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public LotLevelData[] LotLevelData
		{
			get;
			set;
		}

		/// <summary>
		/// Without this assignment the auto-property would start at 0, which disagrees with the
		/// declared default of -1.
		/// </summary>
		public GameplayZoneData()
		{
			this.CurfewSetting = -1;
		}
	}
}
