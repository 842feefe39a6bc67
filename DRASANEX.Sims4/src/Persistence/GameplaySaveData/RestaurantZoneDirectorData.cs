/*
 * Captures a restaurant director's state in one message built from three nested record kinds:
 * table groups that seat sims at numbered parts of a table, daily specials with the day they were
 * last picked, and group orders that join a situation to its tables, per-sim food and drink
 * choices and assigned staff. Nested classes mirror nested protobuf messages, so each one keeps
 * its own field numbering starting at 1.
 */
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class RestaurantZoneDirectorData : ProtoBuffer.Serialization.ProtoMessageBase<RestaurantZoneDirectorData>
	{
		/// <summary>
		/// One entry per table; TableId is required, so a group written without a table id does not
		/// meet the message definition under proto2 rules.
		/// </summary>
		public class RestaurantZoneDirectorDataTableGroup : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.RestaurantZoneDirectorDataTableGroup>
		{
			/// <summary>
			/// Links a required sim id to a part index on the table, where an unset index reads as
			/// 0.
			/// </summary>
			public class SimSeat : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.RestaurantZoneDirectorDataTableGroup.SimSeat>
			{
				[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
				public ulong SimId { get; set; }
				[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32)]
				[System.ComponentModel.DefaultValue(0)]
				public uint PartIndex { get; set; }
			}
			[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
			public ulong TableId { get; set; }
			[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
			public DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.RestaurantZoneDirectorDataTableGroup.SimSeat[] SimSeats { get; set; }
		}
		/// <summary>
		/// Pairs a course tag with a recipe id; both read as 0 when absent, so at the property
		/// level a stored zero cannot be told apart from an unset field.
		/// </summary>
		public class SavedDailySpecial : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.SavedDailySpecial>
		{
			[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32)]
			[System.ComponentModel.DefaultValue(0)]
			public uint CourseTag { get; set; }
			[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64)]
			[System.ComponentModel.DefaultValue(0)]
			public ulong RecipeId { get; set; }
		}
		/// <summary>
		/// Ties one order id to a situation, a status and bucket number, the tables it spans,
		/// per-sim dishes, and waitstaff, chef and serving object ids, each id defaulting to 0.
		/// </summary>
		public class GroupOrder : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.GroupOrder>
		{
			/// <summary>
			/// One sim's choice within a group order: the three ids are Fixed64 and always take 8
			/// bytes each, while RecommendationState is a varint number.
			/// </summary>
			public class FoodAndDrink : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.GroupOrder.FoodAndDrink>
			{
				[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
				[System.ComponentModel.DefaultValue(0)]
				public ulong SimId { get; set; }
				[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
				[System.ComponentModel.DefaultValue(0)]
				public ulong FoodRecipeId { get; set; }
				[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
				[System.ComponentModel.DefaultValue(0)]
				public ulong DrinkRecipeId { get; set; }
				[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt32)]
				[System.ComponentModel.DefaultValue(0)]
				public uint RecommendationState { get; set; }
			}
			[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32)]
			[System.ComponentModel.DefaultValue(0)]
			public uint OrderId { get; set; }
			[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
			[System.ComponentModel.DefaultValue(0)]
			public ulong SituationId { get; set; }
			[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt32)]
			[System.ComponentModel.DefaultValue(0)]
			public uint OrderStatus { get; set; }
			[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt32)]
			[System.ComponentModel.DefaultValue(0)]
			public uint CurrentBucket { get; set; }
			/// <summary>
			/// Packed Fixed64 list: three table ids share one record with a 24-byte payload.
			/// </summary>
			[ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
			public ulong[] TableIds { get; set; }
			[ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
			public DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.GroupOrder.FoodAndDrink[] SimOrders { get; set; }
			[ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
			[System.ComponentModel.DefaultValue(0)]
			public ulong AssignedWaitstaffId { get; set; }
			[ProtoBuffer.Serialization.ProtoMember(8, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
			[System.ComponentModel.DefaultValue(0)]
			public ulong AssignedChefId { get; set; }
			[ProtoBuffer.Serialization.ProtoMember(9, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
			[System.ComponentModel.DefaultValue(0)]
			public ulong ServingObjectId { get; set; }
			/// <summary>
			/// Reads as false when the field is absent.
			/// </summary>
			[ProtoBuffer.Serialization.ProtoMember(10, ProtoBuffer.Serialization.ValueTypes.Bool)]
			[System.ComponentModel.DefaultValue(false)]
			public bool IsComplimentary { get; set; }
		}
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.RestaurantZoneDirectorDataTableGroup[] TableGroup { get; set; }
		/// <summary>
		/// Stored as a signed Int32, so under protobuf varint rules day 100 takes 1 byte while a
		/// negative day would take 10 bytes.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Int32)]
		[System.ComponentModel.DefaultValue(0)]
		public int LastDailySpecialAbsoluteDay { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.SavedDailySpecial[] SavedDailySpecials { get; set; }
		/// <summary>
		/// Each GroupOrder carries its own SimOrders list, so per-sim choices travel inside their
		/// order rather than in a separate top-level list.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.RestaurantZoneDirectorData.GroupOrder[] GroupOrders { get; set; }
	}
}
