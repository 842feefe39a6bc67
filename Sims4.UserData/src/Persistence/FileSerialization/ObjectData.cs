/*
 * Records one object's saved state as a flat set of properties. These are ids tying it to an
 * owner, parent, container and baby sim, its lot position and level, appearance values such as
 * scale, material, geometry, light color, dimmer and multicolor, and several bool flags. The
 * unique_inventory property holds an ObjectList whose entries are ObjectData again, so an object
 * can carry a tree of contained objects; the tree ends wherever that property is null. Byte arrays
 * such as attributes are kept as opaque blobs and are not parsed here.
 */
using ProtoBuf;
using System.ComponentModel;
using Sims4.UserData.Network;
using Sims4.UserData.S4Common;
using Sims4.UserData.Network.ResourceKeys;

namespace Sims4.UserData.Persistence.FileSerialization {
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ObjectData {
		public ulong object_id { get; set; }
		public ulong owner_id { get; set; }
		public ulong parent_id { get; set; }
		public uint slot_id { get; set; }
		public LotCoord position { get; set; }
		public uint loc_type { get; set; }
		public ulong container_id { get; set; }
		public uint type { get; set; }
		public int level { get; set; }
		public float scale { get; set; }
		public uint state_index { get; set; }
		public byte[] attributes { get; set; }
		public uint cost { get; set; }
		public ulong baby_sim_id { get; set; }
		public UiObjectMetadata ui_metadata { get; set; }
		public bool has_been_depreciated { get; set; }
		public bool needs_depreciation { get; set; }
		public bool created_from_lot_template { get; set; }
		public bool is_new { get; set; }
		public ulong texture_id { get; set; }
		public uint material_variant { get; set; }
		public uint stack_sort_order { get; set; }
		public Vector3 light_color { get; set; }
		public uint material_state { get; set; }
		public uint geometry_state { get; set; }
		public uint object_parent_type { get; set; }
		public ulong encoded_parent_location { get; set; }
		public float light_dimmer_value { get; set; }
		public ResourceKey model_override_resource_key { get; set; }
		public ulong guid { get; set; }
		public ObjectList unique_inventory { get; set; }
		public bool needs_post_bb_fixup { get; set; }
		public uint buildbuy_use_flags { get; set; }
		[DefaultValue(uint.MaxValue)]
		public uint texture_effect { get; set; }
		public Vector3[] multicolor { get; set; }
	}
}
