/*
 * Protobuf message that holds a 64-bit utility value and a 32-bit end-of-bill action code as
 * varint fields 1 and 2, each declared to default to zero.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class BillUtilitySettings : ProtoMessageBase<BillUtilitySettings>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Utility { get; set; }

		[ProtoMember(2, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint EndOfBillAction { get; set; }
	}
}
