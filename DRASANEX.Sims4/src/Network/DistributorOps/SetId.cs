/*
 * Protobuf message carrying one ulong id as a varint in field 1.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetId : ProtoMessageBase<SetId> {
		[ProtoMember(1, ValueTypes.UInt64, Kind=LabelKinds.Singular)]
		public ulong Id { get; set; }
	}
}
