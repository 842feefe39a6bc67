/*
 * Protobuf message that pairs a 32-bit bill source code with an unsigned 64-bit cost, both
 * varint-encoded and declared to default to zero.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class AdditionalBillCost : ProtoMessageBase<AdditionalBillCost>
	{
		[ProtoMember(1, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint BillSource { get; set; }

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Cost { get; set; }
	}
}
