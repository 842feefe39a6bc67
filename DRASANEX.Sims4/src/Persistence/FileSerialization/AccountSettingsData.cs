/*
 * Wraps a single required string as a protobuf message, so account settings travel as one text
 * payload under field tag 1.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class AccountSettingsData : ProtoBuffer.Serialization.ProtoMessageBase<AccountSettingsData> {
        // Methods
        public AccountSettingsData() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.String, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public string Data { get; set; }
    }
}
