/*
 * Wraps repeated RewardPartData entries as one protobuf-net message; an empty or null list writes
 * no bytes.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.FileSerialization {
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RewardPartList {
		[ProtoMember(1)]
		public List<RewardPartData> reward_parts { get; set; }
	}
}
