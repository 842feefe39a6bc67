/*
 * Records one source location as a function, a file name and a line number, all optional.
 * ErrorFeedback holds the same three values under other tags (3, 4 and 5 there, 1, 2 and 3 here),
 * so the two messages are not wire-compatible.
 */
namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class SourceFunctionFileLine : ProtoBuffer.Serialization.ProtoMessageBase<SourceFunctionFileLine> {
        // Methods
        public SourceFunctionFileLine() {
        }

        // Properties
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint Linenumber { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string Filename { get; set; }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string Function { get; set; }
    }
}
