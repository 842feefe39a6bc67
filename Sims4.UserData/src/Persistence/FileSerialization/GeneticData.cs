/*
 * Groups facial customization data, physique text, voice pitch and actor, and a PartDataList into
 * one protobuf-net message; the ExpandableObjectConverter lets a property grid open each nested
 * object.
 */
using ProtoBuf;
using System.ComponentModel;
using Sims4.UserData.Network;

namespace Sims4.UserData.Persistence.FileSerialization {
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GeneticData {
		[ProtoMember(1)]
		public BlobSimFacialCustomizationData sculpts_and_mods_attr { get; set; }
		[ProtoMember(2)]
		public string physique { get; set; }
		[ProtoMember(3)]
		public float voice_pitch { get; set; }
		[ProtoMember(4)]
		public uint voice_actor { get; set; }
		[ProtoMember(5)]
		public PartDataList parts_list { get; set; }
	}
}
