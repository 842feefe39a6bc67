/*
 * Holds a list of ObjectData; ObjectData.unique_inventory points back to this type, which is how
 * objects nest.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.FileSerialization {
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ObjectList {
		public List<ObjectData> objects { get; set; }
	}
}
