/*
 * Protobuf-net message pairing a uint hash with an ordered list of token messages.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Sims4.UserData.Network {
	[ProtoContract]
	public class LocalizedString {
		[ProtoMember(1)]
		public uint hash { get; set; }
		[ProtoMember(2)]
		public List<LocalizedStringToken> tokens { get; set; }
	}
}
