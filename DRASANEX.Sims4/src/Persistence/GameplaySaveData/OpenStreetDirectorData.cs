/*
 * Saves one open street director: an optional resource key message, packed lists of created object
 * ids, situation ids, loaded layers and layer guids, an opaque byte payload, and zone-director
 * situation groups shaped like those in the other director records.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class OpenStreetDirectorData : ProtoMessageBase<OpenStreetDirectorData>
	{
		[ProtoMember(1, ValueTypes.Message)]
		[DefaultValue(null)]
		public ResourceKey ResourceKey { get; set; }
		[ProtoMember(2, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] CreatedObjects { get; set; }
		[ProtoMember(3, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] SituationIds { get; set; }
		/// <summary>
		/// Kept as raw bytes, so its layout is set by whatever code fills it rather than by this
		/// message; null marks it as absent.
		/// </summary>
		[ProtoMember(4, ValueTypes.Bytes)]
		[DefaultValue(null)]
		public byte[] CustomData { get; set; }
		[ProtoMember(5, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] LoadedLayers { get; set; }
		[ProtoMember(6, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public ZoneDirectorSituationData[] Situations { get; set; }
		[ProtoMember(7, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] LoadedLayerGuids { get; set; }
	}
}
