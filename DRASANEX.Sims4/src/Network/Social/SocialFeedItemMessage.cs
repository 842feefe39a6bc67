/*
 * Declares the protobuf message for one social feed entry, keyed by a byte-array FeedId and typed
 * by the SocialFeedItemType enum. It nests a TrayMetadata message and a SocialFollowersMessage. It
 * also carries the 64-bit ids and persona strings of an owner and a follower, a count and a
 * boolean flag.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Exchange;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialFeedItemMessage : ProtoMessageBase<SocialFeedItemMessage> {

        [ProtoMember(1, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] FeedId { get; set; }

        [ProtoMember(2, ValueTypes.EnumType)]
        [DefaultValue(0)]
        public SocialFeedItemType FeedType { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public TrayMetadata Metadata { get; set; }

        [ProtoMember(4, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Nucleusid { get; set; }

        [ProtoMember(5, ValueTypes.String)]
        [DefaultValue(null)]
        public string Persona { get; set; }

        /// <summary>
        /// Quantity is an unsigned 64-bit count with zero as its declared default.
        /// </summary>
        [ProtoMember(6, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Quantity { get; set; }

        [ProtoMember(7, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong FollowerNucleusid { get; set; }

        [ProtoMember(8, ValueTypes.String)]
        [DefaultValue(null)]
        public string FollowerPersona { get; set; }

        /// <summary>
        /// FollowersBlob nests a SocialFollowersMessage, which in turn holds only a repeated list
        /// of raw byte arrays.
        /// </summary>
        [ProtoMember(9, ValueTypes.Message)]
        [DefaultValue(null)]
        public SocialFollowersMessage FollowersBlob { get; set; }

        [ProtoMember(10, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsLorroliaCurated { get; set; }
    }
}
