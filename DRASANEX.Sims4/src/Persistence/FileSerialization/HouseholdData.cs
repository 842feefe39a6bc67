/*
 * Stores one household as a protobuf message that also implements IHouseholdData. Only HouseholdId
 * (tag 2) is required. Every other scalar or message member declares a default of 0, false or
 * null, and CasInventory is a packed repeated list. The Sims list is reachable in two ways: as the
 * typed public IdList property, and through the interface as an untyped object backed by that same
 * property, so a write through either view changes the same value.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    /// <summary>
    /// Tags 1 through 33 are all taken except 7 and 8. A tag must never be given to two members,
    /// and a member's tag and value type must stay fixed for existing data to read back.
    /// </summary>
    public class HouseholdData : ProtoBuffer.Serialization.ProtoMessageBase<HouseholdData>, DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData {
        // Methods
        public HouseholdData() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong AccountId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(31, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool IsPlayer { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(14, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool IsUnplayed { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(16, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayHouseholdData GameplayData { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(26, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool Hidden { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public ObjectList Inventory { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong HouseholdId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong HomeZone { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong Money { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong LastPlayedSimId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(10, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong CreationTime { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(12, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.S4Common.IdList OwnedLots { get; set; }
        /// <summary>
        /// CasInventory is packed: all its IDs are written as one length-prefixed block of varints
        /// under tag 17, not as one tag per element.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(17, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] CasInventory { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(13, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint InstancedObjectCount { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(15, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint Revision { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(18, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string Description { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(19, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong LastModifiedTime { get; set; }
        /// <summary>
        /// Creator and modifier are stored as separate ID and name pairs, tags 20–21 for the
        /// creator and 23–24 for the modifier.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(20, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong CreatorId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(21, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string CreatorName { get; set; }
        /// <summary>
        /// CreatorUuid is kept as raw bytes under tag 22 and is not interpreted in this class.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(22, ProtoBuffer.Serialization.ValueTypes.Bytes), System.ComponentModel.DefaultValue(null)]
        public byte[] CreatorUuid { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(23, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong ModifierId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(24, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string ModifierName { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(25, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public RewardPartList RewardInventory { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(27, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool CheatsEnabled { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(28, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool NeedsWelcomeWagon { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(29, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong PremadeHouseholdId { get; set; }
        /// <summary>
        /// OwnedLots, PendingUrnstones and Sims all use the IdList message type, each under its own
        /// tag (12, 30 and 11).
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(30, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.S4Common.IdList PendingUrnstones { get; set; }

        /// <summary>
        /// Explicit interface implementation: IHouseholdData sees Sims as an object. The getter
        /// returns the public Sims property, and the setter casts the value back to IdList.
        /// Assigning a value of any other type throws InvalidCastException before the assignment,
        /// which leaves Sims unchanged.
        /// </summary>
        object DRASANEX.Sims4.Interfaces.Persistence.IHouseholdData.Sims {
            get {
                return Sims;
            }
            set {
                Sims = (DRASANEX.Sims4.S4Common.IdList)value;
            }
        }

        /// <summary>
        /// PremadeHouseholdTemplateId is Fixed64, while PremadeHouseholdId (tag 29) is a varint.
        /// They are two separate fields.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(32, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong PremadeHouseholdTemplateId { get; set; }
        /// <summary>
        /// Sims is the storage behind the interface property above and is serialized under tag 11.
        /// The interface view has no ProtoMember attribute of its own.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(11, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.S4Common.IdList Sims { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(33, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public ScenarioData ScenarioData { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string Name { get; set; }
    }
}
