/*
 * Groups a sim's careers with the career history, the gig history and the last gig history key. It
 * also holds a retirement career uid and an optional custom career name and description.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	public class PersistableSimCareers : ProtoMessageBase<PersistableSimCareers>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableSimCareer[] Careers
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public CareerHistoryEntry[] CareerHistory
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong RetirementCareerUid
		{
			get;
			set;
		}

		/// <summary>
		/// The custom name and description default to null rather than an empty string.
		/// </summary>
		[ProtoMember(4, ValueTypes.String)]
		[DefaultValue((object)null)]
		public string CustomCareerName
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.String)]
		[DefaultValue((object)null)]
		public string CustomCareerDescription
		{
			get;
			set;
		}

		[ProtoMember(6, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public GigHistoryEntry[] GigHistory
		{
			get;
			set;
		}

		/// <summary>
		/// LastGigHistory is a single GigHistoryKey kept beside the GigHistory list, and nothing
		/// here checks that it matches an entry.
		/// </summary>
		[ProtoMember(7, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public GigHistoryKey LastGigHistory
		{
			get;
			set;
		}


		#endregion
	}
}
