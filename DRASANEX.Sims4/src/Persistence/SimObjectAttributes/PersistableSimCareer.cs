/*
 * Stores one career's saved state as a protobuf-style message. It holds identifiers for the
 * career, track and level, work-performance values, the current work session and day-off reasons.
 * It also holds nested event, detective and gig data, plus lists of cooldowns, assignments,
 * claimed objects and gigs. Tags run from 1 to 39 without gaps, so a new field must take an unused
 * number above 39. The class only holds values: nothing here checks ranges or keeps fields
 * consistent with each other.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	public class PersistableSimCareer : ProtoMessageBase<PersistableSimCareer>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CareerUid
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TrackUid
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint TrackLevel
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint UserDisplayLevel
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool AttendedWork
		{
			get;
			set;
		}

		/// <summary>
		/// Base, positive and negative performance are three separate floats, and this class does
		/// not combine them into a total.
		/// </summary>
		[ProtoMember(6, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float BaseWorkPerformance
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float PositiveWorkPerformance
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float NegativeWorkPerformance
		{
			get;
			set;
		}

		[ProtoMember(9, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CompanyNameHash
		{
			get;
			set;
		}

		/// <summary>
		/// Work start, end and duration are stored independently, and nothing here ties the
		/// duration to end minus start.
		/// </summary>
		[ProtoMember(10, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CurrentWorkStart
		{
			get;
			set;
		}

		[ProtoMember(11, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CurrentWorkEnd
		{
			get;
			set;
		}

		[ProtoMember(12, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CurrentWorkDuration
		{
			get;
			set;
		}

		/// <summary>
		/// ActiveSituationId, CareerSituationGuid and ZoneId use Fixed64 while the other 64-bit ids
		/// use varints, so these three cost eight bytes regardless of their value.
		/// </summary>
		[ProtoMember(13, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong ActiveSituationId
		{
			get;
			set;
		}

		[ProtoMember(14, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong CareerSituationGuid
		{
			get;
			set;
		}

		[ProtoMember(15, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool CalledInSick
		{
			get;
			set;
		}

		[ProtoMember(16, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool PendingPromotion
		{
			get;
			set;
		}

		/// <summary>
		/// Int64 is the only signed 64-bit field here, and written as a plain varint a negative
		/// JoinTime takes the full ten bytes.
		/// </summary>
		[ProtoMember(17, ValueTypes.Int64)]
		[DefaultValue(0)]
		public long JoinTime
		{
			get;
			set;
		}

		[ProtoMember(18, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint TakingDayOffReason
		{
			get;
			set;
		}

		[ProtoMember(19, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint RequestedDayOffReason
		{
			get;
			set;
		}

		[ProtoMember(20, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public CareerEventManagerData CareerEventManagerData
		{
			get;
			set;
		}

		/// <summary>
		/// OvermaxLevel is stored apart from TrackLevel and UserDisplayLevel, and this class
		/// enforces no relation among the three.
		/// </summary>
		[ProtoMember(21, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint OvermaxLevel
		{
			get;
			set;
		}

		[ProtoMember(22, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public DetectiveCareerData DetectiveData
		{
			get;
			set;
		}

		[ProtoMember(23, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool CareerSessionExtended
		{
			get;
			set;
		}

		[ProtoMember(24, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}

		[ProtoMember(25, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool HasAttendedFirstDay
		{
			get;
			set;
		}

		[ProtoMember(26, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public CareerEventCooldown[] CareerEventCooldowns
		{
			get;
			set;
		}

		[ProtoMember(27, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool ShouldRestoreCareerState
		{
			get;
			set;
		}

		/// <summary>
		/// Offered and active assignments are each a packed list of 64-bit varints in one record.
		/// An id can appear in both lists, because nothing here keeps them disjoint.
		/// </summary>
		[ProtoMember(28, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] OfferedAssignments
		{
			get;
			set;
		}

		[ProtoMember(29, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] ActiveAssignments
		{
			get;
			set;
		}

		[ProtoMember(30, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float PtoTaken
		{
			get;
			set;
		}

		[ProtoMember(31, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool FameMomentCompleted
		{
			get;
			set;
		}

		/// <summary>
		/// UpcomingGig is a single CareerGigData, while CurrentGigs holds several messages of the
		/// same type.
		/// </summary>
		[ProtoMember(32, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public CareerGigData UpcomingGig
		{
			get;
			set;
		}

		[ProtoMember(33, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint ScheduleShiftType
		{
			get;
			set;
		}

		[ProtoMember(34, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool FirstGigCompleted
		{
			get;
			set;
		}

		[ProtoMember(35, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool SeenScholarshipInfo
		{
			get;
			set;
		}

		[ProtoMember(36, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong FamiliarRabbitHoleId
		{
			get;
			set;
		}

		[ProtoMember(37, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong RabbitHoleId
		{
			get;
			set;
		}

		/// <summary>
		/// Repeated message arrays have no initializer, so each stays null on a new instance until
		/// it is assigned.
		/// </summary>
		[ProtoMember(38, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public CareerClaimedObjectData[] ClaimedObjectDatas
		{
			get;
			set;
		}

		[ProtoMember(39, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public CareerGigData[] CurrentGigs
		{
			get;
			set;
		}


		#endregion
	}
}
