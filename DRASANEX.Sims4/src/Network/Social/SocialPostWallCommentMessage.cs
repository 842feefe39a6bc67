/*
 * Declares a protobuf message that posts one comment to a wall. It names the wall by a 64-bit
 * Nucleusid and a byte-array GalleryId and nests the comment as a SocialWallCommentMessage.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialPostWallCommentMessage : ProtoMessageBase<SocialPostWallCommentMessage> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Nucleusid { get; set; }

        [ProtoMember(2, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] GalleryId { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public SocialWallCommentMessage Message { get; set; }
    }
}
