/*
 * Groups three uint64 identifiers and an ExchangeItemPlatform enum into one record, embedded as
 * field 4 of ServerPlayerIdentificationListMessage.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// Every field is optional with a zero default, so an unfilled instance holds 0 for each id and
    /// the zero value of ExchangeItemPlatform.
    /// </summary>
    public class ServerCallbackInfoMessage : ProtoMessageBase<ServerCallbackInfoMessage>
    {
        // Field(1) type="uint64"
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong CallbackOp { get; set; }

        // Field(2) type="uint64"
        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ClientReplyProxyId { get; set; }

        // Field(3) type="uint64"
        [ProtoMember(3, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong TransactionId { get; set; }

        // Field(4) type="enum,DRASANEX.Sims4.Network.Consts.ExchangeItemPlatform,"
        [ProtoMember(4, ValueTypes.Enum)]
        [DefaultValue(0)]
        public DRASANEX.Sims4.Network.Consts.ExchangeItemPlatform PlatformType { get; set; }
    }
}
