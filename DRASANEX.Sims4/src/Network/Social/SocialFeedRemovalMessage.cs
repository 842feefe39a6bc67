/*
 * Declares a protobuf message with a single byte-array FeedId under tag 1, null by default.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Exchange;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialFeedRemovalMessage : ProtoMessageBase<SocialFeedRemovalMessage> {

        [ProtoMember(1, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] FeedId { get; set; }
    }
}
