/*
 * Defines the top-level envelope for exchange traffic: a required Opcode, an optional Result, and
 * 26 optional nested-message slots numbered 3 through 28. Each slot is typed by its own message
 * class, such as ExchangeFetchSubcriptionStats, ExchangeStatTickerMessage,
 * ExchangeItemListWebMessage or ServerPlayerIdentificationListMessage. Serialization is driven by
 * the ProtoMember attributes handed to ProtoMessageBase, and the class holds no logic of its own.
 * On a new instance every nested slot is null and Result is the enum's zero value. Opcode is the
 * only member labelled Required.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{
    /// <summary>
    /// The ProtoMember numbers identify each field in protobuf encoding, not the property names.
    /// Renaming a property such as Getlistmsg keeps the wire format, but renumbering a field or
    /// changing its ValueTypes entry breaks compatibility with data already encoded. Numbers 1 to
    /// 28 are all taken, so an added slot needs a fresh number. This class does not enforce which
    /// slot goes with a given Opcode, and it lets several slots be set at once. Player statistics
    /// appear twice: field 19 holds a single ExchangeFetchPlayerStatistics, and field 20 wraps a
    /// list of them.
    /// </summary>
    public class ExchangeControlMessage : ProtoMessageBase<ExchangeControlMessage>
    {
        // Field(1) type="enum,DRASANEX.Sims4.Network.Consts.ExchangeOpTypes,"
        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public DRASANEX.Sims4.Network.Consts.ExchangeOpTypes Opcode { get; set; }

        // Field(2) type="enum,DRASANEX.Sims4.Network.Consts.ExchangeOpResult,"
        [ProtoMember(2, ValueTypes.Enum)]
        [DefaultValue(0)]
        public DRASANEX.Sims4.Network.Consts.ExchangeOpResult Result { get; set; }

        // Field(3) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeEnvelope,"
        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeEnvelope Envelope { get; set; }

        // Field(4) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeListResults,"
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeListResults Getlistmsg { get; set; }

        // Field(5) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeWebserverUri,"
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeWebserverUri Webserveruri { get; set; }

        // Field(6) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeSearchRequest,"
        [ProtoMember(6, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeSearchRequest Searchrequestmsg { get; set; }

        // Field(7) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeFetchByStatRequest,"
        [ProtoMember(7, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeFetchByStatRequest Fetchbystatmsg { get; set; }

        // Field(8) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeGetUpdatedStats,"
        [ProtoMember(8, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeGetUpdatedStats Getupdatedstatsmsg { get; set; }

        // Field(9) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeGetPrefixMatch,"
        [ProtoMember(9, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeGetPrefixMatch Getprefixmatch { get; set; }

        // Field(10) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeFetchKeywordRequest,"
        [ProtoMember(10, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeFetchKeywordRequest Fetchkeywordmsg { get; set; }

        // Field(11) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeFetchRecentRequest,"
        [ProtoMember(11, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeFetchRecentRequest Fetchrecentmsg { get; set; }

        // Field(12) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeCombinedSearch,"
        [ProtoMember(12, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeCombinedSearch Combinedsearchmsg { get; set; }

        // Field(13) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeTestParameters,"
        [ProtoMember(13, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeTestParameters Exchangetest { get; set; }

        // Field(14) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeSocialMessage,"
        [ProtoMember(14, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeSocialMessage Exchangesocial { get; set; }

        // Field(15) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeWWCEMessage,"
        [ProtoMember(15, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeWWCEMessage Wwcemsg { get; set; }

        // Field(16) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeWWCEResponse,"
        [ProtoMember(16, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeWWCEResponse Wwceresponse { get; set; }

        // Field(17) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeWWCEHideMessage,"
        [ProtoMember(17, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeWWCEHideMessage Wwcehidemsg { get; set; }

        // Field(18) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeFetchPlayerInfoMessage,"
        [ProtoMember(18, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeFetchPlayerInfoMessage Fetchplayerinfomsg { get; set; }

        // Field(19) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeFetchPlayerStatistics,"
        [ProtoMember(19, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeFetchPlayerStatistics Fetchplayerstats { get; set; }

        // Field(20) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeFetchSubcriptionStats,"
        [ProtoMember(20, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeFetchSubcriptionStats SubscribersStats { get; set; }

        // Field(21) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeHashtagTrendsMessage,"
        [ProtoMember(21, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeHashtagTrendsMessage Hashtagtrends { get; set; }

        // Field(22) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeModerateMessage,"
        [ProtoMember(22, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeModerateMessage Moderatemsg { get; set; }

        // Field(23) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeStatTickerMessage,"
        [ProtoMember(23, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeStatTickerMessage StatTickers { get; set; }

        // Field(24) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeGetSharedItemsByIdMessage,"
        [ProtoMember(24, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeGetSharedItemsByIdMessage ItemsRequest { get; set; }

        // Field(25) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeItemListWebMessage,"
        [ProtoMember(25, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeItemListWebMessage ItemWeblist { get; set; }

        // Field(26) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeWWCEKickMessage,"
        [ProtoMember(26, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeWWCEKickMessage Wwcekickmsg { get; set; }

        // Field(27) type="message,DRASANEX.Sims4.Network.Exchange.ExchangeRecommendationEngineResult,"
        [ProtoMember(27, ValueTypes.Message)]
        [DefaultValue(null)]
        public ExchangeRecommendationEngineResult RecommendationEngineResult { get; set; }

        // Field(28) type="message,DRASANEX.Sims4.Network.Exchange.ServerPlayerIdentificationListMessage,"
        [ProtoMember(28, ValueTypes.Message)]
        [DefaultValue(null)]
        public ServerPlayerIdentificationListMessage PlayerIdentificationListMsg { get; set; }
    }
}
