/*
 * Declares the protobuf message for one wall comment: a byte-array Uuid, a 64-bit AuthorId, the
 * author's persona string and the comment text. The post and get wall comment messages nest it.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialWallCommentMessage : ProtoMessageBase<SocialWallCommentMessage> {

        [ProtoMember(1, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] Uuid { get; set; }

        [ProtoMember(2, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong AuthorId { get; set; }

        [ProtoMember(3, ValueTypes.String)]
        [DefaultValue(null)]
        public string AuthorPersona { get; set; }

        [ProtoMember(4, ValueTypes.String)]
        [DefaultValue(null)]
        public string Message { get; set; }
    }
}
