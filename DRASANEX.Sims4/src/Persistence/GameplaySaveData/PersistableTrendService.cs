/*
 * Protobuf message holding the current trend tags as a packed list of 32-bit varints and the tick
 * count of the next update as a 64-bit varint.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableTrendService : ProtoMessageBase<PersistableTrendService>
	{
		[ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public uint[] CurrentTrendTags { get; set; }

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong NextUpdateTicks { get; set; }
	}
}
