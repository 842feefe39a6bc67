/*
 * Wraps a single global policy snippet id as a nested message, so it can be repeated in the
 * UtilityEffects list of PersistableGlobalPolicyService.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableGlobalUtilityEffect : ProtoMessageBase<PersistableGlobalUtilityEffect>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong GlobalPolicySnippetGuid64
		{
			get; set;
		}

		#endregion
	}
}
