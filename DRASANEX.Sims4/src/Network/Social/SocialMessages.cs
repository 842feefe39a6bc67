/*
 * Declares protocol-buffer messages for social features, with SocialControlMessage as the
 * envelope: a required Opcode and an optional SubOp name the operation, and optional sub-message
 * properties, each null when absent, carry the payload. A broadcast message wraps a control
 * message together with a list of friend ids. Candidate statistics travel in
 * SocialCandidatesMessage and SocialCGDigestMessage, which both hold
 * SocialCandidateStatisticSubmessage entries. SocialEvaluationResultsMessage returns winner and
 * loser ids with a digest. The classes have no behaviour beyond their attributes.
 */
namespace DRASANEX.Sims4.Network.Social
{
  using DRASANEX.Sims4.Network;
  using DRASANEX.Sims4.Network.Consts;
  using ProtoBuffer;
  using ProtoBuffer.Serialization;
  using System;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// Tags run from 1 to 0x21 with no member at 0x14, and Result sits apart at 100. Because the tag
  /// numbers, not the property names, identify fields on the wire, changing any tag breaks
  /// compatibility with peers using the current numbers.
  /// </summary>
  public class SocialControlMessage : ProtoMessageBase<SocialControlMessage>
  {
    [ProtoMember(1, ValueTypes.Enum, Kind=LabelKinds.Required)]
    public SocialOpTypes Opcode { get; set; }
    [DefaultValue(0), ProtoMember(2, ValueTypes.Enum)]
    public SocialOpTypes SubOp { get; set; }
    [DefaultValue(0), ProtoMember(3, ValueTypes.UInt64)]
    public ulong TransactionId { get; set; }
    /// <summary>
    /// Result is declared before the sub-messages in source but carries tag 100; its tag, not its
    /// position in the class, identifies it. It defaults to 0.
    /// </summary>
    [DefaultValue(0), ProtoMember(100, ValueTypes.UInt32)]
    public uint Result { get; set; }
    /// <summary>
    /// Message-typed fields use DefaultValue((string) null): the cast selects an attribute
    /// constructor, and the stored value is null, which stands for an absent sub-message.
    /// </summary>
    [ProtoMember(4, ValueTypes.Message), DefaultValue((string) null)]
    public SocialGetWallCommentsMessage GetWallCommentMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(5, ValueTypes.Message)]
    public SocialPostWallCommentMessage PostWallCommentMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(6, ValueTypes.Message)]
    public SocialDeleteWallCommentMessage DeleteWallCommentMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(7, ValueTypes.Message)]
    public SocialFriendMessage FriendMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(8, ValueTypes.Message)]
    public SocialGenericResponse GenericResponse { get; set; }
    [ProtoMember(9, ValueTypes.Message), DefaultValue((string) null)]
    public SocialPlayerInfoList PlayerInfo { get; set; }
    [DefaultValue((string) null), ProtoMember(10, ValueTypes.Message)]
    public SocialFeedSubMessage FeedSubMessage { get; set; }
    [ProtoMember(11, ValueTypes.Message), DefaultValue((string) null)]
    public SocialSearchMessage SearchResultMessage { get; set; }
    [ProtoMember(12, ValueTypes.Message), DefaultValue((string) null)]
    public SocialInviteResponseMessage InviteResponseMessage { get; set; }
    [ProtoMember(13, ValueTypes.Message), DefaultValue((string) null)]
    public OriginErrorMessage OriginError { get; set; }
    [ProtoMember(14, ValueTypes.Message), DefaultValue((string) null)]
    public SocialCassandraTest SocialCassandraTest { get; set; }
    [DefaultValue((string) null), ProtoMember(15, ValueTypes.Message)]
    public SocialFriendListRequestMessage SocialFriendListRequestMessage { get; set; }
    /// <summary>
    /// Hex tags continue the decimal sequence: 0x10 is 16, 0x11 is 17, and so on up to 0x21, which
    /// is 33.
    /// </summary>
    [ProtoMember(0x10, ValueTypes.Message), DefaultValue((string) null)]
    public SocialRequestNucleusIdFromPersona SocialRequestNucleusIdFromPersona { get; set; }
    [ProtoMember(0x11, ValueTypes.Message), DefaultValue((string) null)]
    public SocialNucleusIdFromPersonaResponse SocialNucleusIdFromPersonaResponse { get; set; }
    [DefaultValue((string) null), ProtoMember(0x12, ValueTypes.Message)]
    public SocialExchangeMessage SocialExchangeMessage { get; set; }
    [ProtoMember(0x13, ValueTypes.Message), DefaultValue((string) null)]
    public SocialRequestFeedWallMessage SocialRequestFeedWallMessage { get; set; }
    /// <summary>
    /// Some payload types come from the Exchange namespace and are written fully qualified, because
    /// the file has no using directive for that namespace.
    /// </summary>
    [DefaultValue((string) null), ProtoMember(0x15, ValueTypes.Message)]
    public DRASANEX.Sims4.Network.Exchange.ExchangeStatTickerMessage StatTickers { get; set; }
    [DefaultValue((string) null), ProtoMember(0x16, ValueTypes.Message)]
    public SocialCommentPetitionMessage CommentPetitionMessage { get; set; }
    [ProtoMember(0x17, ValueTypes.Message), DefaultValue((string) null)]
    public SocialFeedRemovalMessage FeedRemovalMessage { get; set; }
    [ProtoMember(0x18, ValueTypes.Message), DefaultValue((string) null)]
    public SocialBioPetitionMessage BioPetitionMessage { get; set; }
    [ProtoMember(0x19, ValueTypes.Message), DefaultValue((string) null)]
    public SocialFacebookEventMessage FbEventMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(0x1a, ValueTypes.Message)]
    public SocialRequestFollowersMessage RequestFollowersMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(0x1b, ValueTypes.Message)]
    public DRASANEX.Sims4.Network.Exchange.SocialResponseFollowersMessage ResponseFollowersMessage { get; set; }
    [ProtoMember(0x1c, ValueTypes.Message), DefaultValue((string) null)]
    public SocialRequestIgnoreListMessage RequestIgnoreListMessage { get; set; }
    [ProtoMember(0x1d, ValueTypes.Message), DefaultValue((string) null)]
    public SocialGetPlayerInfoListMessage ResponsePlayerInfoListMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(0x1e, ValueTypes.Message)]
    public DRASANEX.Sims4.Network.Exchange.ServerPlayerIdentificationListMessage PlayerIdentificationListMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(0x1f, ValueTypes.Message)]
    public SocialCandidatesMessage CandidateMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(0x20, ValueTypes.Message)]
    public SocialEvaluationResultsMessage EvaluationResultsMessage { get; set; }
    [DefaultValue((string) null), ProtoMember(0x21, ValueTypes.Message)]
    public DRASANEX.Sims4.Network.Exchange.SocialCGUpdateMessage CgUpdateMessage { get; set; }
  }
  /// <summary>
  /// Both fields are optional: CacheIndex defaults to 0 and Key, an opaque byte array, defaults to
  /// null.
  /// </summary>
  public class SocialInvalidateMessage : ProtoMessageBase<SocialInvalidateMessage>
  {
    [ProtoMember(1, ValueTypes.UInt32), DefaultValue(0)]
    public uint CacheIndex { get; set; }
    [ProtoMember(2, ValueTypes.Bytes), DefaultValue((string) null)]
    public byte[] Key { get; set; }
  }
  /// <summary>
  /// Tags 1 and 3 are used and tag 2 is not. FriendIds is packed, so its ids arrive as a single
  /// length-delimited block of varints.
  /// </summary>
  public class SocialControlQueueBroadcastMessage : ProtoMessageBase<SocialControlQueueBroadcastMessage>
  {
    [DefaultValue((string) null), ProtoMember(1, ValueTypes.Message)]
    public SocialControlMessage Control { get; set; }
    [ProtoMember(3, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public ulong[] FriendIds { get; set; }
  }
  /// <summary>
  /// Type is a bare uint rather than an enum, so any value decodes. SimIds holds Fixed64 entries of
  /// eight bytes each, packed into one block; three ids, for example, make 24 bytes of payload.
  /// </summary>
  public class LifeEventMessage : ProtoMessageBase<LifeEventMessage>
  {
    [ProtoMember(1, ValueTypes.UInt32), DefaultValue(0)]
    public uint Type { get; set; }
    [ProtoMember(2, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public ulong[] SimIds { get; set; }
  }
  /// <summary>
  /// All three fields are required strings, and none has a default.
  /// </summary>
  public class SocialFacebookEventMessage : ProtoMessageBase<SocialFacebookEventMessage>
  {
    [ProtoMember(1, ValueTypes.String, Kind=LabelKinds.Required)]
    public string ObjectId { get; set; }
    [ProtoMember(2, ValueTypes.String, Kind=LabelKinds.Required)]
    public string AccessToken { get; set; }
    [ProtoMember(3, ValueTypes.String, Kind=LabelKinds.Required)]
    public string Guid { get; set; }
  }
  /// <summary>
  /// Holds one candidate's counters. RemoteId is raw bytes, and every other field defaults to 0 or
  /// false.
  /// </summary>
  public class SocialCandidateStatisticSubmessage : ProtoMessageBase<SocialCandidateStatisticSubmessage>
  {
    [ProtoMember(1, ValueTypes.Bytes), DefaultValue((string) null)]
    public byte[] RemoteId { get; set; }
    [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
    public uint ViewsCount { get; set; }
    [DefaultValue(0), ProtoMember(3, ValueTypes.UInt32)]
    public uint WinsCount { get; set; }
    [ProtoMember(4, ValueTypes.UInt32), DefaultValue(0)]
    public uint Platform { get; set; }
    [ProtoMember(5, ValueTypes.UInt32), DefaultValue(0)]
    public uint Category { get; set; }
    /// <summary>
    /// Marked Obsolete, so code that reads or writes WasReported gets a compiler warning; the
    /// property is still declared with tag 6.
    /// </summary>
    [DefaultValue(false), Obsolete("deprecated:true"), ProtoMember(6, ValueTypes.Bool)]
    public bool WasReported { get; set; }
    [DefaultValue(0), ProtoMember(7, ValueTypes.UInt64)]
    public ulong ExpiresEpochSec { get; set; }
  }
  /// <summary>
  /// Count, PlatformRestriction and CategoryRestriction are plain uints that default to 0;
  /// Challenge and Digest default to null.
  /// </summary>
  public class SocialCandidatesMessage : ProtoMessageBase<SocialCandidatesMessage>
  {
    [ProtoMember(1, ValueTypes.UInt32), DefaultValue(0)]
    public uint Count { get; set; }
    [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
    public uint PlatformRestriction { get; set; }
    [DefaultValue(0), ProtoMember(3, ValueTypes.UInt32)]
    public uint CategoryRestriction { get; set; }
    [ProtoMember(4, ValueTypes.String), DefaultValue((string) null)]
    public string Challenge { get; set; }
    [ProtoMember(5, ValueTypes.Bytes), DefaultValue((string) null)]
    public byte[] Digest { get; set; }
    [ProtoMember(6, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public SocialCandidateStatisticSubmessage[] Candidates { get; set; }
    [DefaultValue(0), ProtoMember(7, ValueTypes.UInt64)]
    public ulong ExpireEpochSecs { get; set; }
  }
  /// <summary>
  /// WinnerIds and LoserIds are repeated strings, which protobuf never packs, so each id is its own
  /// length-delimited entry.
  /// </summary>
  public class SocialEvaluationResultsMessage : ProtoMessageBase<SocialEvaluationResultsMessage>
  {
    [ProtoMember(1, ValueTypes.String, Kind=LabelKinds.Repeated)]
    public string[] WinnerIds { get; set; }
    [ProtoMember(2, ValueTypes.String, Kind=LabelKinds.Repeated)]
    public string[] LoserIds { get; set; }
    [ProtoMember(3, ValueTypes.Bytes), DefaultValue((string) null)]
    public byte[] Digest { get; set; }
  }
  /// <summary>
  /// Carries the same two kinds of data as fields 4 and 6 of SocialCandidatesMessage but under tags
  /// 1 and 2, so decoding one message as the other would not map these fields onto each other.
  /// </summary>
  public class SocialCGDigestMessage : ProtoMessageBase<SocialCGDigestMessage>
  {
    [DefaultValue((string) null), ProtoMember(1, ValueTypes.String)]
    public string Challenge { get; set; }
    [ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public DRASANEX.Sims4.Network.Social.SocialCandidateStatisticSubmessage[] Candidates { get; set; }
  }
}
