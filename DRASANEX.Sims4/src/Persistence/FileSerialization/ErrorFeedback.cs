/*
 * Describes one failure as a protobuf message: a required failure code, an optional source
 * location (function, file, line, element name) and two numeric error values. Field tags, not
 * declaration order, fix the wire layout.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class ErrorFeedback : ProtoBuffer.Serialization.ProtoMessageBase<ErrorFeedback> {
        // Methods
        public ErrorFeedback() {
            // DefaultValueAttribute is only metadata and assigns nothing, so the constructor sets
            // None itself to make a new instance hold its declared default.
            FailureCode = ActionFailureCodes.None;
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string Function { get; set; }
        /// <summary>
        /// Tags 5, 6 and 7 are varint-encoded unsigned values, each with a declared default of 0.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint LastError { get; set; }
        /// <summary>
        /// FailureCode is the only required member and is carried as an enum under tag 1.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Enum, Kind=ProtoBuffer.Serialization.LabelKinds.Required), System.ComponentModel.DefaultValue(ActionFailureCodes.None)]
        public ActionFailureCodes FailureCode { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string ElementName { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint Linenumber { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string Filename { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint SystemErrorCode { get; set; }
    }
}
