/*
 * Declares protobuf-net message contracts for saved sim data: protobuf-net reads and writes them
 * by their ProtoMember field numbers, and apart from FamilyRelation.ToString they hold no logic.
 * PersistenceMaster is the root. Its Data list holds PersistableData records, each a DATA_TYPE tag
 * plus optional payloads under large field numbers. PersistableSimInfoAttributes nests the trait,
 * career, skill, genealogy and royalty trackers as typed messages and keeps the other trackers as
 * byte arrays. GameplaySimData is a second tree that joins position, timestamps, interaction state
 * and favorites. Field numbers and DataFormat choices fix the wire layout, so changing either
 * changes how existing bytes decode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using Sims4.UserData.Network;
using Sims4.UserData.Sim;

namespace Sims4.UserData.Persistence
{
    /// <summary>
    /// Mapped by protobuf-net through its field numbers when it is reached from GameplaySimData.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ZoneTimeStamp
    {
        /// <summary>
        /// FixedSize makes this a fixed64 field that always takes 8 bytes on the wire, where the
        /// default varint takes 1 to 10 bytes depending on the value; changing the DataFormat
        /// changes the bytes written.
        /// </summary>
        [ProtoBuf.ProtoMember(1, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public UInt64 game_time_expire;
        [ProtoBuf.ProtoMember(2, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public UInt64 time_sim_info_was_saved;
        [ProtoBuf.ProtoMember(3, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public UInt64 time_sim_was_saved;
    }

    /// <summary>
    /// Like ZoneTimeStamp, this carries protobuf-net attributes; GameplaySimData marks it
    /// as member 1.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class WorldLocation
    {
        /// <summary>
        /// Each float is a fixed32 value of 4 bytes, so the seven position and rotation floats take
        /// 7 × 4 = 28 value bytes, plus one tag byte each, when written.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public float x;
        [ProtoBuf.ProtoMember(2)]
        public float y;
        [ProtoBuf.ProtoMember(3)]
        public float z;
        /// <summary>
        /// rot_x to rot_w are four independent floats at fields 4 to 7; this type neither
        /// normalises nor relates them.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        public float rot_x;
        [ProtoBuf.ProtoMember(5)]
        public float rot_y;
        [ProtoBuf.ProtoMember(6)]
        public float rot_z;
        [ProtoBuf.ProtoMember(7)]
        public float rot_w;
        /// <summary>
        /// level is a varint, unlike the float fields above, so a small value such as 2 takes a
        /// single value byte.
        /// </summary>
        [ProtoBuf.ProtoMember(8)]
        public uint level;
    }

    /// <summary>
    /// Its fields are only reached through SuperInteractionSaveState and TransitioningInteraction.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class InteractionSaveData
    {
        /// <summary>
        /// interactions and target_id are fixed64, while start_time at field 6 uses the default
        /// varint; keep each member's DataFormat when moving or copying fields, or the encoding
        /// changes.
        /// </summary>
        [ProtoBuf.ProtoMember(1, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public ulong interactions;
        [ProtoBuf.ProtoMember(2, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public ulong target_id;
        /// <summary>
        /// source, priority and target_part_group_index are plain uint varints, and this class puts
        /// no range on them.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public uint source;
        [ProtoBuf.ProtoMember(4)]
        public uint priority;
        [ProtoBuf.ProtoMember(5)]
        public uint target_part_group_index;

        /// <summary>
        /// With the default varint, a start_time of 100 takes one tag byte and one value byte,
        /// while the fixed64 fields above always take 8 value bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(6)]
        public ulong start_time;
    }

    /// <summary>
    /// Wraps one InteractionSaveData as a nested message at field 1 and adds three fixed64 posture
    /// values; SuperInteractionSaveState holds at most one of these.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class TransitioningInteraction
    {
        /// <summary>
        /// A null base_interaction_data is not written, and reading a record without field 1 leaves
        /// it null, so readers must check it before use.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public InteractionSaveData base_interaction_data;

        [ProtoBuf.ProtoMember(2, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public ulong posture_aspect_body;
        [ProtoBuf.ProtoMember(3, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public ulong posture_carry_left;
        [ProtoBuf.ProtoMember(4, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public ulong posture_carry_right;
    }

    /// <summary>
    /// Groups the interaction records kept at GameplaySimData field 6: the current list, an
    /// optional transitioning entry and the queued list, all built from InteractionSaveData.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class SuperInteractionSaveState
    {
        /// <summary>
        /// Repeated message field, so each InteractionSaveData is its own length-delimited field-1
        /// entry; an empty list writes nothing and reads back as null, not as an empty list.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public List<InteractionSaveData> interactions;
        [ProtoBuf.ProtoMember(2)]
        public TransitioningInteraction transitioning_interaction;
        [ProtoBuf.ProtoMember(3)]
        public List<InteractionSaveData> queued_interactions;
    }

    /// <summary>
    /// Field numbers are the wire contract: 3 is skipped, and renumbering any member breaks reading
    /// existing saves.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class GameplaySimData
    {
        /// <summary>
        /// Nested message; when location is null, nothing is written for field 1.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public WorldLocation location;

        [ProtoBuf.ProtoMember(2)]
        public ulong inventory_value;

        /// <summary>
        /// Field 4 follows field 2 directly, so any data stored under field 3 has no member;
        /// protobuf-net skips it on read, and writing the object back drops it.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        public ZoneTimeStamp zone_time_stamp;

        [ProtoBuf.ProtoMember(5)]
        public ulong additional_bonus_days;

        [ProtoBuf.ProtoMember(6)]
        public SuperInteractionSaveState interaction_state;

        [ProtoBuf.ProtoMember(7)]
        public uint whim_bucks;

        [ProtoBuf.ProtoMember(8)]
        public ulong spawn_point_id;

        /// <summary>
        /// Not packed, so each tag is written as its own field-9 entry: three tags give three
        /// tag-and-value pairs, unlike the packed id lists elsewhere in this file.
        /// </summary>
        [ProtoBuf.ProtoMember(9)]
        public List<uint> spawner_tags;

        [ProtoBuf.ProtoMember(10)]
        public uint spawn_point_option;

        /// <summary>
        /// Kept as raw bytes, so this data is carried through as-is and not decoded here.
        /// </summary>
        [ProtoBuf.ProtoMember(11)]
        public byte[] whim_tracker;

        [ProtoBuf.ProtoMember(12)]
        public byte[] collection_data;

        /// <summary>
        /// Field 13 is a repeated id array, stored alongside build_buy_unlock_list at field 18.
        /// </summary>
        [ProtoBuf.ProtoMember(13)]
        public UInt64[] build_buy_unlocks;

        [ProtoBuf.ProtoMember(14)]
        public byte[] away_action_tracker;

        [ProtoBuf.ProtoMember(15)]
        public uint serialization_option;

        /// <summary>
        /// time_alive is an unsigned varint, so values of 128 and up take more than one byte; 300,
        /// for example, takes two.
        /// </summary>
        [ProtoBuf.ProtoMember(16)]
        public UInt64 time_alive;

        /// <summary>
        /// Written as length-delimited UTF-8; a null string is left out, while an empty string is
        /// written as a zero-length field.
        /// </summary>
        [ProtoBuf.ProtoMember(17)]
        public string creation_source;

        /// <summary>
        /// Nested ResourceKeyList message, held apart from the plain id array at field 13; this
        /// class does not keep the two in step.
        /// </summary>
        [ProtoBuf.ProtoMember(18)]
        public Network.ResourceKeys.ResourceKeyList build_buy_unlock_list;

        [ProtoBuf.ProtoMember(19)]
        public UInt64 old_household_id;

        [ProtoBuf.ProtoMember(20)]
        public UInt64 premade_sim_template_id;

        /// <summary>
        /// Nested SimFavoriteData message; when null, field 21 is not written.
        /// </summary>
        [ProtoBuf.ProtoMember(21)]
        public SimFavoriteData favorite_data;
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class SimFavoriteData
    {
        /// <summary>
        /// Packed encoding writes all ids in one length-delimited block; protobuf-net also accepts
        /// unpacked input for repeated scalars.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsPacked = true)]
        public List<UInt64> recipe_ids;
    }

    /// <summary>
    /// ExpandableObjectConverter lets a property grid open this object into its properties, here
    /// sculpts and the two modifier lists.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class BlobSimFacialCustomizationData
    {
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [ProtoBuf.ProtoContract]
        public class Modifier
        {
            /// <summary>
            /// key is an unsigned varint and amount a fixed32 float, so each modifier entry carries
            /// one id and one 4-byte float.
            /// </summary>
            [ProtoBuf.ProtoMember(1)]
            public UInt64 key { get; set; }

            [ProtoBuf.ProtoMember(2)]
            public float amount { get; set; }
        }

        /// <summary>
        /// Packed list of ids; the modifier lists below are messages, so they cannot be packed.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsPacked = true)]
        public List<UInt64> sculpts { get; set; }

        /// <summary>
        /// face_modifiers and body_modifiers share the Modifier type and differ only by field
        /// number, 2 against 3; swapping the numbers would swap the lists on read.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public List<Modifier> face_modifiers { get; set; }

        [ProtoBuf.ProtoMember(3)]
        public List<Modifier> body_modifiers { get; set; }
    }

    /// <summary>
    /// Root message whose only member is the Data list at field 1, so a stream decodes into a list
    /// of PersistableData records.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class PersistenceMaster
    {
        /// <summary>
        /// Each record carries type at field 1 and up to five payload properties; the class does
        /// not tie which payload is set to the type value, so readers should test each payload for
        /// null.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [ProtoBuf.ProtoContract]
        public class PersistableData
        {
            /// <summary>
            /// Numbering starts at 1 and the rest follow in order, so StateComponent is 2 and
            /// Reserved10 is 45; inserting a member shifts every later value.
            /// </summary>
            public enum DATA_TYPE
            {
                SimInfoAttribute = 1,
                StateComponent,
                RelationshipTracker,
                Relationship,
                CommodityTracker,
                StatisticsTracker,
                ObjectPreferences,
                CraftingComponent,
                ObjectOwnership,
                Stereo,
                InventoryItemComponent,
                LightingComponent,
                EventDataTracker,
                NameComponent,
                StoredSimInfoComponent,
                PregnancyTracker,
                SimPermissions,
                /// <summary>
                /// TraitTracker gets value 18 from its position in the list.
                /// </summary>
                TraitTracker,
                CanvasComponent,
                DeathTracker,
                OwnableComponent,
                FlowingPuddleComponent,
                AdventureTracker,
                StatisticComponent,
                /// <summary>
                /// GenealogyTracker is 25 by the same counting.
                /// </summary>
                GenealogyTracker,
                ObjectRelationshipComponent,
                SimKnowledge,
                ObjectAgeComponent,
                GardeningComponent,
                SpawnerComponent,
                OccultTracker,
                MannequinComponent,
                AppearanceTracker,
                RetailComponent,
                PortalLockingComponent,
                StoryProgressionTracker,
                ParentToSimHeadComponent,
                StolenComponent,
                /// <summary>
                /// Reserved4 through Reserved10 take values 39 to 45, so a member appended after
                /// Reserved10 would get 46.
                /// </summary>
                Reserved4,
                Reserved5,
                Reserved6,
                Reserved7,
                Reserved8,
                Reserved9,
                Reserved10
            };

            /// <summary>
            /// Defaults to SimInfoAttribute through _type, so a record with no type field reads as
            /// that value.
            /// </summary>
            [ProtoBuf.ProtoMember(1)]
            public DATA_TYPE type { get { return _type; } set { _type = value; } }

            // 0x5209: PersistableSimInfoAttributes
            [ProtoBuf.ProtoMember(0x5209)]
            public PersistableSimInfoAttributes PersistableData_PersistableSimInfoAttributes { get; set; }

            // 0x5221: PersistableSkillTracker
            [ProtoBuf.ProtoMember(0x5221)]
            public PersistableSkillTracker PersistableData_PersistableSkillTracker { get; set; }

            // 0x521A: PersistableTraitTracker
            [ProtoBuf.ProtoMember(0x521A)]
            public PersistableTraitTracker PersistableData_PersistableTraitTracker { get; set; }

            // 0x5220: PersistableGenealogyTracker
            [ProtoBuf.ProtoMember(0x5220)]
            public PersistableGenealogyTracker PersistableData_PersistableGenealogyTracker { get; set; }

            // 0x5228: PersistableRoyaltyTracker
            [ProtoBuf.ProtoMember(0x5228)]
            public PersistableRoyaltyTracker PersistableData_PersistableRoyaltyTracker { get; set; }

            /// <summary>
            /// Backing field for type; the initializer gives the default that applies when field 1
            /// is absent.
            /// </summary>
            private DATA_TYPE _type = DATA_TYPE.SimInfoAttribute;

        };

        /// <summary>
        /// Each entry holds a type tag plus at most the payload fields set for it, keyed by the
        /// large field numbers above.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public List<PersistableData> Data { get; set; }
    }

    /// <summary>
    /// Holds only the packed TraitIds list; with an empty list, nothing is written inside this
    /// message.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class PersistableTraitTracker
    {
        /// <summary>
        /// Packed encoding for the repeated trait ids.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsPacked = true)]
        public List<UInt64> TraitIds { get; set; }
    }

    #region Genealogy Tracker Persistence
    /// <summary>
    /// Wraps the FamilyRelations list; each entry is a FamilyRelation message with a relation type
    /// and a sim id.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class PersistableGenealogyTracker
    {
        /// <summary>
        /// A repeated message list cannot be packed, and an empty list reads back as null.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public List<FamilyRelation> FamilyRelations { get; set; }
    };
    #endregion //Genealogy Tracker Persistence

    #region Sim Careers

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class PersistableSimCareer
    {
        /// <summary>
        /// Field numbers 1 to 27 are contiguous; adding a field needs the next unused number to
        /// keep old data readable.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public UInt32 career_uid { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public UInt32 track_uid { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public UInt32 track_level { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public UInt32 user_display_level { get; set; }
        /// <summary>
        /// A bool is written as a varint 0 or 1.
        /// </summary>
        [ProtoBuf.ProtoMember(5)]
        public bool attended_work { get; set; }
        /// <summary>
        /// Performance is split into base, positive and negative floats at fields 6 to 8, each a
        /// 4-byte fixed32; this type does not combine them.
        /// </summary>
        [ProtoBuf.ProtoMember(6)]
        public float base_work_performance { get; set; }
        [ProtoBuf.ProtoMember(7)]
        public float positive_work_performance { get; set; }
        [ProtoBuf.ProtoMember(8)]
        public float negative_work_performance { get; set; }
        [ProtoBuf.ProtoMember(9)]
        public UInt64 company_name_hash { get; set; }
        [ProtoBuf.ProtoMember(10)]
        public UInt64 current_work_start { get; set; }
        /// <summary>
        /// Start, end and duration are stored separately, and this type does not check that end
        /// minus start equals duration.
        /// </summary>
        [ProtoBuf.ProtoMember(11)]
        public UInt64 current_work_end { get; set; }
        [ProtoBuf.ProtoMember(12)]
        public UInt64 current_work_duration { get; set; }
        [ProtoBuf.ProtoMember(13)]
        public UInt64 active_situation_id { get; set; }
        [ProtoBuf.ProtoMember(14)]
        public UInt64 career_situation_guid { get; set; }
        [ProtoBuf.ProtoMember(15)]
        public bool called_in_sick { get; set; }
        [ProtoBuf.ProtoMember(16)]
        public bool pending_promotion { get; set; }
        /// <summary>
        /// Signed here, unlike the unsigned work start and end times above.
        /// </summary>
        [ProtoBuf.ProtoMember(17)]
        public Int64 join_time { get; set; }
        [ProtoBuf.ProtoMember(18)]
        public UInt32 taking_day_off_reason { get; set; }
        [ProtoBuf.ProtoMember(19)]
        public UInt32 requested_day_off_reason { get; set; }
        /// <summary>
        /// Nested message holding the career event list and a situation seed; null when field 20 is
        /// absent.
        /// </summary>
        [ProtoBuf.ProtoMember(20)]
        public CareerEventManagerData career_event_manager_data { get; set; }
        [ProtoBuf.ProtoMember(21)]
        public UInt32 overmax_level { get; set; }
        /// <summary>
        /// Nested DetectiveCareerData message, left null and unwritten when absent.
        /// </summary>
        [ProtoBuf.ProtoMember(22)]
        public DetectiveCareerData detective_data { get; set; }
        [ProtoBuf.ProtoMember(23)]
        public bool career_session_extended { get; set; }
        /// <summary>
        /// Signed, while active_situation_id and other ids in this record are unsigned.
        /// </summary>
        [ProtoBuf.ProtoMember(24)]
        public Int64 zone_id { get; set; }
        [ProtoBuf.ProtoMember(25)]
        public bool has_attended_first_day { get; set; }
        /// <summary>
        /// Repeated CareerEventCooldown messages, each pairing an event id with a day.
        /// </summary>
        [ProtoBuf.ProtoMember(26)]
        public List<CareerEventCooldown> career_event_cooldowns { get; set; }
        [ProtoBuf.ProtoMember(27)]
        public bool should_restore_career_state { get; set; }
    };

    /// <summary>
    /// Shares field numbers 1 to 4 with PersistableSimCareer but is a separate type, so later
    /// numbers hold other members: field 5 here is time_left, not attended_work.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class CareerHistoryEntry
    {
        [ProtoBuf.ProtoMember(1)]
        public UInt32 career_uid { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public UInt32 track_uid { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public UInt32 track_level { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public UInt32 user_display_level { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public UInt64 time_left { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public UInt32 highest_level { get; set; }
        [ProtoBuf.ProtoMember(7)]
        public UInt32 overmax_level { get; set; }
        [ProtoBuf.ProtoMember(8)]
        public UInt32 daily_pay { get; set; }
        [ProtoBuf.ProtoMember(9)]
        public UInt32 days_worked { get; set; }
        [ProtoBuf.ProtoMember(10)]
        public UInt32 active_days_worked { get; set; }
    };

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class PersistableSimCareers
    {
        /// <summary>
        /// Active careers and the history are separate lists of different message types.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public List<PersistableSimCareer> careers { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public List<CareerHistoryEntry> career_history { get; set; }
        /// <summary>
        /// Stored as a single uid, separate from the careers list.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public UInt32 retirement_career_uid { get; set; }
    };

    #endregion // Sim Careers

    #region Skill Tracker Persistence

    /// <summary>
    /// name_hash is a varint, value a fixed32 float and level_0_buffer_full a varint bool.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class Skill
    {
        [ProtoBuf.ProtoMember(1)]
        public UInt64 name_hash { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public float value { get; set; }
        /// <summary>
        /// Keyed by a 64-bit name hash rather than a name string.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public bool level_0_buffer_full { get; set; }
    };

    // Persistable Skill Tracker
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class PersistableSkillTracker
    {
        /// <summary>
        /// An empty skills list writes nothing and reads back as null.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public List<Skill> skills { get; set; }
    };

    #endregion // Skill Tracker Persistence

    // Groups the individual attributes for various aspects of the Sim Info.
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class PersistableSimInfoAttributes
    {
        /// <summary>
        /// Most trackers are left as raw byte arrays; only trait, careers, skill, genealogy and
        /// royalty data are decoded into types here.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public byte[] relationship_tracker { get; set; }

        /// <summary>
        /// These blobs are carried through byte for byte unless code replaces the array; editing a
        /// typed tracker does not update them.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public byte[] commodity_tracker { get; set; }

        [ProtoBuf.ProtoMember(3)]
        public byte[] statistics_tracker { get; set; }

        [ProtoBuf.ProtoMember(4)]
        public byte[] object_preferences { get; set; }

        [ProtoBuf.ProtoMember(5)]
        public byte[] object_ownership { get; set; }

        [ProtoBuf.ProtoMember(6)]
        public byte[] event_data_tracker { get; set; }

        [ProtoBuf.ProtoMember(7)]
        public byte[] death_tracker { get; set; }

        [ProtoBuf.ProtoMember(8)]
        public byte[] pregnancy_tracker { get; set; }

        [ProtoBuf.ProtoMember(9)]
        public byte[] sim_permissions { get; set; }

        /// <summary>
        /// Same type as the one carried directly in PersistableData under field 0x521A.
        /// </summary>
        [ProtoBuf.ProtoMember(10)]
        public PersistableTraitTracker TraitTracker { get; set; }

        [ProtoBuf.ProtoMember(11)]
        public byte[] adventure_tracker { get; set; }

        /// <summary>
        /// Career data is decoded as a nested PersistableSimCareers message, unlike the raw blobs
        /// around it.
        /// </summary>
        [ProtoBuf.ProtoMember(12)]
        public PersistableSimCareers sim_careers { get; set; }

        /// <summary>
        /// Same PersistableSkillTracker type as the 0x5221 payload of PersistableData, nested here
        /// at field 13.
        /// </summary>
        [ProtoBuf.ProtoMember(13)]
        public PersistableSkillTracker skill_tracker { get; set; }

        /// <summary>
        /// Same PersistableGenealogyTracker type as the 0x5220 payload of PersistableData, nested
        /// here at field 14.
        /// </summary>
        [ProtoBuf.ProtoMember(14)]
        public PersistableGenealogyTracker genealogy_tracker { get; set; }

        [ProtoBuf.ProtoMember(15)]
        public byte[] unlock_tracker { get; set; }

        /// <summary>
        /// Same PersistableRoyaltyTracker type as the 0x5228 payload of PersistableData, nested
        /// here at field 16.
        /// </summary>
        [ProtoBuf.ProtoMember(16)]
        public PersistableRoyaltyTracker royalty_tracker { get; set; }

        [ProtoBuf.ProtoMember(17)]
        public byte[] occult_tracker { get; set; }

        [ProtoBuf.ProtoMember(18)]
        public byte[] notebook_tracker { get; set; }

        [ProtoBuf.ProtoMember(19)]
        public byte[] appearance_tracker { get; set; }

        [ProtoBuf.ProtoMember(20)]
        public byte[] story_progression_tracker { get; set; }
    }

    #region Family Relation
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class FamilyRelation
    {
        [ProtoBuf.ProtoMember(1)]
        public RelationshipIndex relation_type { get; set; }

        /// <summary>
        /// sim_id uses the default varint, so a large 64-bit id can take up to 10 bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public UInt64 sim_id { get; set; }

        public override string ToString()
        {
            // Prints the sim id as 16 zero-padded lowercase hex digits, e.g. 255 shows as
            // 0x00000000000000ff.
            return string.Format("type: {0}, sim_id: 0x{1:x16}", relation_type, sim_id);
        }
    };
    #endregion //Family Relation

    #region Royalty Tracker Persistence
    /// <summary>
    /// Holds the royalties list; each Royalty pairs a type and guid with a localized name, a float
    /// multiplier and a whole-number payment.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class PersistableRoyaltyTracker
    {
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [ProtoBuf.ProtoContract]
        public class Royalty
        {
            [ProtoBuf.ProtoMember(1)]
            public UInt32 royalty_type { get; set; }
            [ProtoBuf.ProtoMember(2)]
            public UInt64 royalty_guid64 { get; set; }
            /// <summary>
            /// Nested LocalizedString message; null when field 3 is absent.
            /// </summary>
            [ProtoBuf.ProtoMember(3)]
            public LocalizedString entry_name { get; set; }
            [ProtoBuf.ProtoMember(4)]
            public float multiplier { get; set; }
            /// <summary>
            /// Payment is kept as an unsigned whole number, while multiplier is a float.
            /// </summary>
            [ProtoBuf.ProtoMember(5)]
            public UInt32 current_payment { get; set; }
        };

        [ProtoBuf.ProtoMember(1)]
        public List<Royalty> royalties { get; set; }

    };
    #endregion // Royalty Tracker Persistence

    #region Career Events

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class CareerEventManagerData
    {
        [ProtoBuf.ProtoMember(1)]
        public List<CareerEventData> career_events { get; set; }
        /// <summary>
        /// Nested SituationSeedData message; null when field 2 is absent.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public Persistence.SituationPersistence.SituationSeedData scorable_situation_seed { get; set; }
    };

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class DetectiveCareerData
    {
        /// <summary>
        /// Signed ids use the default varint, so a negative id such as -1 takes 10 bytes, while a
        /// small positive id takes one.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public Int64 active_criminal_sim_id { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public Int64 crime_scene_event_id { get; set; }
        /// <summary>
        /// Packed lists of signed ids; the used and unused lists share the same encoding.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsPacked = true)]
        public List<Int64> unused_clue_ids { get; set; }
        [ProtoBuf.ProtoMember(4, IsPacked = true)]
        public List<Int64> used_clue_ids { get; set; }
        /// <summary>
        /// A signed count of minutes, kept apart from the other time fields and not converted to
        /// them.
        /// </summary>
        [ProtoBuf.ProtoMember(5)]
        public Int64 case_start_time_in_minutes { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class CareerEventCooldown
    {
        /// <summary>
        /// career_event_id is Int64 here, while CareerEventData stores its career_event_id as
        /// UInt32 at field 1.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public Int64 career_event_id { get; set; }
        /// <summary>
        /// Stored as a signed 32-bit day number.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public Int32 day { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class CareerEventData
    {
        [ProtoBuf.ProtoMember(1)]
        public UInt32 career_event_id { get; set; }
        /// <summary>
        /// Signed, like zone_id in PersistableSimCareer.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public Int64 required_zone_id { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public UInt32 event_situation_id { get; set; }
        /// <summary>
        /// state is a plain uint varint, and this type does not limit its values.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        public UInt32 state { get; set; }
    }

    #endregion //Career Events
}
