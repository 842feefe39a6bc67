/*
 * Carries a NucleusId, a Ref value, a Persona string, optional Social and Exchange nested
 * messages, an ErrorMessage enum and an AccessToken string. Every field is optional, with a 0 or
 * null default.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 108, 1591

namespace DRASANEX.Sims4.Network.RestApi
{
	public class RestControlMessage : ProtoMessageBase<RestControlMessage>
	{
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong NucleusId { get; set; }

        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong Ref { get; set; }

        [ProtoMember(3, ValueTypes.String)]
        [DefaultValue(null)]
        public string Persona { get; set; }

        /// <summary>
        /// Social and Exchange are separate optional nested messages at tags 4 and 5; nothing here
        /// limits a message to only one of them.
        /// </summary>
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue((object)null)]
        public Social.SocialControlMessage Social { get; set; }

        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue((object)null)]
        public Exchange.ExchangeControlMessage Exchange { get; set; }

        [ProtoMember(6, ValueTypes.Enum)]
        [DefaultValue(0)]
        public DRASANEX.Sims4.Network.Consts.RestApiErrorMessages ErrorMessage { get; set; }

        [System.ComponentModel.DefaultValue(null)]
        [ProtoMember(7, ValueTypes.String)]
        public string AccessToken { get; set; }

    }
}
