/*
 * Collects the outcome of a persistence action: a required response code, the action that produced
 * it, and repeated lists of ErrorFeedback entries and source locations. Each array element is
 * written as its own nested message, under tag 2 for errors and tag 4 for source lines.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class FeedbackContext : ProtoBuffer.Serialization.ProtoMessageBase<FeedbackContext> {
        // Methods
        public FeedbackContext() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public uint ActionResponseCode { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public ErrorFeedback[] ErrorList { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public SourceFunctionFileLine[] SourceLines { get; set; }
        /// <summary>
        /// SourceAction declares 0 as its default, so the default is whichever PersistenceActions
        /// member has the numeric value 0.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Enum), System.ComponentModel.DefaultValue(0)]
        public PersistenceActions SourceAction { get; set; }
    }
}
