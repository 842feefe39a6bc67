/*
 * Bundles an ePlayerIdentificationType KeyType, a uint32 WantType, a repeated list of
 * ServerPlayerIdentificationMessage records and three optional nested messages into one payload.
 * It is carried as field 28 of ExchangeControlMessage.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// KeyType and WantType default to zero and the nested messages to null. PlayerInfoList
    /// declares no default, so it stays null until assigned. ServerCallbackInfo holds a
    /// ServerCallbackInfoMessage whose ids travel alongside the list; this class only carries them
    /// and does not match them against the list.
    /// </summary>
    public class ServerPlayerIdentificationListMessage : ProtoMessageBase<ServerPlayerIdentificationListMessage>
    {
        // Field(1) type="enum,DRASANEX.Sims4.Network.Consts.ePlayerIdentificationType,"
        [ProtoMember(1, ValueTypes.Enum)]
        [DefaultValue(0)]
        public DRASANEX.Sims4.Network.Consts.ePlayerIdentificationType KeyType { get; set; }

        // Field(2) type="uint32"
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint WantType { get; set; }

        // Field(3) type="repeated,message,DRASANEX.Sims4.Network.Exchange.ServerPlayerIdentificationMessage,"
        [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public ServerPlayerIdentificationMessage[] PlayerInfoList { get; set; }

        // Field(4) type="message,DRASANEX.Sims4.Network.Exchange.ServerCallbackInfoMessage,"
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public ServerCallbackInfoMessage ServerCallbackInfo { get; set; }

        // Field(5) type="message,DRASANEX.Sims4.Network.Exchange.SocialResponseFollowersMessage,"
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public SocialResponseFollowersMessage SocialResponsefollowersMsg { get; set; }

        // Field(6) type="message,DRASANEX.Sims4.Network.Exchange.SocialFeedSubMessage,"
        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue(null)]
        public SocialFeedSubMessage SocialFeedSubmessage { get; set; }
    }
}
