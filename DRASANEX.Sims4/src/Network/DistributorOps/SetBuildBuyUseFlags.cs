/*
 * Protobuf message carrying one singular uint, UseFlags, encoded as a varint in field 1.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetBuildBuyUseFlags : ProtoMessageBase<SetBuildBuyUseFlags> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint UseFlags { get; set; }
	}
}
