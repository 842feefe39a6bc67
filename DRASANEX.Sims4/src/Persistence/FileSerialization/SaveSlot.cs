/*
 * Declares the Protocol Buffers message types a save is stored as. These are a full slot record, a
 * slim view of that slot, a list of slot ids, and records for zones, objects and open streets.
 * Each property's ProtoMember attribute gives its field number and wire type. Types nest:
 * ZoneObjectData holds ObjectList values, ObjectList holds ObjectData, and ObjectData can hold
 * another ObjectList as its unique inventory. Field numbers identify values in stored bytes;
 * property names and declaration order do not. Renumbering a member or changing its wire type
 * changes how existing files decode.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
using System.Runtime;

namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    // Description
    //        Saveslot file format
    public class SaveSlotData : ProtoMessageBase<SaveSlotData>
    {
        /// <summary>
        /// Sets TutorialMode to 1 so a newly built slot starts at the declared default of field 16
        /// instead of the int zero it would otherwise hold.
        /// </summary>
        public SaveSlotData()
        {
            TutorialMode = 1;
        }

        /// <summary>
        /// Fixed64 always spends eight bytes on the wire, whatever the value. Timestamp and
        /// ActiveHouseholdId use varint UInt64 instead, where a value such as 5 takes one byte.
        /// SaveSlotDataDescOnly reads field 1 with the same Fixed64 encoding.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong SlotId
        {
            get;
            set;
        }
        /// <summary>
        /// Packed repeated field: all ids go into one length-prefixed record, back to back. Three
        /// neighborhood ids therefore give a 24-byte payload under a single tag.
        /// </summary>
        [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.ProtoPackRepeats)]
        public ulong[] Neighboorhoods
        {
            get;
            set;
        }
        [ProtoMember(3, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong LastNeighborhood
        {
            get;
            set;
        }
        /// <summary>
        /// Packed the same way as Neighboorhoods. LastZone in field 5 is a separate scalar, and
        /// nothing in this class requires it to appear in this array.
        /// </summary>
        [ProtoMember(4, ValueTypes.Fixed64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.ProtoPackRepeats)]
        public ulong[] Zones
        {
            get;
            set;
        }
        [ProtoMember(5, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong LastZone
        {
            get;
            set;
        }
        /// <summary>
        /// A nested message, written as one length-delimited record that holds the nested type's
        /// own field numbers.
        /// </summary>
        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public S4Common.IdList Households
        {
            get;
            set;
        }
        [ProtoMember(7, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsMigrated
        {
            get;
            set;
        }
        [ProtoMember(8, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public GameplaySaveData.GameplaySaveSlotData GameplayData
        {
            get;
            set;
        }
        [ProtoMember(9, ValueTypes.String)]
        [DefaultValue((string)null)]
        public string SlotName
        {
            get;
            set;
        }
        /// <summary>
        /// Varint encoded, so small values are short, but a value near the 64-bit maximum takes ten
        /// bytes. Field 10 of SaveSlotDataDescOnly uses the same type.
        /// </summary>
        [ProtoMember(10, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong Timestamp
        {
            get;
            set;
        }
        [ProtoMember(11, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ActiveHouseholdId
        {
            get;
            set;
        }
        [ProtoMember(12, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong NucleusId
        {
            get;
            set;
        }
        [ProtoMember(13, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong S4GuidSeed
        {
            get;
            set;
        }
        /// <summary>
        /// 32-bit varint, with the same number and type as field 14 of the description-only view,
        /// so both classes read it from the same bytes.
        /// </summary>
        [ProtoMember(14, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint CompatibilityVersion
        {
            get;
            set;
        }
        [ProtoMember(15, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool TriggerTutorialDramaNode
        {
            get;
            set;
        }
        /// <summary>
        /// DefaultValue from System.ComponentModel only records the default as metadata. The
        /// constructor is what actually places 1 in new instances.
        /// </summary>
        [ProtoMember(16, ValueTypes.Int32)]
        [DefaultValue(1)]
        public int TutorialMode
        {
            get;
            set;
        }
        /// <summary>
        /// Field 17 is also declared in SaveSlotDataDescOnly, so its message type has to stay the
        /// same in both classes.
        /// </summary>
        [ProtoMember(17, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public GameContentData GameContentData
        {
            get;
            set;
        }


    }

    // Description
    //        Saveslot description only file format
    public class SaveSlotDataDescOnly : ProtoMessageBase<SaveSlotDataDescOnly>
    {
        /// <summary>
        /// Each member here reuses the number and wire type of the matching SaveSlotData member (1,
        /// 9, 10, 11, 14 and 17). Bytes written from a full slot therefore decode into this smaller
        /// type, and under Protocol Buffers rules the other fields are skipped as unknown. Changing
        /// a number or type on only one side makes the shared fields decode differently.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong SlotId
        {
            get;
            set;
        }
        [ProtoMember(9, ValueTypes.String)]
        [DefaultValue((string)null)]
        public string SlotName
        {
            get;
            set;
        }
        [ProtoMember(10, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong Timestamp
        {
            get;
            set;
        }
        [ProtoMember(11, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ActiveHouseholdId
        {
            get;
            set;
        }
        [ProtoMember(14, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint CompatibilityVersion
        {
            get;
            set;
        }
        [ProtoMember(17, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public GameContentData GameContentData
        {
            get;
            set;
        }
    }

    // Description
    //        Save list file format
    public class SaveListData : ProtoMessageBase<SaveListData>
    {
        /// <summary>
        /// Field 1 here, while SaveSlotData keeps its NucleusId at field 12; both are Fixed64.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong NucleusId
        {
            get;
            set;
        }
        /// <summary>
        /// Each slot id costs eight bytes in the packed payload, so four ids make 32 bytes plus the
        /// tag and length prefix.
        /// </summary>
        [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.ProtoPackRepeats)]
        public ulong[] SlotIds
        {
            get;
            set;
        }
    }

    // Description
    //        Lot coordinate
    public class LotCoord : ProtoMessageBase<LotCoord>
    {
        /// <summary>
        /// Each coordinate is a 32-bit float written as a fixed four-byte value. When all seven are
        /// written, each takes one tag byte plus four data bytes, so 35 bytes in total.
        /// </summary>
        [ProtoMember(1, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float X
        {
            get;
            set;
        }
        [ProtoMember(2, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float Y
        {
            get;
            set;
        }
        [ProtoMember(3, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float Z
        {
            get;
            set;
        }
        /// <summary>
        /// Rotation is kept as four components, RotX to RotW, apart from the position held in X, Y
        /// and Z.
        /// </summary>
        [ProtoMember(4, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float RotX
        {
            get;
            set;
        }
        [ProtoMember(5, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float RotY
        {
            get;
            set;
        }
        [ProtoMember(6, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float RotZ
        {
            get;
            set;
        }
        [ProtoMember(7, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float RotW
        {
            get;
            set;
        }
    }

    // Description
    //        Object data format
    public class ObjectData : ProtoMessageBase<ObjectData>
    {
        /// <summary>
        /// Starts TextureEffect at uint.MaxValue (4294967295) to match the attribute on field 34.
        /// Without this, a new object would hold 0, which differs from the declared default.
        /// </summary>
        public ObjectData()
        {
            TextureEffect = uint.MaxValue;
        }

        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ObjectId
        {
            get;
            set;
        }
        [ProtoMember(2, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong OwnerId
        {
            get;
            set;
        }
        [ProtoMember(3, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ParentId
        {
            get;
            set;
        }
        /// <summary>
        /// A 32-bit varint, unlike the 64-bit Fixed64 SlotId of SaveSlotData.
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SlotId
        {
            get;
            set;
        }
        /// <summary>
        /// Position and rotation travel together as one nested LotCoord record.
        /// </summary>
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LotCoord Position
        {
            get;
            set;
        }
        [ProtoMember(6, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint LocType
        {
            get;
            set;
        }
        [ProtoMember(7, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ContainerId
        {
            get;
            set;
        }
        [ProtoMember(8, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Type
        {
            get;
            set;
        }
        [ProtoMember(9, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int Level
        {
            get;
            set;
        }
        [ProtoMember(10, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float Scale
        {
            get;
            set;
        }
        [ProtoMember(11, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint StateIndex
        {
            get;
            set;
        }
        /// <summary>
        /// Opaque bytes written as one length-delimited record; this class does not interpret them.
        /// </summary>
        [ProtoMember(12, ValueTypes.Bytes)]
        [DefaultValue((string)null)]
        public byte[] Attributes
        {
            get;
            set;
        }
        [ProtoMember(13, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Cost
        {
            get;
            set;
        }
        [ProtoMember(14, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong BabySimId
        {
            get;
            set;
        }
        [ProtoMember(15, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public Network.UI.UiObjectMetadata UiMetadata
        {
            get;
            set;
        }
        [ProtoMember(16, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool HasBeenDepreciated
        {
            get;
            set;
        }
        [ProtoMember(17, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool NeedsDepreciation
        {
            get;
            set;
        }
        [ProtoMember(18, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool CreatedFromLotTemplate
        {
            get;
            set;
        }
        [ProtoMember(19, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsNew
        {
            get;
            set;
        }
        [ProtoMember(20, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong TextureId
        {
            get;
            set;
        }
        [ProtoMember(21, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint MaterialVariant
        {
            get;
            set;
        }
        [ProtoMember(22, ValueTypes.UInt32)]
        [DefaultValue(0L)]
        public uint StackSortOrder
        {
            get;
            set;
        }
        /// <summary>
        /// A nested Vector3 message, encoded as its own length-delimited record.
        /// </summary>
        [ProtoMember(23, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public Network.Math.Vector3 LightColor
        {
            get;
            set;
        }
        [ProtoMember(24, ValueTypes.UInt32)]
        [DefaultValue(0L)]
        public uint MaterialState
        {
            get;
            set;
        }
        [ProtoMember(25, ValueTypes.UInt32)]
        [DefaultValue(0L)]
        public uint GeometryState
        {
            get;
            set;
        }
        [ProtoMember(26, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint ObjectParentType
        {
            get;
            set;
        }
        [ProtoMember(27, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong EncodedParentLocation
        {
            get;
            set;
        }
        [ProtoMember(28, ValueTypes.Float)]
        [DefaultValue(0F)]
        public float LightDimmerValue
        {
            get;
            set;
        }
        [ProtoMember(29, ValueTypes.Message)]
        [DefaultValue((Network.ResourceKeys.ResourceKey)null)]
        public Network.ResourceKeys.ResourceKey ModelOverrideResourceKey
        {
            get;
            set;
        }
        [ProtoMember(30, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong Guid
        {
            get;
            set;
        }
        /// <summary>
        /// The ObjectList here holds ObjectData elements again. An object's inventory can therefore
        /// contain objects that carry inventories of their own, and encoding nests each level
        /// inside its parent.
        /// </summary>
        [ProtoMember(31, ValueTypes.Message)]
        [DefaultValue((ObjectList)null)]
        public ObjectList UniqueInventory
        {
            get;
            set;
        }
        [ProtoMember(32, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool NeedsPostBbFixup
        {
            get;
            set;
        }
        [ProtoMember(33, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint BuildBuyUseFlags
        {
            get;
            set;
        }
        /// <summary>
        /// The cast to long makes the recorded default the full 32-bit maximum. As a varint,
        /// 4294967295 takes five bytes.
        /// </summary>
        [ProtoMember(34, ValueTypes.UInt32)]
        [DefaultValue((long)uint.MaxValue)]
        public uint TextureEffect
        {
            get;
            set;
        }
        /// <summary>
        /// Protocol Buffers never packs message fields, so each Vector3 is its own tagged,
        /// length-prefixed record.
        /// </summary>
        [ProtoMember(35, ValueTypes.Message, Kind = LabelKinds.Array)]
        public Network.Math.Vector3[] Multicolor
        {
            get;
            set;
        }
        [ProtoMember(36, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int InventoryPlexId
        {
            get;
            set;
        }
        [ProtoMember(37, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsNewObject
        {
            get;
            set;
        }
        /// <summary>
        /// Packed 32-bit varints: each tag below 128 takes one byte inside the shared payload.
        /// </summary>
        [ProtoMember(38, ValueTypes.UInt32, Kind = LabelKinds.Array, PackMode = ProtoPackMode.ProtoPackRepeats)]
        public uint[] PersistedTags
        {
            get;
            set;
        }
    }

    // Description
    //        Object list
    public class ObjectList : ProtoMessageBase<ObjectList>
    {
        /// <summary>
        /// Each ObjectData is a separate tagged record under field 1. The array order is the order
        /// written and read back.
        /// </summary>
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
        public ObjectData[] Objects
        {
            get;
            set;
        }
    }

    // Description
    //        Object fallback data list element
    public class ObjectFallbackData : ProtoMessageBase<ObjectFallbackData>
    {
        /// <summary>
        /// Pairs a Guid with a FallbackGuid, both 64-bit varints. Nothing in this class checks how
        /// the two values relate.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong Guid
        {
            get;
            set;
        }
        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong FallbackGuid
        {
            get;
            set;
        }
    }

    // Description
    //        Object fallback data list
    public class ObjectFallbackDataList : ProtoMessageBase<ObjectFallbackDataList>
    {
        /// <summary>
        /// A repeated message field, so every pair is written as its own record under field 1.
        /// </summary>
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
        public ObjectFallbackData[] Fallbacks
        {
            get;
            set;
        }
    }

    // Description
    //        Zone level data format
    public class ZoneData : ProtoMessageBase<ZoneData>
    {
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ZoneId
        {
            get;
            set;
        }
        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue((string)null)]
        public string Name
        {
            get;
            set;
        }
        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint WorldId
        {
            get;
            set;
        }
        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint LotId
        {
            get;
            set;
        }
        [ProtoMember(5, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint LotTemplateId
        {
            get;
            set;
        }
        [ProtoMember(6, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong HouseholdId
        {
            get;
            set;
        }
        [ProtoMember(7, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong NucleusId
        {
            get;
            set;
        }
        [ProtoMember(8, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Permissions
        {
            get;
            set;
        }

        /// <summary>
        /// Number 9 is left unassigned in this class. Since numbers identify fields, the gap has no
        /// effect on how the others encode.
        /// </summary>
        [ProtoMember(10, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong NeighborhoodId
        {
            get;
            set;
        }

        [ProtoMember(11, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public GameplaySaveData.GameplayZoneData GameplayZoneData
        {
            get;
            set;
        }
        [ProtoMember(12, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong LotDescriptionId
        {
            get;
            set;
        }
        [ProtoMember(13, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong FrontDoorId
        {
            get;
            set;
        }
        [ProtoMember(14, ValueTypes.String)]
        [DefaultValue((string)null)]
        public string Description
        {
            get;
            set;
        }
        /// <summary>
        /// Packed Fixed64 ids, eight bytes each inside one payload.
        /// </summary>
        [ProtoMember(15, ValueTypes.Fixed64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.ProtoPackRepeats)]
        public ulong[] SpawnPointIds
        {
            get;
            set;
        }
        [ProtoMember(16, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint BedroomCount
        {
            get;
            set;
        }
        [ProtoMember(17, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint BathroomCount
        {
            get;
            set;
        }
        [ProtoMember(18, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint ActivePlex
        {
            get;
            set;
        }
        [ProtoMember(19, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong MasterZoneObjectDataId
        {
            get;
            set;
        }
        /// <summary>
        /// Packed the same way as SpawnPointIds.
        /// </summary>
        [ProtoMember(20, ValueTypes.Fixed64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.ProtoPackRepeats)]
        public ulong[] LotTraits
        {
            get;
            set;
        }
        [ProtoMember(21, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint PendingHouseDescId
        {
            get;
            set;
        }
        [ProtoMember(22, ValueTypes.Message)]
        [DefaultValue((Network.Venue.UniversityHousingConfiguration)null)]
        public Network.Venue.UniversityHousingConfiguration UniversityHousingConfiguration
        {
            get;
            set;
        }
        [ProtoMember(23, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint PendingPlexExteriorHouseDescId
        {
            get;
            set;
        }
    }

    // Description
    //        Zone related object data format
    public class ZoneObjectData : ProtoMessageBase<ZoneObjectData>
    {
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ZoneId
        {
            get;
            set;
        }
        /// <summary>
        /// Repeated bytes cannot be packed, so each buffer is its own length-prefixed record, and
        /// an entry may be empty.
        /// </summary>
        [ProtoMember(2, ValueTypes.Bytes, Kind = LabelKinds.Array)]
        public byte[][] ArchitectureData
        {
            get;
            set;
        }
        /// <summary>
        /// A zone can carry several object lists, each written as a separate ObjectList message.
        /// </summary>
        [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Array)]
        public ObjectList[] Objects
        {
            get;
            set;
        }
        /// <summary>
        /// Declared before field 4, but declaration order has no effect on the wire; only the
        /// number decides.
        /// </summary>
        [ProtoMember(5, ValueTypes.Fixed64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.ProtoPackRepeats)]
        public ulong[] SubVenueKeys
        {
            get;
            set;
        }
        /// <summary>
        /// A signed 32-bit varint. Nothing in this class relates it to the length of Objects or
        /// ArchitectureData, so code indexing with it has to check the range itself.
        /// </summary>
        [ProtoMember(4, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int ActiveDataIndex
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Links one conditional layer, given by a Fixed64 LayerGuid, to the packed ids of its
    /// situations. OpenStreetsData carries a repeated list of these in field 12.
    /// </summary>
    public class SituationConditionalLayerData : ProtoMessageBase<SituationConditionalLayerData>
    {

        /// <summary>
        /// Labelled Optional and given no DefaultValue, unlike the scalar fields elsewhere in this
        /// file.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Optional)]
        public ulong LayerGuid
        {
            get;
            set;
        }
        [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.ProtoPackRepeats)]
        public ulong[] SituationIds
        {
            get;
            set;
        }
    }

    // Description
    //        Open streets level situation data format
    public class OpenStreetsData : ProtoMessageBase<OpenStreetsData>
    {
        /// <summary>
        /// A 64-bit varint here but a 32-bit varint in ZoneData. Both are varints, so any value
        /// that fits in 32 bits encodes to the same bytes in either.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong WorldId
        {
            get;
            set;
        }
        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong NbhId
        {
            get;
            set;
        }
        /// <summary>
        /// Field 3 is unused. Objects is a single ObjectList here, whereas ZoneObjectData keeps an
        /// array of them.
        /// </summary>
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public ObjectList Objects
        {
            get;
            set;
        }
        /// <summary>
        /// Repeated messages of a type declared elsewhere, each written as its own tagged record.
        /// </summary>
        [ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Array)]
        public Persistence.SituationPersistence.SituationSeedData[] SituationSeeds
        {
            get;
            set;
        }
        /// <summary>
        /// ActiveHouseholdIdOnSave and ActiveZoneIdOnSave are Fixed64, while SimTimeOnSave in field
        /// 8 is a varint. Readers have to keep these encodings apart.
        /// </summary>
        [ProtoMember(6, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ActiveHouseholdIdOnSave
        {
            get;
            set;
        }
        [ProtoMember(7, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ActiveZoneIdOnSave
        {
            get;
            set;
        }
        [ProtoMember(8, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SimTimeOnSave
        {
            get;
            set;
        }
        [ProtoMember(9, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public GameplaySaveData.OpenStreetDirectorData OpenStreetDirector
        {
            get;
            set;
        }
        [ProtoMember(10, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public GameplaySaveData.ConditionalLayerServiceData ConditionalLayerService
        {
            get;
            set;
        }
        [ProtoMember(11, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public GameplaySaveData.AmbientServiceData AmbientService
        {
            get;
            set;
        }
        /// <summary>
        /// Each SituationConditionalLayerData element is its own record under field 12, carrying
        /// its own packed situation id list.
        /// </summary>
        [ProtoMember(12, ValueTypes.Message, Kind = LabelKinds.Array)]
        public SituationConditionalLayerData[] SituationConditionalLayers
        {
            get;
            set;
        }
    }
}
