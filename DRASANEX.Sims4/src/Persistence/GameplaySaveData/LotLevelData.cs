/*
 * Pairs a commodity tracker with a level index; GameplayZoneData holds a repeated list of these at
 * tag 19.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class LotLevelData : ProtoMessageBase<LotLevelData>
	{
		[ProtoMember(1, ValueTypes.Message), DefaultValue(null)]
		public SimObjectAttributes.PersistableCommodityTracker CommodityTracker
		{
			get;
			set;
		}

		/// <summary>
		/// LevelIndex is a signed Int32 that defaults to 0.
		/// </summary>
		[ProtoMember(2, ValueTypes.Int32), DefaultValue(0)]
		public int LevelIndex
		{
			get;
			set;
		}
	}
}
