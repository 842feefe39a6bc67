/*
 * Wraps a repeated PartData field as its own protobuf-net message so that other messages can nest
 * it.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Network {
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PartDataList {
		[ProtoMember(1)]
		public List<PartData> parts { get; set; }
	}
}
