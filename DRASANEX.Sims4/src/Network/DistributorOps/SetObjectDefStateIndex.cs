/*
 * Protobuf message carrying one singular uint index, ObjectDefStateIndex, as a varint in field 1.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetObjectDefStateIndex : ProtoMessageBase<SetObjectDefStateIndex> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint ObjectDefStateIndex { get; set; }
	}
}
