/*
 * Saves the season service's current season id and the start time of that season, both as 64-bit
 * varints with a declared default of 0.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableSeasonService : ProtoMessageBase<PersistableSeasonService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CurrentSeason
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong SeasonStartTime
		{
			get; set;
		}

		#endregion
	}
}
