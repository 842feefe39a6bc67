/*
 * Defines the message for one household tied to an account. Each property is bound by a
 * ProtoMember attribute to a fixed field number and wire type, and the class derives from
 * ProtoMessageBase<AccountFamilyData>. The same object also serves as an IHouseholdData through
 * explicit interface members. These read and write the message properties directly, so the
 * interface view and the message share one set of values with nothing copied. Nested payloads such
 * as sims, inventory, rewards and gameplay data are other message types carried as embedded
 * fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    /// <summary>
    /// Field numbers, not the order of properties, identify each value on the wire, so renumbering
    /// or reusing one breaks reading data written with the old number.
    /// </summary>
    public class AccountFamilyData : ProtoMessageBase<AccountFamilyData>, DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData {
        /// <summary>
        /// AccountId is the only Required field here; every other single-valued field carries a
        /// DefaultValue, and Sims is repeated.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong AccountId { get; set; }
        [DefaultValue(0)]
        [ProtoMember(2, ValueTypes.UInt64)]
        public ulong FamilyId { get; set; }
        [DefaultValue(null)]
        [ProtoMember(3, ValueTypes.String)]
        public string FamilyName { get; set; }
        [DefaultValue(0)]
        [ProtoMember(4, ValueTypes.UInt64)]
        public ulong Money { get; set; }
        [DefaultValue(false)]
        [ProtoMember(5, ValueTypes.Bool)]
        public bool Dirty { get; set; }
        /// <summary>
        /// Repeated message field: each SimData is written as its own embedded entry under field 6,
        /// and this same array is what the IHouseholdData Sims member returns.
        /// </summary>
        [ProtoMember(6, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.FileSerialization.SimData[] Sims { get; set; }
        [DefaultValue(0)]
        [ProtoMember(7, ValueTypes.UInt32)]
        public uint ResponseCode { get; set; }
        [DefaultValue(0)]
        [ProtoMember(8, ValueTypes.UInt64)]
        public ulong FamilyZoneId { get; set; }
        [DefaultValue(false)]
        [ProtoMember(9, ValueTypes.Bool)]
        public bool IsNpc { get; set; }
        [DefaultValue(false)]
        [ProtoMember(10, ValueTypes.Bool)]
        public bool IsNew { get; set; }
        [DefaultValue(null)]
        [ProtoMember(11, ValueTypes.String)]
        public string Description { get; set; }
        /// <summary>
        /// Declared here but numbered 19, after ModifierString (18); where a property sits in the
        /// class has no effect on its encoding.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(19, ValueTypes.String)]
        public string HashtagDescription { get; set; }
        [DefaultValue(null)]
        [ProtoMember(12, ValueTypes.Message)]
        public DRASANEX.Sims4.Persistence.FileSerialization.ObjectList Inventory { get; set; }
        [DefaultValue(0)]
        [ProtoMember(13, ValueTypes.UInt64)]
        public ulong LastModifiedTime { get; set; }
        [DefaultValue(0)]
        [ProtoMember(14, ValueTypes.UInt64)]
        public ulong OriginalCreatorId { get; set; }
        [DefaultValue(null)]
        [ProtoMember(15, ValueTypes.String)]
        public string OriginalCreatorString { get; set; }
        [DefaultValue(null)]
        [ProtoMember(16, ValueTypes.Bytes)]
        public byte[] OriginalCreatorUuid { get; set; }
        [DefaultValue(0)]
        [ProtoMember(17, ValueTypes.UInt64)]
        public ulong ModifierId { get; set; }
        [DefaultValue(null)]
        [ProtoMember(18, ValueTypes.String)]
        public string ModifierString { get; set; }
        [DefaultValue(false)]
        [ProtoMember(20, ValueTypes.Bool)]
        public bool Hidden { get; set; }
        [DefaultValue(null)]
        [ProtoMember(21, ValueTypes.Message)]
        public DRASANEX.Sims4.Persistence.FileSerialization.RewardPartList RewardInventory { get; set; }
        [DefaultValue(0)]
        [ProtoMember(22, ValueTypes.UInt64)]
        public ulong StarterRefId { get; set; }
        [DefaultValue(false)]
        [ProtoMember(24, ValueTypes.Bool)]
        public bool IsPlayerProtected { get; set; }
        [DefaultValue(false)]
        [ProtoMember(25, ValueTypes.Bool)]
        public bool PetRemoved { get; set; }
        /// <summary>
        /// Fixed64 encodes this ID as exactly eight bytes instead of a varint, so large values cost
        /// no more space than small ones; both ends must agree on this wire type.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(26, ValueTypes.Fixed64)]
        public ulong PremadeHouseholdTemplateId { get; set; }
        /// <summary>
        /// DefaultValue(0) stands for the ExchangeItemPlatform value whose underlying number is 0.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(27, ValueTypes.Enum)]
        public DRASANEX.Sims4.Network.Consts.ExchangeItemPlatform OriginalCreatorPlatform { get; set; }
        [DefaultValue(null)]
        [ProtoMember(28, ValueTypes.String)]
        public string OriginalCreatorPlatformName { get; set; }
        [DefaultValue(0)]
        [ProtoMember(29, ValueTypes.UInt64)]
        public ulong OriginalCreatorPlatformId { get; set; }
        [DefaultValue(0)]
        [ProtoMember(30, ValueTypes.Enum)]
        public DRASANEX.Sims4.Network.Consts.ExchangeItemPlatform ModifierPlatform { get; set; }
        [DefaultValue(null)]
        [ProtoMember(31, ValueTypes.String)]
        public string ModifierPlatformName { get; set; }
        [DefaultValue(0)]
        [ProtoMember(32, ValueTypes.UInt64)]
        public ulong ModifierPlatformId { get; set; }
        [DefaultValue(null)]
        [ProtoMember(33, ValueTypes.Message)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayHouseholdData GameplayData { get; set; }
        /// <summary>
        /// Explicit interface members are visible only through an IHouseholdData reference, and
        /// each forwards straight to a message property, so setting HouseholdId changes FamilyId
        /// and what is serialized as field 2.
        /// </summary>
        ulong DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.HouseholdId {
            get => FamilyId;
            set => FamilyId = value;
        }
        string DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.Name {
            get => FamilyName;
            set => FamilyName = value;
        }
        ulong DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.HomeZone {
            get => FamilyZoneId;
            set => FamilyZoneId = value;
        }
        /// <summary>
        /// CreationTime is backed by LastModifiedTime (field 13), so writing either one overwrites
        /// the other.
        /// </summary>
        ulong DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.CreationTime {
            get => LastModifiedTime;
            set => LastModifiedTime = value;
        }
        ulong DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.CreatorId {
            get => OriginalCreatorId;
            set => OriginalCreatorId = value;
        }
        string DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.CreatorName {
            get => OriginalCreatorString;
            set => OriginalCreatorString = value;
        }
        byte[] DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.CreatorUuid {
            get => OriginalCreatorUuid;
            set => OriginalCreatorUuid = value;
        }
        string DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.ModifierName {
            get => ModifierString;
            set => ModifierString = value;
        }
        /// <summary>
        /// IsUnplayed reads and writes IsNew (field 10).
        /// </summary>
        bool DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.IsUnplayed {
            get => IsNew;
            set => IsNew = value;
        }
        /// <summary>
        /// The interface exposes sims as object: the getter returns the SimData[] itself and the
        /// setter casts, so null is accepted but any value that is not a SimData[] throws
        /// InvalidCastException.
        /// </summary>
        System.Object DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.Sims {
            get => (System.Object) Sims;
            set => Sims = (DRASANEX.Sims4.Persistence.FileSerialization.SimData[]) value;
        }
    }
}
