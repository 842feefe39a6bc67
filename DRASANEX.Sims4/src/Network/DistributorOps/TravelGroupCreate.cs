/*
 * Protobuf message pairing a nested OperationList with a zone id encoded as fixed64, which always
 * takes eight bytes on the wire.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class TravelGroupCreate : ProtoMessageBase<TravelGroupCreate> {
		[ProtoMember(1, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public OperationList OperationList { get; set; }
		[ProtoMember(2, ValueTypes.Fixed64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong ZoneId { get; set; }
	}
}
