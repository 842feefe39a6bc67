/*
 * Describes one saved sim as a protobuf-net message: ids for sim, zone, world and household, names
 * and name keys, gender and age, appearance and voice, money, outfits, mood, and several opaque
 * byte blobs. Protobuf-net matches fields by ProtoMember number, not by property name or order.
 * Renaming a property is therefore harmless, but renumbering a tag makes existing data land in the
 * wrong property or be dropped. Nested messages such as OutfitList and GeneticData are encoded
 * inside the same record, and any left null are not written.
 */
using ProtoBuf;
using Sims4.UserData.Network;
using Sims4.UserData.Persistence.Outfits;
using Sims4.UserData.Simulation;
using System;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.FileSerialization
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SimData
    {
        [ProtoMember(1)]
        public ulong SimId { get; set; }
        [ProtoMember(2)]
        public ulong ZoneId { get; set; }
        [ProtoMember(3)]
        public uint WorldId { get; set; }
        [ProtoMember(4)]
        public ulong HouseholdId { get; set; }
        [ProtoMember(5)]
        public string FirstName { get; set; }
        [ProtoMember(6)]
        public string LastName { get; set; }
        [ProtoMember(7)]
        public SimGender Gender { get; set; }
        [ProtoMember(8)]
        public SimAge Age { get; set; }
        [ProtoMember(9)]
        public float VoicePitch { get; set; }
        [ProtoMember(10)]
        public ulong SkinTone { get; set; }
        [ProtoMember(11)]
        public uint VoiceActor { get; set; }
        [ProtoMember(12)]
        public string Physique { get; set; }
        [ProtoMember(13)]
        public float AgeProgress { get; set; }
        [ProtoMember(14)]
        public uint DeprecatedMoney { get; set; }
        [ProtoMember(15)]
        public ulong SignificantOther { get; set; }
        /// <summary>
        /// Tag 16 is left unused here, so the numbering jumps from 15 to 17; a tag-16 field in
        /// incoming data maps to no property.
        /// </summary>
        [ProtoMember(17)]
        public byte[] DeprecatedAttributes { get; set; }
        [ProtoMember(18)]
        public BlobSimFacialCustomizationData FacialAttr { get; set; }
        [ProtoMember(19)]
        public ulong Created { get; set; }
        /// <summary>
        /// Inventory, DeprecatedAttributes, interaction_state, zone_time_stamp and gameplay_data
        /// are raw byte arrays carried through as-is; this class does not parse their contents.
        /// </summary>
        [ProtoMember(20)]
        public byte[] Inventory { get; set; }
        [ProtoMember(21)]
        public OutfitList Outfits { get; set; }
        [ProtoMember(22)]
        public string HouseholdName { get; set; }
        [ProtoMember(23)]
        public ulong NucleusId { get; set; }
        [ProtoMember(24)]
        public string Persona { get; set; }
        [ProtoMember(25)]
        public string ZoneName { get; set; }
        /// <summary>
        /// Tag 26 is likewise unused. Money is a ulong while DeprecatedMoney (tag 14) is a uint;
        /// they are separate fields, and nothing here copies one into the other.
        /// </summary>
        [ProtoMember(27)]
        public ulong Money { get; set; }
        /// <summary>
        /// GeneticData holds its own facial data, physique, voice pitch and voice actor alongside
        /// the top-level ones; this class does not keep the two sets in step.
        /// </summary>
        [ProtoMember(28)]
        public GeneticData GeneticData { get; set; }
        [ProtoMember(29)]
        public uint Flags { get; set; }
        [ProtoMember(30)]
        public PersistableSimInfoAttributes Attributes { get; set; }
        [ProtoMember(31)]
        public uint Revision { get; set; }
        [ProtoMember(32)]
        public LotCoord Location { get; set; }
        [ProtoMember(33)]
        public uint DeprecatedChangeNumber { get; set; }
        [ProtoMember(34)]
        public ulong PrimaryAspiration { get; set; }
        [ProtoMember(35)]
        public ulong last_instantiated_time { get; set; }
        [ProtoMember(36)]
        public ulong additional_bonus_days { get; set; }
        [ProtoMember(37)]
        public byte[] interaction_state { get; set; }
        [ProtoMember(38)]
        public uint current_outfit_type { get; set; }
        [ProtoMember(39)]
        public uint current_outfit_index { get; set; }
        [ProtoMember(40)]
        public bool fix_relationship { get; set; }
        [ProtoMember(41)]
        public ulong current_mood { get; set; }
        [ProtoMember(42)]
        public uint current_mood_intensity { get; set; }
        [ProtoMember(43)]
        public byte[] zone_time_stamp { get; set; }
        [ProtoMember(44)]
        public uint whim_bucks { get; set; }
        [ProtoMember(45)]
        public uint level { get; set; }
        [ProtoMember(46)]
        public ulong inventory_value { get; set; }
        [ProtoMember(47)]
        public byte[] gameplay_data { get; set; }
        [ProtoMember(48)]
        public float pregnancy_progress { get; set; }
        [ProtoMember(49)]
        public uint full_name_key { get; set; }
        [ProtoMember(50)]
        public uint last_inzone_outfit_type { get; set; }
        [ProtoMember(51)]
        public uint last_inzone_outfit_index { get; set; }
        /// <summary>
        /// The enum is written as its integer value, so the stored number, not the member name, is
        /// what persists.
        /// </summary>
        [ProtoMember(52)]
        public SimData.SimCreationPath sim_creation_path { get; set; }
        [ProtoMember(53)]
        public float initial_fitness_value { get; set; }
        [ProtoMember(54)]
        public ulong voice_effect { get; set; }
        [ProtoMember(55)]
        public uint first_name_key { get; set; }
        [ProtoMember(56)]
        public uint last_name_key { get; set; }
        [ProtoMember(57)]
        public uint generation { get; set; }
        [ProtoMember(58)]
        public uint previous_outfit_type { get; set; }
        [ProtoMember(59)]
        public uint previous_outfit_index { get; set; }
        [ProtoMember(60)]
        public uint reserved_var { get; set; }
        [ProtoMember(61)]
        public uint sim_lod { get; set; }

        /// <summary>
        /// Values run None = 0, Init = 1, Reentry_AddSim = 2, Gallery = 3, Pre_Made = 4 and Cloned
        /// = 5 by declaration order. Inserting or reordering members shifts these numbers and
        /// changes how stored values read back, while appending at the end keeps them.
        /// </summary>
        public enum SimCreationPath
        {
            None,
            Init,
            Reentry_AddSim,
            Gallery,
            Pre_Made,
            Cloned,
        }
    }
}
