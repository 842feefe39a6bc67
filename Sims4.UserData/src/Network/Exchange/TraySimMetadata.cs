/*
 * Describes one sim of a tray household as a protobuf contract: name, id, gender, age, species,
 * aspiration id, trait and genealogy trackers, relationships, and web-facing trait and aspiration
 * text. ToString builds a one-line label for debugger and property-grid views.
 */
using ProtoBuf;
using Sims4.UserData.Persistence;
using Sims4.UserData.Simulation;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Network.Exchange
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TraySimMetadata
    {
        [ProtoMember(1)]
        public PersistableTraitTracker TraitTracker { get; set; }

        [ProtoMember(2)]
        public PersistableGenealogyTracker GenealogyTracker { get; set; }

        [ProtoMember(3)]
        public string FirstName { get; set; }

        [ProtoMember(4)]
        public string LastName { get; set; }

        [ProtoMember(5)]
        public ulong Id { get; set; }

        [ProtoMember(6)]
        public SimGender Gender { get; set; }

        [ProtoMember(7)]
        public ulong AspirationId { get; set; }

        [ProtoMember(8)]
        public List<FamilyRelation> SimRelationships { get; set; }

        [ProtoMember(9)]
        public SimAge Age { get; set; }

        [ProtoMember(10)]
        public WebTraitTracker WebTraitTracker { get; set; }

        [ProtoMember(11)]
        public WebAspirationInfo WebAspirationInfo { get; set; }

		/// <summary>
		/// With DefaultValue(0), protobuf-net omits the field when it is 0, so readers see 0 both
		/// when it was 0 and when it was never written.
		/// </summary>
		[ProtoMember(12), DefaultValue(0)]
		public uint Species { get; set; }

		/// <summary>
		/// A false value is not written, for the same DefaultValue reason as Species.
		/// </summary>
		[ProtoMember(13), DefaultValue(false)]
		public bool IsCustomGender { get; set; }

        public override string ToString()
        {
            // Id is padded to 16 lowercase hex digits, e.g. 255 gives "0x00000000000000ff"; a null
            // first or last name concatenates as an empty string.
            string sdata = FirstName + " " + LastName + ", 0x" + Id.ToString("x16") + ", gender: " + Gender + ", age: " + Age;

            return sdata;
        }
    }
}
