/*
 * Declares a protobuf message, marked with ObsoleteAttribute, that lists an owner's feed
 * subscriptions. The outer message holds an owner SocialId and a repeated array of
 * SubscriptionObject. Each SubscriptionObject carries a name, a SocialId and a nested
 * SubscriptionFlags message.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social
{
    [Obsolete("Removed 2020-08-03")]
    public class SocialFeedSubMessage : ProtoMessageBase<SocialFeedSubMessage>
    {

        [ProtoMember(1, ValueTypes.Message)]
        [DefaultValue(null)]
        public SocialId OwnerId { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SubscriptionObject[] Subscriptions { get; set; }

        public class SubscriptionFlags : ProtoMessageBase<SubscriptionFlags>
        {
            [ProtoMember(1, ValueTypes.Bool)]
            [DefaultValue(false)]
            public bool Hidden { get; set; }
            /// <summary>
            /// FilterTypes is repeated and packed, so all of its values are written together in one
            /// length-delimited field rather than under one tag per value.
            /// </summary>
            [ProtoMember(2, ValueTypes.Uint32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
            public uint[] FilterTypes { get; set; }
        }

        public class SubscriptionObject : ProtoMessageBase<SubscriptionObject>
        {

            [ProtoMember(1, ValueTypes.String)]
            [DefaultValue(null)]
            public string Name { get; set; }

            [ProtoMember(2, ValueTypes.Message)]
            [DefaultValue(null)]
            public SocialId Id { get; set; }


            /// <summary>
            /// Flags is declared under tag 4, and every tag must stay unique within
            /// SubscriptionObject.
            /// </summary>
            [ProtoMember(4, ValueTypes.Message)]
            [DefaultValue(null)]
            public SubscriptionFlags Flags { get; set; }
        }
    }
}
