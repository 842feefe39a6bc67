/*
 * Protobuf-net message pairing a 64-bit part id with a 32-bit body type value.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Sims4.UserData.Network {
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PartData {
		[ProtoMember(1)]
		public ulong id { get; set; }
		[ProtoMember(2)]
		public uint body_type { get; set; }
	}
}
