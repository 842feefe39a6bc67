/*
 * Declares a protobuf message with one enum field, Opcode, whose values come from
 * CassandraTestCode in the Consts namespace.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Consts;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialCassandraTest : ProtoMessageBase<SocialCassandraTest> {

        [ProtoMember(1, ValueTypes.EnumType)]
        [DefaultValue(0)]
        public CassandraTestCode Opcode { get; set; }
    }
}
