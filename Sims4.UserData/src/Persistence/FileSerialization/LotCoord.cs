using ProtoBuf;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.FileSerialization {
	/// <summary>
	/// Position and rotation on a lot. None of these properties has a ProtoMember attribute.
	/// </summary>
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class LotCoord {
		public float x { get; set; }
		public float y { get; set; }
		public float z { get; set; }
		public float rot_x { get; set; }
		public float rot_y { get; set; }
		public float rot_z { get; set; }
		public float rot_w { get; set; }
	}
}
