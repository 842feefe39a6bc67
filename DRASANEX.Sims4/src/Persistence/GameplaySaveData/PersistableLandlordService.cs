/*
 * Protobuf message holding only a landlord id, encoded as fixed 8 bytes, with default zero.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableLandlordService : ProtoMessageBase<PersistableLandlordService>
	{
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong LandlordId { get; set; }
	}
}
