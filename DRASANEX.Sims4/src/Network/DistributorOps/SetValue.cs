/*
 * Protobuf message holding one uint value, varint encoded in field 1.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetValue : ProtoMessageBase<SetValue> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint Value { get; set; }
	}
}
