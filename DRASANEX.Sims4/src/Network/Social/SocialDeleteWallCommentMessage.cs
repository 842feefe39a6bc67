/*
 * Declares a protobuf message that names a wall comment by owner Nucleusid, GalleryId and Uuid.
 * Both ids after Nucleusid are raw byte arrays, not strings.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialDeleteWallCommentMessage : ProtoMessageBase<SocialDeleteWallCommentMessage> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Nucleusid { get; set; }

        [ProtoMember(2, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] GalleryId { get; set; }

        [ProtoMember(3, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] Uuid { get; set; }
    }
}
