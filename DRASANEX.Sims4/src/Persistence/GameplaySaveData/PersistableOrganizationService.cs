/*
 * Describes the organization service's save message. Each organization maps an organization id to
 * a list of member ids, with each member wrapped in its own message. Festival and venue events
 * share OrganizationEventData, which pairs an id with a name string, and cancelled schedule
 * entries pair an event id with a venue event time.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class ScheduleEventCallbackData : ProtoMessageBase<ScheduleEventCallbackData>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong OrgEventId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong ScheduleVenueEventTime
		{
			get; set;
		}

		#endregion
	}

	public class OrganizationEventData : ProtoMessageBase<OrganizationEventData>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong OrgUid
		{
			get; set;
		}

		/// <summary>
		/// Written as a length-delimited UTF-8 string; the property is null on a new instance until
		/// a name is set.
		/// </summary>
		[ProtoMember(2, ValueTypes.String)]
		[DefaultValue(null)]
		public string OrgName
		{
			get; set;
		}

		#endregion
	}

	public class OrganizationData : ProtoMessageBase<OrganizationData>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong OrganizationId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public OrganizationMemberData[] OrganizationMembers
		{
			get; set;
		}

		#endregion
	}

	public class OrganizationMemberData : ProtoMessageBase<OrganizationMemberData>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong OrganizationMemberId
		{
			get; set;
		}

		#endregion
	}

	public class PersistableOrganizationService : ProtoMessageBase<PersistableOrganizationService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
		public OrganizationData[] Organizations
		{
			get; set;
		}

		/// <summary>
		/// OrgFestivalEvents and OrgVenueEvents reuse the same entry type under different field
		/// numbers, so a reader tells them apart only by field 2 versus field 3.
		/// </summary>
		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public OrganizationEventData[] OrgFestivalEvents
		{
			get; set;
		}

		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Array)]
		public OrganizationEventData[] OrgVenueEvents
		{
			get; set;
		}

		[ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Array)]
		public ScheduleEventCallbackData[] ScheduleCancelledEventData
		{
			get; set;
		}

		#endregion
	}
}
