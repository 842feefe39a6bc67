/*
 * Declares a protobuf message for a feed entry held as raw bytes. FeedId and Data are byte arrays,
 * and CountOverride is a 64-bit count that defaults to zero.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialFeedItemUnserializedMessage : ProtoMessageBase<SocialFeedItemUnserializedMessage> {

        [ProtoMember(1, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] FeedId { get; set; }

        [ProtoMember(2, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] Data { get; set; }

        [ProtoMember(3, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong CountOverride { get; set; }
    }
}
