/*
 * Stores an object's relationships as a list of ObjectRelationship entries. Each entry holds a sim
 * id, a float value and optional commodity and statistics tracker messages.
 * PersistableObjectRelationshipComponent only wraps that list.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	public class ObjectRelationship : ProtoMessageBase<ObjectRelationship>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
		public ulong SimId
		{
			get;
			set;
		}

		/// <summary>
		/// SimId and Value are Required, while the two tracker messages are optional and stay null
		/// when absent.
		/// </summary>
		[ProtoMember(2, ValueTypes.Float, Kind = LabelKinds.Required)]
		public float Value
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public PersistableCommodityTracker CommodityTracker
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public PersistableStatisticsTracker StatisticsTracker
		{
			get;
			set;
		}


		#endregion
	}

	///-- Class --/// 
	/// <summary>
	/// 
	///  PersistableObjectRelationshipComponent 
	/// 
	/// </summary>
	public class PersistableObjectRelationshipComponent : ProtoMessageBase<PersistableObjectRelationshipComponent>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public ObjectRelationship[] Relationships
		{
			// Nothing in this class initializes the array, so a new instance holds null until it
			// is assigned.
			get;
			set;
		}


		#endregion
	}
}
