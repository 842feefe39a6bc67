/*
 * Declares protobuf messages for per-sim and per-zone gameplay save state, with GameplaySimData as
 * the largest record. GameplaySimData nests WorldLocation, ZoneTimeStamp,
 * SuperInteractionSaveState, WhimsetTrackerData, AwayActionTrackerData and SimFavoriteData
 * alongside plain ids, counters and packed id lists. The remaining classes are standalone
 * containers of ids, alarm times and flags, several of them wrapping repeated child messages such
 * as EnsembleData, MotiveTestResults and LaundryConditions. The field numbers and wire types in
 * each ProtoMember attribute define the stored layout, so changing a number or type alters how
 * existing bytes are read.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Persistence.GameplaySaveData;
using DRASANEX.Sims4.Persistence.SituationPersistence;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	/// <summary>
	/// Holds two lists of the same InteractionSaveData type, told apart only by field number 1
	/// versus 3, plus a single optional TransitioningInteraction.
	/// </summary>
	public class SuperInteractionSaveState : ProtoMessageBase<SuperInteractionSaveState>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public InteractionSaveData[] Interactions
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Message)]
		[DefaultValue(null)]
		public TransitioningInteraction TransitioningInteraction
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public InteractionSaveData[] QueuedInteractions
		{
			get;
			set;
		}
	}
	public class WorldLocation : ProtoMessageBase<WorldLocation>
	{
		/// <summary>
		/// SurfaceId defaults to 1 rather than 0; DefaultValue(1L) only declares that, so the
		/// constructor assigns it to make new instances agree with the declared default.
		/// </summary>
		public WorldLocation()
		{
			this.SurfaceId = 1u;
		}

		[ProtoMember(1, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float X
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float Y
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float Z
		{
			get;
			set;
		}

		/// <summary>
		/// RotX through RotW are four separate float fields, each a fixed four bytes on the wire,
		/// so a full rotation costs four tags and sixteen bytes of payload.
		/// </summary>
		[ProtoMember(4, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float RotX
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float RotY
		{
			get;
			set;
		}

		[ProtoMember(6, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float RotZ
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float RotW
		{
			get;
			set;
		}

		/// <summary>
		/// Level is a signed Int32 varint: a value such as -1 is sign-extended and written as ten
		/// bytes, while a small non-negative level takes one.
		/// </summary>
		[ProtoMember(8, ValueTypes.Int32)]
		[DefaultValue(0)]
		public int Level
		{
			get;
			set;
		}

		[ProtoMember(9, ValueTypes.UInt32)]
		[DefaultValue(1L)]
		public uint SurfaceId
		{
			get;
			set;
		}
	}
	public class ZoneTimeStamp : ProtoMessageBase<ZoneTimeStamp>
	{
		/// <summary>
		/// All three stamps use Fixed64, so each is stored in eight bytes whatever its size.
		/// </summary>
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong GameTimeExpire
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong TimeSimInfoWasSaved
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong TimeSimWasSaved
		{
			get;
			set;
		}
	}
	public class WhimsetTrackerData : ProtoMessageBase<WhimsetTrackerData>
	{
		public class WhimData : ProtoMessageBase<WhimsetTrackerData.WhimData>
		{
			/// <summary>
			/// WhimsetGuid and GoalData are Required, so a WhimData entry is expected to carry
			/// both; Duration and Index default to zero.
			/// </summary>
			[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
			public ulong WhimsetGuid
			{
				get;
				set;
			}

			[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Required)]
			public SituationGoalData GoalData
			{
				get;
				set;
			}

			[ProtoMember(3, ValueTypes.UInt64)]
			[DefaultValue(0)]
			public ulong Duration
			{
				get;
				set;
			}

			[ProtoMember(4, ValueTypes.UInt32)]
			[DefaultValue(0)]
			public uint Index
			{
				get;
				set;
			}
		}

		/// <summary>
		/// The only field of WhimsetTrackerData is number 4; each entry of ActiveWhims is written
		/// as a separate length-delimited WhimData.
		/// </summary>
		[ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public WhimsetTrackerData.WhimData[] ActiveWhims
		{
			get;
			set;
		}
	}
	public class AwayActionData : ProtoMessageBase<AwayActionData>
	{
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong AwayActionId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong TargetSimId
		{
			get;
			set;
		}
	}
	/// <summary>
	/// Wraps at most one AwayActionData; a null AwayAction matches the declared default.
	/// </summary>
	public class AwayActionTrackerData : ProtoMessageBase<AwayActionTrackerData>
	{
		[ProtoMember(1, ValueTypes.Message)]
		[DefaultValue(null)]
		public AwayActionData AwayAction
		{
			get;
			set;
		}
	}
	public class SimFavoriteData : ProtoMessageBase<SimFavoriteData>
	{
		[ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] RecipeIds
		{
			get;
			set;
		}
	}
	public class GameplaySimData : ProtoMessageBase<GameplaySimData>
	{
		[ProtoMember(1, ValueTypes.Message)]
		[DefaultValue(null)]
		public WorldLocation Location
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong InventoryValue
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.Message)]
		[DefaultValue(null)]
		public ZoneTimeStamp ZoneTimeStamp
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong AdditionalBonusDays
		{
			get;
			set;
		}

		[ProtoMember(6, ValueTypes.Message)]
		[DefaultValue(null)]
		public SuperInteractionSaveState InteractionState
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint WhimBucks
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong SpawnPointId
		{
			get;
			set;
		}

		/// <summary>
		/// Packed UInt32 tags: for example, tags of 5, 200 and 70000 encode as one field tag, a
		/// length of 6, then 1, 2 and 3 varint bytes.
		/// </summary>
		[ProtoMember(9, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public uint[] SpawnerTags
		{
			get;
			set;
		}

		[ProtoMember(10, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint SpawnPointOption
		{
			get;
			set;
		}

		[ProtoMember(11, ValueTypes.Message)]
		[DefaultValue(null)]
		public WhimsetTrackerData WhimTracker
		{
			get;
			set;
		}

		[ProtoMember(12, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public CollectionData[] CollectionData
		{
			get;
			set;
		}

		[ProtoMember(13, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] BuildBuyUnlocks
		{
			get;
			set;
		}

		[ProtoMember(14, ValueTypes.Message)]
		[DefaultValue(null)]
		public AwayActionTrackerData AwayActionTracker
		{
			get;
			set;
		}

		[ProtoMember(15, ValueTypes.UInt32)]
		[DefaultValue(0L)]
		public uint SerializationOption
		{
			get;
			set;
		}

		[ProtoMember(16, ValueTypes.UInt64)]
		[DefaultValue(0L)]
		public ulong TimeAlive
		{
			get;
			set;
		}

		[ProtoMember(17, ValueTypes.String)]
		[DefaultValue(null)]
		public string CreationSourceData
		{
			get;
			set;
		}

		[ProtoMember(18, ValueTypes.Message)]
		[DefaultValue(null)]
		public ResourceKeyList BuildBuyUnlockList
		{
			get;
			set;
		}

		[ProtoMember(19, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong OldHouseholdId
		{
			get;
			set;
		}

		/// <summary>
		/// Carries an extra named field option through ProtoFieldOption in addition to its wire
		/// declaration, as BucksData does with a different option.
		/// </summary>
		[ProtoMember(20, ValueTypes.Fixed64)]
		[ProtoFieldOption(400000, 1, "persist_for_new_game")]
		[DefaultValue(0)]
		public ulong PremadeSimTemplateId
		{
			get;
			set;
		}

		[ProtoMember(21, ValueTypes.Message)]
		[DefaultValue(null)]
		public SimFavoriteData FavoriteData
		{
			get;
			set;
		}

		[ProtoMember(22, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		[ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
		public BucksData[] BucksData
		{
			get;
			set;
		}

		[ProtoMember(23, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CreationSource
		{
			get;
			set;
		}

		[ProtoMember(24, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong GameplayOptions
		{
			get;
			set;
		}

		[ProtoMember(25, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] SquadMembers
		{
			get;
			set;
		}

		[ProtoMember(26, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong VehicleId
		{
			get;
			set;
		}
	}
	public class PremadeLotStatus : ProtoMessageBase<PremadeLotStatus>
	{
		/// <summary>
		/// LotId is Required and has no default, so each PremadeLotStatus is tied to one lot;
		/// IsPremade defaults to false.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
		public ulong LotId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool IsPremade
		{
			get;
			set;
		}
	}
	public class EnsembleServiceData : ProtoMessageBase<EnsembleServiceData>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public EnsembleData[] EnsembleDatas
		{
			get;
			set;
		}
	}
	public class EnsembleData : ProtoMessageBase<EnsembleData>
	{
		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong EnsembleTypeId
		{
			get;
			set;
		}

		/// <summary>
		/// Packed Fixed64 ids take eight bytes each after one tag and length, so three sim ids cost
		/// 24 bytes of payload.
		/// </summary>
		[ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] SimIds
		{
			get;
			set;
		}
	}
	public class MissingPetTrackerData : ProtoMessageBase<MissingPetTrackerData>
	{
		/// <summary>
		/// MissingPetId is a single scalar, so one tracker describes one missing pet at a time,
		/// while the MotiveTestResults list holds one entry per PetId.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong MissingPetId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TestAlarmFinishingTime
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong ReturnAlarmFinishingTime
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong CooldownAlarmFinishingTime
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool ReturnPetOnZoneLoad
		{
			get;
			set;
		}

		[ProtoMember(6, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool RunningAway
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public MotiveTestResults[] MotiveTestResults
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool AlertPosted
		{
			get;
			set;
		}
	}
	public class MotiveTestResults : ProtoMessageBase<MotiveTestResults>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong PetId
		{
			get;
			set;
		}

		/// <summary>
		/// Results are packed UInt32 values in a single record per MotiveTestResults; PetId ties
		/// the list to one pet.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public uint[] TestResults
		{
			get;
			set;
		}
	}
	public class LaundryData : ProtoMessageBase<LaundryData>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong LastUnloadTime
		{
			get;
			set;
		}

		/// <summary>
		/// Each LaundryConditions entry pairs a Timestamp with a StateValueNameHash, both zero by
		/// default; LastUnloadTime appears once at this level.
		/// </summary>
		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public LaundryConditions[] LaundryConditions
		{
			get;
			set;
		}
	}
	public class LaundryConditions : ProtoMessageBase<LaundryConditions>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Timestamp
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong StateValueNameHash
		{
			get;
			set;
		}
	}
	public class HiddenSimServiceData : ProtoMessageBase<HiddenSimServiceData>
	{
		/// <summary>
		/// Wraps a repeated list of HiddenSimData messages under field 1, each written as its own
		/// length-delimited entry.
		/// </summary>
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public HiddenSimData[] HiddenSimData
		{
			get;
			set;
		}
	}
}
