/*
 * Saves ambient service state as a list of sources, each holding a numeric source type plus the
 * situation ids and zone-director situation groups it owns, so AmbientServiceData nests
 * AmbientSourceData, which in turn nests ZoneDirectorSituationData.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class AmbientSourceData : ProtoMessageBase<AmbientSourceData>
	{
		[ProtoMember(1, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint SourceType { get; set; }
		[ProtoMember(2, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] SituationIds { get; set; }
		[ProtoMember(3, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public ZoneDirectorSituationData[] Situations { get; set; }
	}
	public class AmbientServiceData : ProtoMessageBase<AmbientServiceData>
	{
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public AmbientSourceData[] Sources { get; set; }
	}
}
