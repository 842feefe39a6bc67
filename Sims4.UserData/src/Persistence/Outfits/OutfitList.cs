/*
 * Wraps the repeated OutfitData entries that SimData stores under tag 21.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.Outfits {
	[ProtoContract]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class OutfitList {
		[ProtoMember(1)]
		public List<OutfitData> Outfits { get; set; }
	}
}
