/*
 * Protobuf message that pairs a 32-bit bill reduction reason code with a float reduction amount,
 * both declared to default to zero.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableGlobalPolicyBillReduction : ProtoMessageBase<PersistableGlobalPolicyBillReduction>
	{
		[ProtoMember(1, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint BillReductionReason { get; set; }

		[ProtoMember(2, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float BillReductionAmount { get; set; }
	}
}
