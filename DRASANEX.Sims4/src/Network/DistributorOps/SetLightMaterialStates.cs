/*
 * Protobuf message pairing two varint uint material states, one for on in field 1 and one for off
 * in field 2, both 0 by default.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetLightMaterialStates : ProtoMessageBase<SetLightMaterialStates> {
		[ProtoMember(1, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public uint MaterialStateOn { get; set; }
		[ProtoMember(2, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public uint MaterialStateOff { get; set; }
	}
}
