/*
 * Declares a protobuf message with a 64-bit Playerid, a string Id, a PrevLastPersona string and a
 * 32-bit NumRequest count. The numbers default to zero and the strings default to null.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialRequestFollowersMessage : ProtoMessageBase<SocialRequestFollowersMessage> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Playerid { get; set; }

        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue(null)]
        public string Id { get; set; }

        [ProtoMember(3, ValueTypes.String)]
        [DefaultValue(null)]
        public string PrevLastPersona { get; set; }

        [ProtoMember(4, ValueTypes.Uint32)]
        [DefaultValue(0)]
        public uint NumRequest { get; set; }
    }
}
