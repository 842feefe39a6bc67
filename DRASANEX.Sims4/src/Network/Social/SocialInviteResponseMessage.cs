/*
 * Declares a protobuf message for the outcome of an invitation: a string InvitationId, a numeric
 * InvitationType, the 64-bit ids of the inviter and the accepter, and an ActionSuccess flag.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Social {
    public class SocialInviteResponseMessage : ProtoMessageBase<SocialInviteResponseMessage> {

        [ProtoMember(1, ValueTypes.String)]
        [DefaultValue(null)]
        public string InvitationId { get; set; }

        /// <summary>
        /// InvitationType is a plain uint rather than an enum, so any 32-bit value round-trips.
        /// </summary>
        [ProtoMember(2, ValueTypes.Uint32)]
        [DefaultValue(0)]
        public uint InvitationType { get; set; }

        [ProtoMember(3, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong InviterNucleusId { get; set; }

        [ProtoMember(4, ValueTypes.Uint64)]
        [DefaultValue(0)]
        public ulong AccepterNucleusId { get; set; }

        [ProtoMember(5, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ActionSuccess { get; set; }
    }
}
