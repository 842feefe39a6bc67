/*
 * Protobuf message that holds one statistic id, as fixed 8-byte field 1, and its float change in
 * field 2. CurrentBillDetail carries these as a repeated list.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class CurrentBillStatisticDelta : ProtoMessageBase<CurrentBillStatisticDelta>
	{
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong StatId { get; set; }

		[ProtoMember(2, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float Delta { get; set; }
	}
}
