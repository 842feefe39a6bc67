/*
 * Declares a protobuf message that holds one repeated field of raw byte arrays, SfimBlob, under
 * tag 1.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialFollowersMessage : ProtoMessageBase<SocialFollowersMessage> {

        [ProtoMember(1, ValueTypes.Bytes, Kind = LabelKinds.Repeated)]
        public byte[][] SfimBlob { get; set; }
    }
}
