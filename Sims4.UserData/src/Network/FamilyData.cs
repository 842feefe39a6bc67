/*
 * Defines the protobuf contracts for a family's account record. FamilyData wraps one
 * AccountFamilyData with last-played pointers (index, sim id, sim time) and a home zone id.
 * AccountFamilyData holds the account and family ids, name, money, the sims as SimData entries,
 * creator and modifier credits, inventory bytes and a reward inventory.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using Sims4.UserData.Persistence.FileSerialization;

namespace Sims4.UserData.Network
{
    [ProtoContract]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class FamilyData
    {
        [ProtoMember(1)]
        public AccountFamilyData FamilyAccount { get; set; }

        [ProtoMember(2)]
        public ulong LastplayedIdx { get; set; }

        [ProtoMember(3)]
        public ulong LastplayedSimid { get; set; }

        [ProtoMember(4)]
        public float LastplayedSimtime { get; set; }

        [ProtoMember(5)]
        public ulong HomezoneId { get; set; }
    }

    [ProtoContract]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class AccountFamilyData
    {
        /// <summary>
        /// protobuf-net builds instances through this parameterless constructor, then assigns each
        /// field it finds.
        /// </summary>
        public AccountFamilyData()
        {
        }

        [ProtoMember(1)]
        public ulong Accountid { get; set; }

        [ProtoMember(2)]
        public ulong Familyid { get; set; }

        [ProtoMember(3)]
        public string Familyname { get; set; }

        /// <summary>
        /// Money is unsigned, so it cannot hold a negative balance.
        /// </summary>
        [ProtoMember(4)]
        public ulong Money { get; set; }

        [ProtoMember(5)]
        public bool Dirty { get; set; }

        [ProtoMember(6)]
        public List<SimData> Sim { get; set; }

        [ProtoMember(7)]
        public uint Responsecode { get; set; }

        [ProtoMember(8)]
        public ulong Familyzoneid { get; set; }

        [ProtoMember(9)]
        public bool IsNpc { get; set; }

        [ProtoMember(10)]
        public bool IsNew { get; set; }

        [ProtoMember(11)]
        public string Description { get; set; }

        /// <summary>
        /// Tag 19 is declared between tags 11 and 12; the field number, not its place in the
        /// source, identifies the field on the wire, so renumbering breaks stored data while
        /// reordering does not.
        /// </summary>
        [ProtoMember(19)]
        public string HashtagDescription { get; set; }

        /// <summary>
        /// Inventory stays opaque bytes here; this class does not parse it.
        /// </summary>
        [ProtoMember(12)]
        public byte[] Inventory { get; set; }

        [ProtoMember(13)]
        public ulong LastModifiedTime { get; set; }

        [ProtoMember(14)]
        public ulong OriginalCreatorId { get; set; }

        [ProtoMember(15)]
        public string OriginalCreatorString { get; set; }

        [ProtoMember(16)]
        public byte[] OriginalCreatorUuid { get; set; }

        [ProtoMember(17)]
        public ulong ModifierId { get; set; }

        [ProtoMember(18)]
        public string ModifierString { get; set; }

        [ProtoMember(20)]
        public bool Hidden { get; set; }

		[ProtoMember(21)]
		public RewardPartList RewardInventory { get; set; }
    }
}
