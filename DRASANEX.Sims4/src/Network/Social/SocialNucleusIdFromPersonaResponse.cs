/*
 * Declares a protobuf reply that returns a 64-bit Nucleusid. It carries Requestid and MessageId
 * under tags 1 and 3, the same tags SocialRequestNucleusIdFromPersona uses.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialNucleusIdFromPersonaResponse : ProtoMessageBase<SocialNucleusIdFromPersonaResponse> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Requestid { get; set; }

        [ProtoMember(2, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Nucleusid { get; set; }

        [ProtoMember(3, ValueTypes.Uint32)]
        [DefaultValue(0)]
        public uint MessageId { get; set; }
    }
}
