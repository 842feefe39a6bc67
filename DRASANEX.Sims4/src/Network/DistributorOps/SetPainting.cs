/*
 * Protobuf message describing a painting: a painting value, a reveal level, an overlay flag, an
 * effect number and three texture ids, all varint encoded.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetPainting : ProtoMessageBase<SetPainting> {
		[ProtoMember(1, ValueTypes.UInt64, Kind=LabelKinds.Singular)]
		public ulong Painting { get; set; }
		[ProtoMember(2, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint RevealLevel { get; set; }
		[ProtoMember(3, ValueTypes.Bool)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool UseOverlay { get; set; }
		[ProtoMember(4, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(4294967295L)]
		public uint Effect { get; set; }
		[ProtoMember(5, ValueTypes.UInt64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong StageTextureId { get; set; }
		[ProtoMember(6, ValueTypes.UInt64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong OverlayTextureId { get; set; }
		[ProtoMember(7, ValueTypes.UInt64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong RevealTextureId { get; set; }
		/// <summary>
		/// A new uint is 0, so the constructor sets Effect to 4294967295, which is uint.MaxValue
		/// (2^32 − 1), to match its DefaultValue attribute.
		/// </summary>
		public SetPainting() {
			this.Effect = 4294967295U;
		}
	}
}
