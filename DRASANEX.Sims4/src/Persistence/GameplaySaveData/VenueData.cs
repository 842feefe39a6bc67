/*
 * Saves a venue's state as two Fixed64 ids for its background situation and special event, plus
 * two optional nested messages: the full ZoneDirectorData defined alongside it and civic policy
 * provider data; an absent nested message reads as null.
 */
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class VenueData : ProtoBuffer.Serialization.ProtoMessageBase<VenueData>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong BackgroundSituationId { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong SpecialEventId { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.ZoneDirectorData ZoneDirector { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.PersistableCivicPolicyProviderData CivicProviderData { get; set; }
	}
}
