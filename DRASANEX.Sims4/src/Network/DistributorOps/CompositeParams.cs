/*
 * Protobuf message holding one set of composite parameters: a texture hash, scale and offset pairs
 * for a base layer and an overlay layer, an overlay color vector and a technique number.
 */
using System;
using DRASANEX.Sims4.Network.Math;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class CompositeParams : ProtoMessageBase<CompositeParams> {
		[ProtoMember(1, ValueTypes.UInt64)]
		[global::System.ComponentModel.DefaultValue(0L)]
		public ulong TextureHash { get; set; }
		[ProtoMember(2, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(1f)]
		public float BaseScaleX { get; set; }
		[ProtoMember(3, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(1f)]
		public float BaseScaleY { get; set; }
		[ProtoMember(4, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float BaseOffsetX { get; set; }
		[ProtoMember(5, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float BaseOffsetY { get; set; }
		[ProtoMember(6, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(1f)]
		public float OverlayScaleX { get; set; }
		[ProtoMember(7, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(1f)]
		public float OverlayScaleY { get; set; }
		[ProtoMember(8, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float OverlayOffsetX { get; set; }
		[ProtoMember(9, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float OverlayOffsetY { get; set; }
		/// <summary>
		/// Nested Vector3 message whose declared default is null, so a new instance has no color
		/// until one is assigned.
		/// </summary>
		[ProtoMember(10, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public Vector3 OverlayColor { get; set; }
		[ProtoMember(11, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0L)]
		public uint Technique { get; set; }
		/// <summary>
		/// A float property starts at 0, so the constructor sets the four scale values to 1 to
		/// match their DefaultValue attributes; the offsets already equal their declared default of
		/// 0 and need no assignment.
		/// </summary>
		public CompositeParams() {
			this.BaseScaleX = 1f;
			this.BaseScaleY = 1f;
			this.OverlayScaleX = 1f;
			this.OverlayScaleY = 1f;
		}
	}
}
