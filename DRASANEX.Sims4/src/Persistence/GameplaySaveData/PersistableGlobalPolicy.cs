/*
 * Protobuf message with a policy's progress state, progress value, decay day count and snippet id.
 * The first three are 32-bit varints and the snippet is a 64-bit varint, all defaulting to zero.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableGlobalPolicy : ProtoMessageBase<PersistableGlobalPolicy>
	{
		[ProtoMember(1, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint ProgressState { get; set; }

		[ProtoMember(2, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint ProgressValue { get; set; }

		[ProtoMember(3, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint DecayDays { get; set; }

		[ProtoMember(4, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Snippet { get; set; }
	}
}
