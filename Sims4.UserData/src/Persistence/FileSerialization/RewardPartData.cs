/*
 * Protobuf-net message pairing a 64-bit part id with a uint is_new_reward value under tags 1 and
 * 2.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.FileSerialization {
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RewardPartData {
		[ProtoMember(1)]
		public ulong part_id { get; set; }
		[ProtoMember(2)]
		public uint is_new_reward { get; set; }
	}
}
