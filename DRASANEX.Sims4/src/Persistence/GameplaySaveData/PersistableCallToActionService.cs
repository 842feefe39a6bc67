/*
 * Protobuf message with a single packed list of 64-bit ids under tag 1, each written as a fixed 8
 * bytes in one length-delimited block.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableCallToActionService : ProtoMessageBase<PersistableCallToActionService>
	{
		[ProtoMember(1, ValueTypes.Fixed64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
		public ulong[] PermanentlyDisabledIds { get; set; }
	}
}
