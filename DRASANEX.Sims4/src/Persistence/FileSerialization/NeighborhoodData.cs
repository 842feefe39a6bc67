/*
 * Describes one neighborhood as a protobuf message: identity and ownership IDs, text fields, room
 * counts, and repeated lists of lots, households, NPC households and street data. No member is
 * marked required, so every field may be absent.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class NeighborhoodData : ProtoBuffer.Serialization.ProtoMessageBase<NeighborhoodData> {
        // Methods
        public NeighborhoodData() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(11, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint BedroomCount { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(12, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint BathroomCount { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, ProtoBuffer.Serialization.ValueTypes.Message), System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.GameplayNeighborhoodData GameplayData { get; set; }
        /// <summary>
        /// Households (tag 7) and NpcHouseholds (tag 8) share the HouseholdAccountPair type. The
        /// tag, not the IsNpc flag inside each pair, decides which list an entry lands in.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public HouseholdAccountPair[] Households { get; set; }
        /// <summary>
        /// Lots holds one LotOwnerInfo per tag-5 entry, and each entry must carry its own required
        /// LotDescriptionId.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public LotOwnerInfo[] Lots { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public HouseholdAccountPair[] NpcHouseholds { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong NeighborhoodId { get; set; }
        /// <summary>
        /// Each StreetInfoData entry carries a world ID, map overlay IDs and eco-footprint values.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(13, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public StreetInfoData[] StreetData { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0)]
        public ulong OwnerId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong RegionId { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(10, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string Description { get; set; }
        /// <summary>
        /// Permissions is an unsigned 32-bit varint whose bits are not interpreted in this class.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint Permissions { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string Name { get; set; }
    }
}
