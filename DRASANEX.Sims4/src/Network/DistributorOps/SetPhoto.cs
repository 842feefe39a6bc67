/*
 * Protobuf messages for a photo request. TakePhoto holds camera mode, zoom, quality and size
 * enums, photographer and filter flags, camera bone and offset data, ids of objects to hide, and a
 * repeated list of SimPhotoInfo entries. Each SimPhotoInfo gives a participant id, a position and
 * an animation pose. Nested MoodCategory messages pair three icons with repeated mood parameter
 * strings, and the enums are nested inside TakePhoto.
 */
using System;
using DRASANEX.Sims4.Network.Animation;
using DRASANEX.Sims4.Network.Math;
using DRASANEX.Sims4.Network.UI;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	/// <summary>
	/// One entry per item in TakePhoto.SimPhotoInfos; the id is fixed64, while the position and
	/// pose are nested messages that stay null until assigned.
	/// </summary>
	public class SimPhotoInfo : ProtoMessageBase<SimPhotoInfo> {
		[ProtoMember(1, ValueTypes.Fixed64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong ParticipantSimId { get; set; }
		[ProtoMember(2, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public Vector3 ParticipantSimPosition { get; set; }
		[ProtoMember(3, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public AnimationStateRequest AnimationPose { get; set; }
	}
	public class TakePhoto : ProtoMessageBase<TakePhoto> {
		/// <summary>
		/// Each enum field's declared default is its member numbered 0, which equals the C# default
		/// for the enum, so unlike RotateTarget these fields need no constructor assignment.
		/// </summary>
		[ProtoMember(1, ValueTypes.Enum)]
		[global::System.ComponentModel.DefaultValue(TakePhotoCameraMode.Freeformphoto)]
		public TakePhoto.TakePhotoCameraMode CameraMode { get; set; }
		[ProtoMember(2, ValueTypes.Enum)]
		[global::System.ComponentModel.DefaultValue(TakePhotoZoomCapability.None)]
		public TakePhoto.TakePhotoZoomCapability ZoomCapability { get; set; }
		[ProtoMember(3, ValueTypes.Enum)]
		[global::System.ComponentModel.DefaultValue(TakePhotoCameraQuality.Cheap)]
		public TakePhoto.TakePhotoCameraQuality CameraQuality { get; set; }
		[ProtoMember(4, ValueTypes.Bool)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool HidePhotographer { get; set; }
		[ProtoMember(5, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float SuccessChance { get; set; }
		[ProtoMember(6, ValueTypes.String)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public string CameraPositionBoneName { get; set; }
		[ProtoMember(7, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public SimPhotoInfo[] SimPhotoInfos { get; set; }
		[ProtoMember(8, ValueTypes.Bool)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool FiltersDisabled { get; set; }
		[ProtoMember(9, ValueTypes.Bool)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool SingleShotMode { get; set; }
		[ProtoMember(10, ValueTypes.Enum)]
		[global::System.ComponentModel.DefaultValue(PhotoSize.Small)]
		public TakePhoto.PhotoSize PaintingSize { get; set; }
		[ProtoMember(11, ValueTypes.String)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public string SimMoodAsmParamName { get; set; }
		[ProtoMember(12, ValueTypes.Fixed64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong CameraPositionBoneObject { get; set; }
		[ProtoMember(13, ValueTypes.Fixed64)]
		[global::System.ComponentModel.DefaultValue(0)]
		public ulong TargetObject { get; set; }
		[ProtoMember(14, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public uint NumPhotosPerSession { get; set; }
		[ProtoMember(15, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public Vector3 CameraPositionOffset { get; set; }
		[ProtoMember(16, ValueTypes.Bool)]
		[global::System.ComponentModel.DefaultValue(true)]
		public bool RotateTarget { get; set; }
		/// <summary>
		/// This is a packed repeated fixed64, so all ids go in one length-delimited block of eight
		/// bytes each; for example, three ids take a 24-byte payload plus a tag and a length.
		/// </summary>
		[ProtoMember(17, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] ObjectsToHide { get; set; }
		[ProtoMember(18, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public TakePhoto.MoodCategory[] MoodCategories { get; set; }
		/// <summary>
		/// Repeated strings cannot be packed in protobuf, so each value is written as its own
		/// tagged field.
		/// </summary>
		[ProtoMember(19, ValueTypes.String, Kind=LabelKinds.Repeated)]
		public string[] ClipIndexValues { get; set; }
		[ProtoMember(20, ValueTypes.Bool)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool RandomizeTargetSimOrder { get; set; }
		/// <summary>
		/// The declared default of RotateTarget is true, but a C# bool starts false, so this
		/// assignment makes a new message match the declared default.
		/// </summary>
		public TakePhoto() {
			this.RotateTarget = true;
		}
		/// <summary>
		/// Message type used by MoodCategories; the three icons are separate IconInfo messages, and
		/// MoodParamValues is a repeated string list.
		/// </summary>
		public class MoodCategory : ProtoMessageBase<MoodCategory> {
			[ProtoMember(1, ValueTypes.Message)]
			[global::System.ComponentModel.DefaultValue((string)(null))]
			public IconInfo MoodCategoryUpIcon { get; set; }
			[ProtoMember(2, ValueTypes.Message)]
			[global::System.ComponentModel.DefaultValue((string)(null))]
			public IconInfo MoodCategoryDownIcon { get; set; }
			[ProtoMember(3, ValueTypes.Message)]
			[global::System.ComponentModel.DefaultValue((string)(null))]
			public IconInfo MoodCategoryOverIcon { get; set; }
			[ProtoMember(4, ValueTypes.String, Kind=LabelKinds.Repeated)]
			public string[] MoodParamValues { get; set; }
		}
		/// <summary>
		/// Wire values for TakePhoto.PaintingSize; Small=0 is the declared default.
		/// </summary>
		public enum PhotoSize {
			Small=0,
			Medium=1,
			Large=2,
			ExtraLarge=3,
		}
		public enum PhotoOrientation {
			Landscape=0,
			Portrait=1,
		}
		/// <summary>
		/// Values 0 to 8 travel as enum varints in CameraMode, so renumbering a member changes what
		/// peers decode.
		/// </summary>
		public enum TakePhotoCameraMode {
			Freeformphoto=0,
			Simphoto=1,
			Selfiephoto=2,
			Twosimselfiephoto=3,
			Photostudiophoto=4,
			Paintbyreference=5,
			Tripod=6,
			DecoratorMode=7,
			Crossstitchbyreference=8,
		}
		/// <summary>
		/// Numbered 0 to 3; Cheap=0 is the default for CameraQuality.
		/// </summary>
		public enum TakePhotoCameraQuality {
			Cheap=0,
			Standard=1,
			Expensive=2,
			SuperExpensive=3,
		}
		/// <summary>
		/// Numbered 0 to 3; None=0 is the default for ZoomCapability.
		/// </summary>
		public enum TakePhotoZoomCapability {
			None=0,
			Short=1,
			Long=2,
			VeryLong=3,
		}
	}
}
