/*
 * Defines the saved state of a zone director: its resource key, cleanup actions, situation groups,
 * an opaque byte payload and optional restaurant data. ZoneDirectorSituationData is the shared
 * situation-group record that the ambient and open street records reuse, and VenueData embeds
 * ZoneDirectorData whole.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	/// <summary>
	/// Each cleanup action carries a numeric id together with lists of object ids, resource keys
	/// and component states, and an optional location message that reads as null when absent.
	/// </summary>
	public class ZoneDirectorCleanupActionData : ProtoMessageBase<ZoneDirectorCleanupActionData>
	{
		[ProtoMember(1, ValueTypes.UInt32)]
		[DefaultValue(0L)]
		public uint Guid { get; set; }
		[ProtoMember(2, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] ObjectIds { get; set; }
		[ProtoMember(3, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public ResourceKey[] ResourceKeys { get; set; }
		[ProtoMember(4, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public SimObjectAttributes.StateComponentState[] States { get; set; }
		[ProtoMember(5, ValueTypes.Message)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.Routing.Location Location { get; set; }
	}
	/// <summary>
	/// Groups the situation ids under one situation list guid; several such groups sit side by side
	/// in each repeated Situations field.
	/// </summary>
	public class ZoneDirectorSituationData : ProtoMessageBase<ZoneDirectorSituationData>
	{
		[ProtoMember(1, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint SituationListGuid { get; set; }
		[ProtoMember(2, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] SituationIds { get; set; }
	}
	public class ZoneDirectorData : ProtoMessageBase<ZoneDirectorData>
	{
		[ProtoMember(1, ValueTypes.Message)]
		[DefaultValue(null)]
		public ResourceKey ResourceKey { get; set; }
		[ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public ZoneDirectorCleanupActionData[] CleanupActions { get; set; }
		[ProtoMember(3, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public ZoneDirectorSituationData[] Situations { get; set; }
		[ProtoMember(4, ValueTypes.Bytes)]
		[DefaultValue(null)]
		public byte[] CustomData { get; set; }
		[ProtoMember(5, ValueTypes.Message)]
		[DefaultValue(null)]
		public RestaurantZoneDirectorData RestaurantData { get; set; }
	}
}
