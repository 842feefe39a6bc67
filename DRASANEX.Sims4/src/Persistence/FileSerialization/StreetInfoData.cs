/*
 * Holds per-world street state: a packed list of map overlay IDs, an eco-footprint state, and the
 * state's normalized progress and delta, both stored as 32-bit floats.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class StreetInfoData : ProtoBuffer.Serialization.ProtoMessageBase<StreetInfoData> {
        // Methods
        public StreetInfoData() {
            // DefaultValueAttribute is metadata only, so the constructor assigns Neutral itself.
            // Without it a new instance would hold the enum's zero value.
            EcoFootprintState = DRASANEX.Sims4.Persistence.GameplaySaveData.EcoFootprintStateType.Neutral;
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64), System.ComponentModel.DefaultValue(0f)]
        public ulong WorldId { get; set; }
        /// <summary>
        /// MapOverlays is packed: its uint IDs are written as one length-prefixed varint block
        /// under tag 2.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public uint[] MapOverlays { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Enum), System.ComponentModel.DefaultValue(DRASANEX.Sims4.Persistence.GameplaySaveData.EcoFootprintStateType.Neutral)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.EcoFootprintStateType EcoFootprintState { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0f)]
        public float NormalizedEcoFootprintStateProgress { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.Float), System.ComponentModel.DefaultValue(0f)]
        public float EcoFootprintDelta { get; set; }
    }
}
