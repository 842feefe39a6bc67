/*
 * Protobuf message pairing a nested OperationList, null until assigned, with a varint money
 * amount; TravelGroupCreate uses the same OperationList type but pairs it with a zone id.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class HouseholdCreate : ProtoMessageBase<HouseholdCreate> {
		[ProtoMember(1, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public OperationList OperationList { get; set; }
		[ProtoMember(2, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public uint Money { get; set; }
	}
}
