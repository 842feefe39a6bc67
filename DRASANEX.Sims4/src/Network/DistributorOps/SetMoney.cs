/*
 * Protobuf message with a money amount, a reason code and a signed VFX amount.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetMoney : ProtoMessageBase<SetMoney> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint Money { get; set; }
		[ProtoMember(2, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public uint Reason { get; set; }
		/// <summary>
		/// This is Int32 rather than UInt32, so negative amounts are allowed; in protobuf a
		/// negative int32 varint is sign-extended and takes ten bytes.
		/// </summary>
		[ProtoMember(3, ValueTypes.Int32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public int VfxAmount { get; set; }
	}
}
