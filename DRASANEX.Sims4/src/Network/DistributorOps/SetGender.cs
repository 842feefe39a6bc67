/*
 * Protobuf message holding one singular varint uint, Gender, as field 1.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetGender : ProtoMessageBase<SetGender> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint Gender { get; set; }
	}
}
