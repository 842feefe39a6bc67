/*
 * Protobuf message for a composite-image operation: two varint-encoded target values, an
 * eight-byte fixed target object id, and a repeated list of CompositeParams messages.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class CompositeImages : ProtoMessageBase<CompositeImages> {
		[ProtoMember(1, ValueTypes.UInt64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong CompositeTarget { get; set; }
		[ProtoMember(2, ValueTypes.UInt64)]
		[global::System.ComponentModel.DefaultValue(0L)]
		public ulong CompositeTargetEffect { get; set; }
		/// <summary>
		/// Fixed64 always encodes eight bytes, unlike the varints in fields 1 and 2, so changing
		/// the wire type breaks decoding for peers that use this field number.
		/// </summary>
		[ProtoMember(3, ValueTypes.Fixed64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong TargetObject { get; set; }
		[ProtoMember(4, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public CompositeParams[] AdditionalCompositeOperations { get; set; }
	}
}
