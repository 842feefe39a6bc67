/*
 * Wraps a repeated list of TravelGroupData entries under tag 1, so a set of travel groups
 * serializes as one message.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class TravelGroupList : ProtoBuffer.Serialization.ProtoMessageBase<TravelGroupList> {
        // Methods
        public TravelGroupList() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public TravelGroupData[] TravelGroups { get; set; }
    }
}
