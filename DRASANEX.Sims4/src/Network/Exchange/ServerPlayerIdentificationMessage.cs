/*
 * Describes one player by three uint64 ids and two strings and is the element type of
 * ServerPlayerIdentificationListMessage.PlayerInfoList.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// All five fields are optional: the ids default to 0 and the strings to null, so a record may
    /// carry any subset of them. Playerid, PlatformPersonaId and FirstPartyPlayerid share the same
    /// uint64 type, so a value placed in the wrong one is not rejected.
    /// </summary>
    public class ServerPlayerIdentificationMessage : ProtoMessageBase<ServerPlayerIdentificationMessage>
    {
        // Field(1) type="uint64"
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong Playerid { get; set; }

        // Field(2) type="string"
        [ProtoMember(2, ValueTypes.String)]
        [DefaultValue(null)]
        public string Persona { get; set; }

        // Field(3) type="uint64"
        [ProtoMember(3, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong PlatformPersonaId { get; set; }

        // Field(4) type="string"
        [ProtoMember(4, ValueTypes.String)]
        [DefaultValue(null)]
        public string PlatformPersona { get; set; }

        // Field(5) type="uint64"
        [ProtoMember(5, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong FirstPartyPlayerid { get; set; }
    }
}
