/*
 * Declares protocol-buffer message shapes for saved Sim and object state: traits, canvas, death,
 * ownership, puddles, adventures, appearance modifiers, career and gig history, and career-event
 * data. Each property's ProtoMember attribute fixes its field number, wire type and label, so
 * those numbers, not property names or order, decide how stored bytes map back to properties. Some
 * messages nest others: GigHistoryEntry holds PhotoPair and HiLowResPhotoPair lists plus
 * ResourceKey and LocalizedString values, and CareerEventManagerData embeds a situation seed
 * message from another namespace. The canvas constructor is the only logic here.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using Sims4.GameData;
using Sims4.GameData.Enums;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.Localization;
#pragma warning disable 1591

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableTraitTracker : ProtoMessageBase<PersistableTraitTracker>
	{
		/// <summary>
		/// Packed repeated field: every id goes under a single tag as one length-prefixed run of
		/// varints. For example, three ids cost one tag and one length rather than three tags.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeatable, PackMode = ProtoPackMode.Packed)]
		public ulong[] TraitIds
		{
			get;
			set;
		}
	}
	public class PersistableCanvasComponent : ProtoMessageBase<PersistableCanvasComponent>
	{
		/// <summary>
		/// The auto-property would otherwise start at 0. Setting Effect here makes a new instance
		/// agree with the DefaultValue declared on that property.
		/// </summary>
		public PersistableCanvasComponent()
		{
			this.Effect = uint.MaxValue;
		}
		[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
		public ulong TextureId
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
		public uint RevealLevel
		{
			get;
			set;
		}
		/// <summary>
		/// The default is uint.MaxValue (4294967295, which is 2^32 − 1). That sets this field apart
		/// from every other numeric field in the file, which all default to 0.
		/// </summary>
		[ProtoMember(3, ValueTypes.UInt32), DefaultValue(4294967295L)]
		public uint Effect
		{
			get;
			set;
		}
		[ProtoMember(4, ValueTypes.String), DefaultValue(null)]
		public string TimeStamp
		{
			get;
			set;
		}
		[ProtoMember(5, ValueTypes.UInt64), DefaultValue(0)]
		public ulong StageTextureId
		{
			get;
			set;
		}
		[ProtoMember(6, ValueTypes.UInt64), DefaultValue(0)]
		public ulong OverlayTextureId
		{
			get;
			set;
		}
		[ProtoMember(7, ValueTypes.UInt64), DefaultValue(0)]
		public ulong RevealTextureId
		{
			get;
			set;
		}
		/// <summary>
		/// The enum travels as its underlying number. Renumbering OutfitCategory members would
		/// change what already saved values mean.
		/// </summary>
		[ProtoMember(8, ValueTypes.UInt32), DefaultValue(0)]
		public OutfitCategory OutfitCategory
		{
			get;
			set;
		}
		[ProtoMember(9, ValueTypes.Bool), DefaultValue(false)]
		public bool Locked
		{
			get;
			set;
		}
		[ProtoMember(10, ValueTypes.UInt32), DefaultValue(0)]
		public uint NoOpVersion
		{
			get;
			set;
		}
	}
	public class PersistableDeathTracker : ProtoMessageBase<PersistableDeathTracker>
	{
		[ProtoMember(1, ValueTypes.UInt32), DefaultValue(0)]
		public uint DeathType
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
		public ulong DeathTime
		{
			get;
			set;
		}
	}
	public class PersistableOwnableComponent : ProtoMessageBase<PersistableOwnableComponent>
	{
		[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
		public ulong SimOwnerId
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
		public ulong HouseholdOwnerId
		{
			get;
			set;
		}
		/// <summary>
		/// A null default means an object with no custom name carries no value for this field.
		/// </summary>
		[ProtoMember(3, ValueTypes.String), DefaultValue(null)]
		public string CustomName
		{
			get;
			set;
		}
	}
	public class PersistableFlowingPuddleComponent : ProtoMessageBase<PersistableFlowingPuddleComponent>
	{
		/// <summary>
		/// Packed like the trait ids, so the list costs one tag whatever its length. An empty array
		/// has no elements to write.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeatable, PackMode = ProtoPackMode.Packed)]
		public ulong[] PuddleIds
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.Bool), DefaultValue(false)]
		public bool IsActive
		{
			get;
			set;
		}
	}
	public class PersistableAdventureTracker : ProtoMessageBase<PersistableAdventureTracker>
	{
		public class AdventureMomentPair : ProtoMessageBase<PersistableAdventureTracker.AdventureMomentPair>
		{
			/// <summary>
			/// Both fields of the pair are labeled Required. Under proto2 rules, a pair missing
			/// either id is an incomplete message.
			/// </summary>
			[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
			public ulong AdventureId
			{
				get;
				set;
			}
			[ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
			public ulong AdventureMomentId
			{
				get;
				set;
			}
		}
		/// <summary>
		/// Unlike AdventureMomentPair, these fields are optional with zero defaults. A cooldown
		/// entry can therefore omit its adventure or moment id.
		/// </summary>
		public class AdventureMomentCooldowns : ProtoMessageBase<PersistableAdventureTracker.AdventureMomentCooldowns>
		{
			[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
			public ulong AdventureId
			{
				get;
				set;
			}
			[ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
			public ulong AdventureMomentId
			{
				get;
				set;
			}
			[ProtoMember(3, ValueTypes.UInt64), DefaultValue(0)]
			public ulong AdventureCooldown
			{
				get;
				set;
			}
		}
		/// <summary>
		/// Repeated messages cannot be packed. Each element is written as its own length-delimited
		/// entry under tag 1, and parsing appends them in order.
		/// </summary>
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeatable)]
		public PersistableAdventureTracker.AdventureMomentPair[] Adventures
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeatable)]
		public PersistableAdventureTracker.AdventureMomentCooldowns[] AdventureCooldowns
		{
			get;
			set;
		}
	}
	public class PersistableAppearanceTracker : ProtoMessageBase<PersistableAppearanceTracker>
	{
		public class AppearanceTrackerModifier : ProtoMessageBase<PersistableAppearanceTracker.AppearanceTrackerModifier>
		{
			[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
			public ulong Guid
			{
				get;
				set;
			}
			[ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
			public uint Seed
			{
				get;
				set;
			}
		}
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeatable)]
		public PersistableAppearanceTracker.AppearanceTrackerModifier[] AppearanceModifiers
		{
			get;
			set;
		}
	}
	/// <summary>
	/// Field numbers run from 1 to 12 without gaps. A new field needs an unused number, because
	/// reusing one would make older saved data decode into the wrong property.
	/// </summary>
	public class CareerHistoryEntry : ProtoMessageBase<CareerHistoryEntry>
	{
		[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
		public ulong CareerUid
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
		public ulong TrackUid
		{
			get;
			set;
		}
		[ProtoMember(3, ValueTypes.UInt32), DefaultValue(0)]
		public uint TrackLevel
		{
			get;
			set;
		}
		[ProtoMember(4, ValueTypes.UInt32), DefaultValue(0)]
		public uint UserDisplayLevel
		{
			get;
			set;
		}
		[ProtoMember(5, ValueTypes.UInt64), DefaultValue(0)]
		public ulong TimeLeft
		{
			get;
			set;
		}
		[ProtoMember(6, ValueTypes.UInt32), DefaultValue(0)]
		public uint HighestLevel
		{
			get;
			set;
		}
		[ProtoMember(7, ValueTypes.UInt32), DefaultValue(0)]
		public uint OvermaxLevel
		{
			get;
			set;
		}
		[ProtoMember(8, ValueTypes.UInt32), DefaultValue(0)]
		public uint DailyPay
		{
			get;
			set;
		}
		[ProtoMember(9, ValueTypes.UInt32), DefaultValue(0)]
		public uint DaysWorked
		{
			get;
			set;
		}
		[ProtoMember(10, ValueTypes.UInt32), DefaultValue(0)]
		public uint ActiveDaysWorked
		{
			get;
			set;
		}
		[ProtoMember(11, ValueTypes.Bool), DefaultValue(false)]
		public bool PlayerRewardsDeferred
		{
			get;
			set;
		}
		[ProtoMember(12, ValueTypes.UInt32), DefaultValue(0)]
		public uint ScheduleShiftType
		{
			get;
			set;
		}
	}
	public class PhotoPair : ProtoMessageBase<PhotoPair>
	{
		[ProtoMember(1, ValueTypes.Message), DefaultValue(null)]
		public ResourceKey BeforePhoto
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.Message), DefaultValue(null)]
		public ResourceKey AfterPhoto
		{
			get;
			set;
		}
	}
	public class HiLowResPhotoPair : ProtoMessageBase<HiLowResPhotoPair>
	{
		[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
		public ulong HiResPhotoInstance
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.Message), DefaultValue(null)]
		public ResourceKey LowResPhoto
		{
			get;
			set;
		}
	}
	public class GigHistoryEntry : ProtoMessageBase<GigHistoryEntry>
	{
		/// <summary>
		/// Fixed64 always takes 8 bytes. ClientLotId below is a varint, whose size grows with the
		/// value: 300 takes 2 bytes, and a full 64-bit value takes 10.
		/// </summary>
		[ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong CustomerSimId
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
		public ulong ClientLotId
		{
			get;
			set;
		}
		[ProtoMember(3, ValueTypes.UInt64), DefaultValue(0)]
		public ulong GigId
		{
			get;
			set;
		}
		[ProtoMember(4, ValueTypes.UInt64), DefaultValue(0)]
		public ulong CareerId
		{
			get;
			set;
		}
		[ProtoMember(5, ValueTypes.UInt32), DefaultValue(0)]
		public uint GigResult
		{
			get;
			set;
		}
		[ProtoMember(6, ValueTypes.String), DefaultValue(null)]
		public string ClientHhName
		{
			get;
			set;
		}
		[ProtoMember(7, ValueTypes.Message, Kind = LabelKinds.Repeatable)]
		public ResourceKey[] AfterPhotos
		{
			get;
			set;
		}
		[ProtoMember(8, ValueTypes.Message, Kind = LabelKinds.Repeatable)]
		public ResourceKey[] BeforePhotos
		{
			get;
			set;
		}
		[ProtoMember(9, ValueTypes.UInt32), DefaultValue(0)]
		public uint GigLotType
		{
			get;
			set;
		}
		[ProtoMember(10, ValueTypes.Message), DefaultValue(null)]
		public LocalizedString ProjectTitle
		{
			get;
			set;
		}
		[ProtoMember(11, ValueTypes.Message, Kind = LabelKinds.Repeatable)]
		public PhotoPair[] SelectedPairs
		{
			get;
			set;
		}
		/// <summary>
		/// Float is encoded as a fixed 4-byte value, not a varint.
		/// </summary>
		[ProtoMember(12, ValueTypes.Float), DefaultValue(0f)]
		public float GigScore
		{
			get;
			set;
		}
		[ProtoMember(13, ValueTypes.Message, Kind = LabelKinds.Repeatable)]
		public HiLowResPhotoPair[] HiLowResPairs
		{
			get;
			set;
		}
	}
	/// <summary>
	/// Fields 1 and 2 match GigHistoryEntry's fields 1 and 2 in both number and wire type, so the
	/// two messages encode these ids identically.
	/// </summary>
	public class GigHistoryKey : ProtoMessageBase<GigHistoryKey>
	{
		[ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong CustomerSimId
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
		public ulong ClientLotId
		{
			get;
			set;
		}
	}
	public class CareerEventData : ProtoMessageBase<CareerEventData>
	{
		[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
		public ulong CareerEventId
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong RequiredZoneId
		{
			get;
			set;
		}
		[ProtoMember(3, ValueTypes.UInt64), DefaultValue(0)]
		public ulong EventSituationId
		{
			get;
			set;
		}
		[ProtoMember(4, ValueTypes.UInt32), DefaultValue(0)]
		public uint State
		{
			get;
			set;
		}
	}
	public class CareerEventManagerData : ProtoMessageBase<CareerEventManagerData>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeatable)]
		public CareerEventData[] CareerEvents
		{
			get;
			set;
		}
		/// <summary>
		/// The situation seed type is fully qualified because it lives in the SituationPersistence
		/// namespace, which the file does not import.
		/// </summary>
		[ProtoMember(2, ValueTypes.Message), DefaultValue(null)]
		public DRASANEX.Sims4.Persistence.SituationPersistence.SituationSeedData ScorableSituationSeed
		{
			get;
			set;
		}
	}
	public class DetectiveCareerData : ProtoMessageBase<DetectiveCareerData>
	{
		[ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong ActiveCriminalSimId
		{
			get;
			set;
		}
		[ProtoMember(2, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong CrimeSceneEventId
		{
			get;
			set;
		}
		/// <summary>
		/// A packed Fixed64 list has a payload length of exactly 8 times its count. For example,
		/// five clue ids give a 40-byte payload.
		/// </summary>
		[ProtoMember(3, ValueTypes.Fixed64, Kind = LabelKinds.Repeatable, PackMode = ProtoPackMode.Packed)]
		public ulong[] UnusedClueIds
		{
			get;
			set;
		}
		[ProtoMember(4, ValueTypes.Fixed64, Kind = LabelKinds.Repeatable, PackMode = ProtoPackMode.Packed)]
		public ulong[] UsedClueIds
		{
			get;
			set;
		}
		[ProtoMember(5, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong CaseStartTimeInMinutes
		{
			get;
			set;
		}
	}
	public class CareerEventCooldown : ProtoMessageBase<CareerEventCooldown>
	{
		[ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
		public ulong CareerEventId
		{
			get;
			set;
		}
		/// <summary>
		/// Int32 is a varint. A negative day is sign-extended to 64 bits and takes the full 10
		/// bytes.
		/// </summary>
		[ProtoMember(2, ValueTypes.Int32), DefaultValue(0)]
		public int Day
		{
			get;
			set;
		}
	}
	public class CareerClaimedObjectData : ProtoMessageBase<CareerClaimedObjectData>
	{
		[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
		public ulong Guid
		{
			get;
			set;
		}
		/// <summary>
		/// Packed varint ids, grouped under a single Guid. A duplicate id is stored twice, since
		/// nothing here filters the array.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeatable, PackMode = ProtoPackMode.Packed)]
		public ulong[] ClaimedObjectIds
		{
			get;
			set;
		}
	}
}
#pragma warning restore 1591
