/*
 * Declares a protobuf request that carries a PersonaName string plus Requestid and MessageId
 * numbers. SocialNucleusIdFromPersonaResponse uses the same tags 1 and 3 for those two numbers.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialRequestNucleusIdFromPersona : ProtoMessageBase<SocialRequestNucleusIdFromPersona> {

        [ProtoMember(1, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong Requestid { get; set; }

        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue(null)]
        public string PersonaName { get; set; }

        [ProtoMember(3, ValueTypes.Uint32)]
        [DefaultValue(0)]
        public uint MessageId { get; set; }
    }
}
