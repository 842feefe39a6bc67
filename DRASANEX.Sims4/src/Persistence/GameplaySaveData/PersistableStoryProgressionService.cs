/*
 * Saves story progression state as one optional nested message that holds the next update time for
 * a university action. UniversityAction is declared with a null default for when no such action is
 * set.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableUniversityStoryProgressionAction : ProtoMessageBase<PersistableUniversityStoryProgressionAction>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong NextUpdateTime
		{
			get; set;
		}

		#endregion
	}

	public class PersistableStoryProgressionService : ProtoMessageBase<PersistableStoryProgressionService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableUniversityStoryProgressionAction UniversityAction
		{
			get; set;
		}

		#endregion
	}
}
