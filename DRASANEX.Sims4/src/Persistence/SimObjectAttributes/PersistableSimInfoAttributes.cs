/*
 * Protobuf message that groups 33 nested tracker and component messages for one sim info, one per
 * field number from 1 to 33. Every property is a reference type that stays null until assigned, as
 * each DefaultValue(null) records. Eight fields also carry ProtoFieldOption attributes, each
 * giving an option number, the value 1 and an option name, either persist_for_new_game or
 * persist_for_cloned_sim. Six fields carry each option, and four of them carry both.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableSimInfoAttributes : ProtoMessageBase<PersistableSimInfoAttributes>
	{
		/// <summary>
		/// Field 1 nests the relationship tracker, whose Relationships array holds per-target data
		/// such as tracks, timeouts and knowledge. A null here leaves all of that unset.
		/// </summary>
		[ProtoMember(1, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableRelationshipTracker RelationshipTracker
		{
			get;
			set;
		}

		/// <summary>
		/// Nests the list of Commodity entries together with their save time.
		/// </summary>
		[ProtoMember(2, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableCommodityTracker CommodityTracker
		{
			get;
			set;
		}

		/// <summary>
		/// Nests a list of Statistic name-hash and value pairs.
		/// </summary>
		[ProtoMember(3, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableStatisticsTracker StatisticsTracker
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableObjectPreferences ObjectPreferences
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableObjectOwnership ObjectOwnership
		{
			get;
			set;
		}

		[ProtoMember(6, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableEventDataTracker EventDataTracker
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableDeathTracker DeathTracker
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistablePregnancyTracker PregnancyTracker
		{
			get;
			set;
		}

		[ProtoMember(9, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableSimPermissions SimPermissions
		{
			get;
			set;
		}

		/// <summary>
		/// Carries both options: 400000 named persist_for_new_game and 400008 named
		/// persist_for_cloned_sim, each with value 1. The only fields with both are TraitTracker,
		/// SkillTracker, GenealogyTracker and OccultTracker.
		/// </summary>
		[ProtoMember(10, ValueTypes.Message), ProtoFieldOption(400000, 1, "persist_for_new_game"), ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
		[DefaultValue(null)]
		public PersistableTraitTracker TraitTracker
		{
			get;
			set;
		}

		[ProtoMember(11, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableAdventureTracker AdventureTracker
		{
			get;
			set;
		}

		/// <summary>
		/// Marked only persist_for_new_game, like DegreeTracker at field 30, and it lacks the
		/// cloned-sim option.
		/// </summary>
		[ProtoMember(12, ValueTypes.Message), ProtoFieldOption(400000, 1, "persist_for_new_game")]
		[DefaultValue(null)]
		public PersistableSimCareers SimCareers
		{
			get;
			set;
		}

		/// <summary>
		/// Nests a list of Skill messages, each holding a name hash, a float value, a flag and a
		/// time of last change.
		/// </summary>
		[ProtoMember(13, ValueTypes.Message), ProtoFieldOption(400000, 1, "persist_for_new_game"), ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
		[DefaultValue(null)]
		public PersistableSkillTracker SkillTracker
		{
			get;
			set;
		}

		[ProtoMember(14, ValueTypes.Message), ProtoFieldOption(400000, 1, "persist_for_new_game"), ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
		[DefaultValue(null)]
		public PersistableGenealogyTracker GenealogyTracker
		{
			get;
			set;
		}

		/// <summary>
		/// Marked only persist_for_cloned_sim, like RankedStatisticTracker at field 21, and it
		/// lacks the new-game option.
		/// </summary>
		[ProtoMember(15, ValueTypes.Message), ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
		[DefaultValue(null)]
		public PersistableUnlockTracker UnlockTracker
		{
			get;
			set;
		}

		[ProtoMember(16, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableRoyaltyTracker RoyaltyTracker
		{
			get;
			set;
		}

		[ProtoMember(17, ValueTypes.Message), ProtoFieldOption(400000, 1, "persist_for_new_game"), ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
		[DefaultValue(null)]
		public PersistableOccultTracker OccultTracker
		{
			get;
			set;
		}

		[ProtoMember(18, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableNotebookTracker NotebookTracker
		{
			get;
			set;
		}

		[ProtoMember(19, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableAppearanceTracker AppearanceTracker
		{
			get;
			set;
		}

		[ProtoMember(20, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableStoryProgressionTracker StoryProgressionTracker
		{
			get;
			set;
		}

		/// <summary>
		/// Together with UnlockTracker, this is one of the two fields whose option set holds
		/// persist_for_cloned_sim alone.
		/// </summary>
		[ProtoMember(21, ValueTypes.Message), ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
		[DefaultValue(null)]
		public PersistableRankedStatisticTracker RankedStatisticTracker
		{
			get;
			set;
		}

		[ProtoMember(22, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableSicknessTracker SicknessTracker
		{
			get;
			set;
		}

		[ProtoMember(23, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableRelicTracker RelicTracker
		{
			get;
			set;
		}

		[ProtoMember(24, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableStoredObjectInfoComponent StoredObjectInfoComponent
		{
			get;
			set;
		}

		[ProtoMember(25, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableStoredAudioComponent StoredAudioComponent
		{
			get;
			set;
		}

		[ProtoMember(26, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableLifestyleBrandTracker LifestyleBrandTracker
		{
			get;
			set;
		}

		[ProtoMember(27, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableSuntanTracker SuntanTracker
		{
			get;
			set;
		}

		[ProtoMember(28, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableFamiliarTracker FamiliarTracker
		{
			get;
			set;
		}

		[ProtoMember(29, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableFavoritesTracker FavoritesTracker
		{
			get;
			set;
		}

		/// <summary>
		/// This is the highest-numbered field with an option, and the last of the six marked
		/// persist_for_new_game.
		/// </summary>
		[ProtoMember(30, ValueTypes.Message), ProtoFieldOption(400000, 1, "persist_for_new_game")]
		[DefaultValue(null)]
		public PersistableDegreeTracker DegreeTracker
		{
			get;
			set;
		}

		[ProtoMember(31, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableOrganizationTracker OrganizationTracker
		{
			get;
			set;
		}

		[ProtoMember(32, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableFixupTracker FixupTracker
		{
			get;
			set;
		}

		/// <summary>
		/// Field 33 is the highest number in use. A new tracker needs a number not listed here,
		/// because reusing one would decode older saved data into the wrong property.
		/// </summary>
		[ProtoMember(33, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistableTraitStatisticTracker TraitStatisticTracker
		{
			get;
			set;
		}
	}
}
