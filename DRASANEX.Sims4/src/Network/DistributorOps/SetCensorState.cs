/*
 * Protobuf message holding a single varint uint, CensorState, as field 1.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetCensorState : ProtoMessageBase<SetCensorState> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint CensorState { get; set; }
	}
}
