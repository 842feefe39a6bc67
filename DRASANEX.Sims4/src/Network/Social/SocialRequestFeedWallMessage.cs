/*
 * Declares a protobuf message for a page of feed wall entries, with a byte-array EndingUuid and a
 * 32-bit NumItems count. It has two repeated lists: one holds entries as structured
 * SocialFeedItemMessage, the other as raw-byte SocialFeedItemUnserializedMessage.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialRequestFeedWallMessage : ProtoMessageBase<SocialRequestFeedWallMessage> {

        [ProtoMember(1, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] EndingUuid { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SocialFeedItemMessage[] Messages { get; set; }

        [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SocialFeedItemUnserializedMessage[] UnserializedMessages { get; set; }

        [ProtoMember(4, ValueTypes.Uint32)]
        [DefaultValue(0)]
        public uint NumItems { get; set; }
    }
}
