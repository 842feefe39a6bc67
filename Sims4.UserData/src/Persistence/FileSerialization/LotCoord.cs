/*
 * Stores a lot position as three floats and a rotation as four, serialized by protobuf-net under
 * tags 1 to 7.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.FileSerialization {
	/// <summary>
	/// Position and rotation on a lot.
	/// </summary>
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class LotCoord {
		[ProtoMember(1)]
		public float x { get; set; }
		[ProtoMember(2)]
		public float y { get; set; }
		[ProtoMember(3)]
		public float z { get; set; }
		/// <summary>
		/// Rotation uses four components; none are checked or normalized here.
		/// </summary>
		[ProtoMember(4)]
		public float rot_x { get; set; }
		[ProtoMember(5)]
		public float rot_y { get; set; }
		[ProtoMember(6)]
		public float rot_z { get; set; }
		[ProtoMember(7)]
		public float rot_w { get; set; }
	}
}
