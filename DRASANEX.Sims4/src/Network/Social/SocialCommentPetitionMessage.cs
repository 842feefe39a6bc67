/*
 * Declares a protobuf message that identifies a comment by three fields under tags 1 to 3: a
 * 64-bit Nucleusid, a Commentid and a string CommentKey.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialCommentPetitionMessage : ProtoMessageBase<SocialCommentPetitionMessage> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Nucleusid { get; set; }

        /// <summary>
        /// Commentid is a raw byte array rather than a number or string, with null as its declared
        /// default.
        /// </summary>
        [ProtoMember(2, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] Commentid { get; set; }

        [ProtoMember(3, ValueTypes.String)]
        [DefaultValue(null)]
        public string CommentKey { get; set; }
    }
}
