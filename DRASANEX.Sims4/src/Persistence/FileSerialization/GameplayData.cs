/*
 * Holds save-wide gameplay state: a repeated list of premade lot statuses under tag 1 and an
 * unsigned daily count of created sim infos under tag 2, defaulting to 0.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class GameplayData : ProtoBuffer.Serialization.ProtoMessageBase<GameplayData> {
        // Methods
        public GameplayData() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.GameplaySaveData.PremadeLotStatus[] PremadeLotStatus { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint DailySimInfoCreationCount { get; set; }
    }
}
