/*
 * Stores a list of unlocks, each identified by an instance id and an instance type, with an
 * optional custom name and a flag marking it as new.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	public class UnlockData : ProtoMessageBase<UnlockData>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong UnlockInstanceId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong UnlockInstanceType
		{
			get;
			set;
		}

		/// <summary>
		/// CustomName defaults to null, so an unnamed entry carries no string.
		/// </summary>
		[ProtoMember(3, ValueTypes.String)]
		[DefaultValue((object)null)]
		public string CustomName
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool MarkedAsNew
		{
			get;
			set;
		}


		#endregion
	}

	///-- Class --/// 
	public class PersistableUnlockTracker : ProtoMessageBase<PersistableUnlockTracker>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public UnlockData[] UnlockDataList
		{
			// The list has no initializer and starts as null on a new tracker.
			get;
			set;
		}


		#endregion
	}
}
