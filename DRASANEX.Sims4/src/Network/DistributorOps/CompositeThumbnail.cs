/*
 * Protobuf message for a thumbnail composite: a source URL string, a varint target, an eight-byte
 * fixed target object id, a version number, two boolean flags, and a repeated list of
 * CompositeParams, which is the same nested type CompositeImages uses.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class CompositeThumbnail : ProtoMessageBase<CompositeThumbnail> {
		[ProtoMember(1, ValueTypes.String)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public string ThumbnailUrlSource { get; set; }
		[ProtoMember(2, ValueTypes.UInt64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong CompositeTarget { get; set; }
		[ProtoMember(3, ValueTypes.Fixed64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong TargetObject { get; set; }
		[ProtoMember(4, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public uint NoOpVersion { get; set; }
		/// <summary>
		/// Both flags are marked Singular and default to false, which is also the C# default, so
		/// the class needs no constructor.
		/// </summary>
		[ProtoMember(5, ValueTypes.Bool, Kind=LabelKinds.Singular)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool IsModded { get; set; }
		[ProtoMember(6, ValueTypes.Bool, Kind=LabelKinds.Singular)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool ForceRebuildThumb { get; set; }
		[ProtoMember(7, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public CompositeParams[] AdditionalCompositeOperations { get; set; }
	}
}
