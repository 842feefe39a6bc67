/*
 * Carries the reply to a social operation: a numeric error code, the operation type as an enum,
 * and two optional byte arrays.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Social {
public class SocialGenericResponse : ProtoMessageBase<SocialGenericResponse> {

    [ProtoMember(1, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint Error { get; set; }

    [ProtoMember(2, ValueTypes.ENUM)]
    [System.ComponentModel.DefaultValue(0)]
    public Consts.SocialOpTypes MessageType { get; set; }

    /// <summary>
    /// Kept as raw bytes rather than text, so no character encoding is applied to these
    /// identifiers.
    /// </summary>
    [ProtoMember(3, ValueTypes.BYTES)]
    [System.ComponentModel.DefaultValue(null)]
    public byte [] PostId { get; set; }

    [ProtoMember(4, ValueTypes.BYTES)]
    [System.ComponentModel.DefaultValue(null)]
    public byte [] PostParentId { get; set; }

}
}
