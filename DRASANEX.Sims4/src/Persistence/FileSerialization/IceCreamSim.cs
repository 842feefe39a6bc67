/*
 * Maps a sim's saved record onto protobuf fields, binding each SimData property by ProtoMember to
 * a field number and wire type. Nested message properties pull in outfit, genetic, attribute,
 * inventory and gameplay types from other namespaces. The field numbers identify each value on the
 * wire, not the order of the properties in the class, so tags such as 13, 25 and 34 can sit among
 * other numbers. Many properties also carry ProtoFieldOption entries named persist_for_new_game
 * and persist_for_cloned_sim, which mark subsets of fields for whatever code reads those options.
 * RewardPartList wraps an array of RewardPartData entries as a repeated field.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public class SimData : ProtoMessageBase<SimData>, ISimData
    {
        /// <summary>
        /// Members take implicit values 0 to 5 in declaration order: None 0, Init 1, ReEntryAddSim
        /// 2, Gallery 3, PreMade 4, Cloned 5. SimCreationPath is encoded as an Enum field, so these
        /// integers are what gets stored, and reordering or inserting members changes the meaning
        /// of saved values.
        /// </summary>
        public enum SimDataSimCreationPath
        {
            None,
            Init,
            ReEntryAddSim,
            Gallery,
            PreMade,
            Cloned
        }
        /// <summary>
        /// Sets the creation path to None, the value named by the DefaultValue on SimCreationPath;
        /// None is the first member, so this is also the value the enum would hold if left unset.
        /// </summary>
        public SimData()
        {
            SimCreationPath = SimData.SimDataSimCreationPath.None;
        }


		/// <summary>
		/// Required Fixed64 key: a serialized SimData must contain it, and it always takes eight
		/// bytes on the wire; it carries both persistence options.
		/// </summary>
		[ProtoFieldOption(400000, 1, "persist_for_new_game")]
		[ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
		[ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
		public ulong SimId
		{
			get;
			set;
		}


        /// <summary>
        /// The zone fields at tags 2, 3 and 25 carry only persist_for_cloned_sim, not
        /// persist_for_new_game, while HouseholdId below carries both.
        /// </summary>
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong ZoneId
        {
            get;
            set;
        }


        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint WorldId
        {
            get;
            set;
        }


        /// <summary>
        /// ZoneName uses tag 25 although it is declared beside tags 2 and 3; readers match on the
        /// tag, not on the declaration order.
        /// </summary>
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(25, ProtoBuffer.Serialization.ValueTypes.String)]
        [System.ComponentModel.DefaultValue(null)]
        public string ZoneName
        {
            get;
            set;
        }


        /// <summary>
        /// Fixed64 like SimId, so household ids always take eight bytes rather than a
        /// variable-length varint.
        /// </summary>
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong HouseholdId
        {
            get;
            set;
        }


        /// <summary>
        /// FirstName and LastName carry only persist_for_new_game, not persist_for_cloned_sim; the
        /// numeric name keys at tags 55 and 56 are marked the same way.
        /// </summary>
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.String)]
        [System.ComponentModel.DefaultValue(null)]
        public string FirstName
        {
            get;
            set;
        }


        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.String)]
        [System.ComponentModel.DefaultValue(null)]
        public string LastName
        {
            get;
            set;
        }


        /// <summary>
        /// Gender and Age are plain 32-bit varints, and what their numbers mean is up to the code
        /// that reads them; both carry both persistence options.
        /// </summary>
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint Gender
        {
            get;
            set;
        }


        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(8, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint Age
        {
            get;
            set;
        }


        /// <summary>
        /// Tag 13 is declared here out of numeric order and carries only persist_for_new_game,
        /// while AgeProgressRandomized at tag 66 carries only persist_for_cloned_sim.
        /// </summary>
        [ProtoMember(13, ProtoBuffer.Serialization.ValueTypes.Float)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [System.ComponentModel.DefaultValue(0f)]
        public float AgeProgress
        {
            get;
            set;
        }


        /// <summary>
        /// Float fields such as this one take four fixed bytes on the wire whatever the value,
        /// unlike the varint integer fields.
        /// </summary>
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(9, ProtoBuffer.Serialization.ValueTypes.Float)]
        [System.ComponentModel.DefaultValue(0f)]
        public float VoicePitch
        {
            get;
            set;
        }


        /// <summary>
        /// A UInt64 varint, so small values take fewer bytes than the Fixed64 id fields;
        /// SkinToneValShift at tag 67 is stored separately as a float.
        /// </summary>
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(10, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong SkinTone
        {
            get;
            set;
        }


        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(11, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint VoiceActor
        {
            get;
            set;
        }


        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(12, ProtoBuffer.Serialization.ValueTypes.String)]
        [System.ComponentModel.DefaultValue(null)]
        public string Physique
        {
            get;
            set;
        }


        /// <summary>
        /// A 32-bit field at tag 14, separate from the 64-bit Money at tag 27; setting one does not
        /// set the other.
        /// </summary>
        [ProtoMember(14, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint DeprecatedMoney
        {
            get;
            set;
        }


        /// <summary>
        /// Fixed64 like the id fields, and marked only for persist_for_new_game.
        /// </summary>
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoMember(15, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong SignificantOther
        {
            get;
            set;
        }


        /// <summary>
        /// Raw bytes kept as an opaque array at tag 17, separate from the structured
        /// FacialAttributes message at tag 18.
        /// </summary>
        [ProtoMember(17, ProtoBuffer.Serialization.ValueTypes.Bytes)]
        [System.ComponentModel.DefaultValue(null)]
        public byte[] DeprecatedAttributes
        {
            get;
            set;
        }


        /// <summary>
        /// A nested message whose layout is defined by BlobSimFacialCustomizationData; like the
        /// other reference-typed properties, it stays null until assigned.
        /// </summary>
        [ProtoMember(18, ProtoBuffer.Serialization.ValueTypes.Message)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.PersistenceBlobs.BlobSimFacialCustomizationData FacialAttributes
        {
            get;
            set;
        }


        /// <summary>
        /// A UInt64 varint with no persistence options, like most of the bookkeeping fields that
        /// follow.
        /// </summary>
        [ProtoMember(19, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong Created
        {
            get;
            set;
        }


        /// <summary>
        /// A nested ObjectList at tag 20 with no persistence options, while Outfits at tag 21
        /// carries both.
        /// </summary>
        [ProtoMember(20, ProtoBuffer.Serialization.ValueTypes.Message)]
        [System.ComponentModel.DefaultValue(null)]
        public ObjectList Inventory
        {
            get;
            set;
        }


        [ProtoMember(21, ProtoBuffer.Serialization.ValueTypes.Message)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.Outfits.OutfitList Outfits
        {
            get;
            set;
        }


        [ProtoMember(22, ProtoBuffer.Serialization.ValueTypes.String)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [System.ComponentModel.DefaultValue(null)]
        public string HouseholdName
        {
            get;
            set;
        }


        /// <summary>
        /// Fixed64 like the other ids, and marked only for persist_for_cloned_sim.
        /// </summary>
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(23, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong NucleusId
        {
            get;
            set;
        }


        /// <summary>
        /// Marked Obsolete, so any code that reads or writes it gets a compiler warning, yet it
        /// keeps its ProtoMember tag 24 and still maps that field.
        /// </summary>
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
		[ProtoMember(24, ProtoBuffer.Serialization.ValueTypes.String)]
		[System.Obsolete("Removed 2017-11-07")]
		[System.ComponentModel.DefaultValue(null)]
        public string Persona
        {
            get;
            set;
        }


        [ProtoMember(27, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong Money
        {
            get;
            set;
        }
        /// <summary>
        /// Tag 34 is declared before tags 28 to 33; order in the class does not change the field
        /// numbers.
        /// </summary>
        [ProtoMember(34, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        public ulong PrimaryAspiration
        {
            get;
            set;
        }


        [ProtoMember(28, ProtoBuffer.Serialization.ValueTypes.Message)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.Outfits.GeneticData GeneticData
        {
            get;
            set;
        }


        [ProtoMember(29, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint Flags
        {
            get;
            set;
        }


        [ProtoMember(30, ProtoBuffer.Serialization.ValueTypes.Message)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableSimInfoAttributes Attributes
        {
            get;
            set;
        }


        [ProtoMember(31, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint Revision
        {
            get;
            set;
        }


        /// <summary>
        /// A nested LotCoord message at tag 32 with no persistence options; it stays null until
        /// assigned.
        /// </summary>
        [ProtoMember(32, ProtoBuffer.Serialization.ValueTypes.Message)]
        [System.ComponentModel.DefaultValue(null)]
        public LotCoord Location
        {
            get;
            set;
        }


        [ProtoMember(33, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint DeprecatedChangeNumber
        {
            get;
            set;
        }


        [ProtoMember(35, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong LastInstantiatedTime
        {
            get;
            set;
        }


        [ProtoMember(36, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong AdditionalBonusDays
        {
            get;
            set;
        }


        /// <summary>
        /// InteractionState and GameplayData at tag 47 both nest GameplaySaveData types, and
        /// neither carries a persistence option.
        /// </summary>
        [ProtoMember(37, ProtoBuffer.Serialization.ValueTypes.Message)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.SuperInteractionSaveState InteractionState
        {
            get;
            set;
        }


        /// <summary>
        /// CurrentOutfitType and CurrentOutfitIndex are declared together at tags 38 and 39, and
        /// both carry only persist_for_cloned_sim. The type is an OutfitCategory enum, encoded as
        /// its integer value.
        /// </summary>
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(38, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(0)]
        public global::Sims4.GameData.Enums.OutfitCategory CurrentOutfitType
        {
            get;
            set;
        }


        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [ProtoMember(39, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint CurrentOutfitIndex
        {
            get;
            set;
        }


        /// <summary>
        /// A bool encoded as a varint, so true or false takes one byte after the tag.
        /// </summary>
        [ProtoMember(40, ProtoBuffer.Serialization.ValueTypes.Bool)]
        [System.ComponentModel.DefaultValue(false)]
        public bool FixRelationship
        {
            get;
            set;
        }


        /// <summary>
        /// Fixed64 like the id fields, while CurrentMoodIntensity at tag 42 is a 32-bit varint.
        /// </summary>
        [ProtoMember(41, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong CurrentMood
        {
            get;
            set;
        }


        [ProtoMember(42, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint CurrentMoodIntensity
        {
            get;
            set;
        }


        [ProtoMember(43, ProtoBuffer.Serialization.ValueTypes.Message)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.ZoneTimeStamp ZoneTimeStamp
        {
            get;
            set;
        }


        [ProtoMember(44, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint WhimBucks
        {
            get;
            set;
        }


        [ProtoMember(45, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint Level
        {
            get;
            set;
        }


        [ProtoMember(46, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong InventoryValue
        {
            get;
            set;
        }


        [ProtoMember(47, ProtoBuffer.Serialization.ValueTypes.Message)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplaySimData GameplayData
        {
            get;
            set;
        }


        [ProtoMember(48, ProtoBuffer.Serialization.ValueTypes.Float)]
        [System.ComponentModel.DefaultValue(0f)]
        public float PregnancyProgress
        {
            get;
            set;
        }


        [ProtoMember(49, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint FullNameKey
        {
            get;
            set;
        }


        /// <summary>
        /// Stored as a plain UInt32 rather than an OutfitCategory like CurrentOutfitType and
        /// PreviousOutfitType, so comparing it with those properties needs a cast.
        /// </summary>
        [ProtoMember(50, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint LastInzoneOutfitType
        {
            get;
            set;
        }


        [ProtoMember(51, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint LastInzoneOutfitIndex
        {
            get;
            set;
        }
        /// <summary>
        /// DefaultValue names None, the same value the constructor assigns; the field is marked for
        /// both persistence options.
        /// </summary>
        [ProtoMember(52, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(SimData.SimDataSimCreationPath.None)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        public SimData.SimDataSimCreationPath SimCreationPath
        {
            get;
            set;
        }


        [ProtoMember(53, ProtoBuffer.Serialization.ValueTypes.Float)]
        [System.ComponentModel.DefaultValue(0f)]
        public float InitialFitnessValue
        {
            get;
            set;
        }


        [ProtoMember(54, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [System.ComponentModel.DefaultValue(0)]
        public ulong VoiceEffect
        {
            get;
            set;
        }


        /// <summary>
        /// FirstNameKey at tag 55 and LastNameKey at tag 56 carry only persist_for_new_game,
        /// matching FirstName and LastName, while FullNameKey at tag 49 carries no option.
        /// </summary>
        [ProtoMember(55, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        public uint FirstNameKey
        {
            get;
            set;
        }


        [ProtoMember(56, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        public uint LastNameKey
        {
            get;
            set;
        }

        [ProtoMember(57, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint Generation
        {
            get;
            set;
        }


        /// <summary>
        /// PreviousOutfitType and PreviousOutfitIndex at tags 58 and 59 have the same types as the
        /// current-outfit pair but carry no persistence options.
        /// </summary>
        [ProtoMember(58, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(0)]
        public global::Sims4.GameData.Enums.OutfitCategory PreviousOutfitType
        {
            get;
            set;
        }


        [ProtoMember(59, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public uint PreviousOutfitIndex
        {
            get;
            set;
        }
        [ProtoMember(60, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [System.ComponentModel.DefaultValue(0)]
        public uint ExtendedSpecies
        {
            get;
            set;
        }


        [System.ComponentModel.DefaultValue(0)]
        [ProtoMember(61, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		public uint SimLod
        {
            get;
            set;
        }


        [ProtoMember(62, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        public ulong CustomTexture
        {
            get;
            set;
        }


        /// <summary>
        /// A nested PeltLayerDataList marked for both options, like BreedName and BreedNameKey at
        /// tags 64 and 65.
        /// </summary>
        [ProtoMember(63, ProtoBuffer.Serialization.ValueTypes.Message)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.Outfits.PeltLayerDataList PeltLayers
        {
            get;
            set;
        }
        [ProtoMember(64, ProtoBuffer.Serialization.ValueTypes.String)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        [System.ComponentModel.DefaultValue(null)]
        public string BreedName
        {
            get;
            set;
        }


        [ProtoMember(65, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        public uint BreedNameKey
        {
            get;
            set;
        }


        [ProtoMember(66, ProtoBuffer.Serialization.ValueTypes.Bool)]
        [System.ComponentModel.DefaultValue(false)]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        public bool AgeProgressRandomized
        {
            get;
            set;
        }


        /// <summary>
        /// A float at tag 67, stored separately from the UInt64 SkinTone at tag 10; both carry both
        /// persistence options.
        /// </summary>
        [ProtoMember(67, ProtoBuffer.Serialization.ValueTypes.Float)]
        [System.ComponentModel.DefaultValue(0f)]
        [ProtoFieldOption(400000, 1, "persist_for_new_game")]
        [ProtoFieldOption(400008, 1, "persist_for_cloned_sim")]
        public float SkinToneValShift
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Pairs a 64-bit part id with a bool; RewardPartList wraps these as repeated field 1, each
    /// element written as its own entry in array order.
    /// </summary>
    public class RewardPartData : ProtoMessageBase<RewardPartData>
    {
        [ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public ulong PartId
        {
            get;
            set;
        }


        [ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Bool)]
        [System.ComponentModel.DefaultValue(false)]
        public bool IsNewReward
        {
            get;
            set;
        }
    }


    public class RewardPartList : ProtoMessageBase<RewardPartList>
    {
        [ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public RewardPartData[] RewardParts
        {
            get;
            set;
        }
    }
}
