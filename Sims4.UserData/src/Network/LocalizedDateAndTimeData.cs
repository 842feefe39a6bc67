/*
 * Holds a calendar date and clock time split into separate unsigned fields, plus a format hash, as
 * a protobuf-net message with tags 1 through 7.
 */
using ProtoBuf;

namespace Sims4.UserData.Network {
	[ProtoContract]
	public class LocalizedDateAndTimeData {
		[ProtoMember(1)]
		public uint seconds { get; set; }
		[ProtoMember(2)]
		public uint minutes { get; set; }
		[ProtoMember(3)]
		public uint hours { get; set; }
		[ProtoMember(4)]
		public uint date { get; set; }
		[ProtoMember(5)]
		public uint month { get; set; }
		[ProtoMember(6)]
		public uint full_year { get; set; }
		[ProtoMember(7)]
		public uint date_and_time_format_hash { get; set; }
	}
}
