/*
 * Declares a protobuf message with one field, the 64-bit PlayerNucleusId under tag 1, defaulting
 * to zero.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialRequestIgnoreListMessage : ProtoMessageBase<SocialRequestIgnoreListMessage> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong PlayerNucleusId { get; set; }
    }
}
