/*
 * Declares a protobuf message that carries an error: a numeric code under tag 1 and an optional
 * text description under tag 2.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class OriginErrorMessage : ProtoMessageBase<OriginErrorMessage> {

        [ProtoMember(1, ValueTypes.Uint32)]
        [DefaultValue(0)]
        public uint ErrorCode { get; set; }

        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue(null)]
        public string ErrorMessage { get; set; }
    }
}
