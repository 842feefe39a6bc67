/*
 * Protobuf message describing a video playlist: a version id, a repeated list of ResourceKey clip
 * keys, loop, overlay and append flags, two speed values, and an audio clip replacement id.
 */
using System;
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class VideoSetPlaylist : ProtoMessageBase<VideoSetPlaylist> {
		[ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Singular)]
		public uint VersionId { get; set; }
		/// <summary>
		/// In this repeated message field, each ResourceKey is written as its own tagged
		/// length-delimited entry, and array order is kept on the wire.
		/// </summary>
		[ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public ResourceKey[] ClipKeys { get; set; }
		[ProtoMember(3, ValueTypes.Bool, Kind=LabelKinds.Singular)]
		public bool FinalLoop { get; set; }
		[ProtoMember(4, ValueTypes.Bool)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool VideoOverlay { get; set; }
		[ProtoMember(5, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public uint MuteSpeed { get; set; }
		[ProtoMember(6, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public uint DistortionSpeed { get; set; }
		[ProtoMember(7, ValueTypes.UInt64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong SpeedAudioClipReplacement { get; set; }
		/// <summary>
		/// Defaults to false, the same as the C# default, so no constructor assignment is needed.
		/// </summary>
		[ProtoMember(8, ValueTypes.Bool)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool AppendClip { get; set; }
	}
}
