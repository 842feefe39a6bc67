/*
 * Stores an object's age together with SavedTick, as two unsigned 64-bit values written as
 * varints.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	/// <summary>
	/// 
	///  PersistableObjectAgeComponent 
	/// 
	/// </summary>
	public class PersistableObjectAgeComponent : ProtoMessageBase<PersistableObjectAgeComponent>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Age
		{
			get;
			set;
		}

		/// <summary>
		/// Age and SavedTick are stored side by side, and nothing in this class relates one to the
		/// other.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong SavedTick
		{
			get;
			set;
		}


		#endregion
	}
}
