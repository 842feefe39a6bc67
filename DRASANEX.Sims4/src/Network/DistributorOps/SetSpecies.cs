/*
 * Protobuf message holding one singular uint, Species, varint encoded as field 1.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetSpecies : ProtoMessageBase<SetSpecies> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint Species { get; set; }
	}
}
