/*
 * Declares a protobuf message with five fields: two 64-bit ids, two strings and a 64-bit
 * ReplyProxyId. The numeric fields default to zero and the strings default to null.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialFriendListRequestMessage : ProtoMessageBase<SocialFriendListRequestMessage> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong AccountId { get; set; }

        [ProtoMember(2, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong FriendId { get; set; }

        [ProtoMember(3, ValueTypes.String)]
        [DefaultValue(null)]
        public string AddressStr { get; set; }

        [ProtoMember(4, ValueTypes.String)]
        [DefaultValue(null)]
        public string ObjectStr { get; set; }

        [ProtoMember(5, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong ReplyProxyId { get; set; }
    }
}
