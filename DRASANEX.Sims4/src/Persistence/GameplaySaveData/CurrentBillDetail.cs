/*
 * Protobuf message for one utility's running bill. It holds a signed billable amount, a list of
 * per-statistic deltas and a float net consumption.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class CurrentBillDetail : ProtoMessageBase<CurrentBillDetail>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Utility { get; set; }

		/// <summary>
		/// Signed Int64, so a negative amount can be stored, unlike the unsigned fields beside it.
		/// </summary>
		[ProtoMember(2, ValueTypes.Int64)]
		[DefaultValue(0)]
		public long BillableAmount { get; set; }

		[ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public CurrentBillStatisticDelta[] StatisticDeltas { get; set; }

		[ProtoMember(6, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float NetConsumption { get; set; }
	}
}
