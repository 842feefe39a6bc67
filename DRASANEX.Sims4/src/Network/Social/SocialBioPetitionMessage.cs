/*
 * Declares a two-field protobuf message that pairs two 64-bit ids, Nucleusid under tag 1 and
 * BioNucleusid under tag 2, both defaulting to zero.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialBioPetitionMessage : ProtoMessageBase<SocialBioPetitionMessage> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Nucleusid { get; set; }

        [ProtoMember(2, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong BioNucleusid { get; set; }
    }
}
