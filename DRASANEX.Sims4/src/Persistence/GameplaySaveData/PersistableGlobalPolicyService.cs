/*
 * Groups the global policy service's saved state into three repeated message lists: policies, bill
 * reductions and utility effects, each under its own field number. Existing saves depend on
 * numbers 1 to 3 staying unchanged.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableGlobalPolicyService : ProtoMessageBase<PersistableGlobalPolicyService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
		public PersistableGlobalPolicy[] GlobalPolicies
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public PersistableGlobalPolicyBillReduction[] BillReductions
		{
			get; set;
		}

		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Array)]
		public PersistableGlobalUtilityEffect[] UtilityEffects
		{
			get; set;
		}

		#endregion
	}
}
