/*
 * Declares the protobuf message contracts for exchange searches and fetches, player lookups,
 * reports of offensive content and their replies, and social follower, feed-subscription and
 * challenge data. Each class derives from ProtoMessageBase with itself as the type argument. Each
 * property is bound by ProtoMember to a field number and wire type, and DefaultValue records the
 * value taken as that field's default. Several messages nest others: the stat fetch carries an
 * ExchangeFetchFromValue, the follower reply a list of PlayerFollower, and the feed message a
 * SocialId owner plus SubscriptionObject entries that each hold a SocialId and SubscriptionFlags.
 * The only code beyond declarations is the combined-search constructor.
 */
using ProtoBuffer;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Consts;
using ProtoBuffer.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System;

namespace DRASANEX.Sims4.Network.Exchange
{

    /// <summary>
    /// The first ProtoMember argument is the field number written on the wire, so changing one
    /// makes this class disagree with any peer or stored data encoded with the old number, even if
    /// the property name stays the same.
    /// </summary>
    public class ExchangeSearchRequest : ProtoMessageBase<ExchangeSearchRequest>
    {
        [ProtoMember(1, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string MatchTerm { get; set; }

        [ProtoMember(2, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeItemTypes Type { get; set; }

        /// <summary>
        /// A bytes field is length-delimited and defaults to null. An identifier in byte form goes
        /// here, unlike the string ContentUuid fields of the report messages further down.
        /// </summary>
        [ProtoMember(3, ValueTypes.BYTES)]
        [DefaultValue(null)]
        public byte[] LastUuid { get; set; }

        /// <summary>
        /// Declared as an unsigned 32-bit varint with a default of 0, so no negative value can be
        /// expressed.
        /// </summary>
        [ProtoMember(4, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint MaxResults { get; set; }
    }

    /// <summary>
    /// Field 1 is a nested message rather than a scalar. ValueFetch is encoded as its own
    /// length-delimited block holding the CounterValue and Uuid fields of the class below.
    /// </summary>
    public class ExchangeFetchByStatRequest : ProtoMessageBase<ExchangeFetchByStatRequest>
    {
        [ProtoMember(1, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public ExchangeFetchFromValue ValueFetch { get; set; }

        [ProtoMember(2, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeItemTypes Type { get; set; }

        [ProtoMember(3, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint MaxResults { get; set; }

        /// <summary>
        /// Nested only for grouping: it is a full message type of its own with field numbers 1 and
        /// 2, independent of the enclosing request's numbering.
        /// </summary>
        public class ExchangeFetchFromValue : ProtoMessageBase<ExchangeFetchFromValue>
        {
            [ProtoMember(1, ValueTypes.UINT)]
            [DefaultValue(0)]
            public uint CounterValue { get; set; }

            [ProtoMember(2, ValueTypes.BYTES)]
            [DefaultValue(null)]
            public byte[] Uuid { get; set; }
        };
    };

    /// <summary>
    /// Uuid is field 3 here but field 1 in ExchangeFetchRecentRequest, and MaxResults is 4 here but
    /// 3 there. Field numbers must follow each class, not the property name.
    /// </summary>
    public class ExchangeFetchKeywordRequest : ProtoMessageBase<ExchangeFetchKeywordRequest>
    {
        [ProtoMember(1, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Keyword { get; set; }

        [ProtoMember(2, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeItemTypes Type { get; set; }

        [ProtoMember(3, ValueTypes.BYTES)]
        [DefaultValue(null)]
        public byte[] Uuid { get; set; }

        [ProtoMember(4, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint MaxResults { get; set; }
    };

    /// <summary>
    /// Type is field 2 in this request, as in the keyword, prefix-free search and stat requests,
    /// but each class still carries its own copy of the declaration.
    /// </summary>
    public class ExchangeFetchRecentRequest : ProtoMessageBase<ExchangeFetchRecentRequest>
    {
        [ProtoMember(1, ValueTypes.BYTES)]
        [DefaultValue(null)]
        public byte[] Uuid { get; set; }

        [ProtoMember(2, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeItemTypes Type { get; set; }

        [ProtoMember(3, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint MaxResults { get; set; }
    };

    public class ExchangeGetUpdatedStats : ProtoMessageBase<ExchangeGetUpdatedStats>
    {
        /// <summary>
        /// Repeated bytes: each element of the jagged array is written as a separate
        /// length-delimited entry under field 1. No DefaultValue is given for this repeated field.
        /// </summary>
        [ProtoMember(1, ValueTypes.BYTES, Kind = LabelKinds.REPEATED)]
        public byte[][] Uuids { get; set; }
    };

    /// <summary>
    /// Carries the Prefix string and a repeated Matches list in the same message type.
    /// </summary>
    public class ExchangeGetPrefixMatch : ProtoMessageBase<ExchangeGetPrefixMatch>
    {
        [ProtoMember(1, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Prefix { get; set; }

        /// <summary>
        /// Repeated string field: each array element is one entry under field number 2, kept in
        /// array order.
        /// </summary>
        [ProtoMember(2, ValueTypes.STRING, Kind = LabelKinds.REPEATED)]
        public string[] Matches { get; set; }
    };

    /// <summary>
    /// Gathers 25 fields in one message, numbered 1 through 25. Many are unsigned 64-bit values
    /// whose defaults are 0, so a property left unset keeps that declared default.
    /// </summary>
    public class ExchangeCombinedSearch : ProtoMessageBase<ExchangeCombinedSearch>
    {
        [ProtoMember(1, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeGalleryFilter Filter { get; set; }

        [ProtoMember(2, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Persona { get; set; }


        [ProtoMember(3, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Keyword { get; set; }

        [ProtoMember(4, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeItemTypes Type { get; set; }

        /// <summary>
        /// Venue is an unsigned 64-bit value rather than an enum, so no enum type limits which
        /// values can be sent.
        /// </summary>
        [ProtoMember(5, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Venue { get; set; }

        [ProtoMember(6, ValueTypes.BYTES)]
        [DefaultValue(null)]
        public byte[] Uuid { get; set; }

        [ProtoMember(7, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint CounterValue { get; set; }

        [ProtoMember(8, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint MaxResults { get; set; }

        [ProtoMember(9, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeContentType ContentType { get; set; }

        [ProtoMember(10, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Hashtag { get; set; }

        /// <summary>
        /// SimSize, LotSize and RoomSize share the enum type ExchangeGallerySecondaryFilter, at
        /// field numbers 11 to 13, so the same set of values applies to each of them.
        /// </summary>
        [ProtoMember(11, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeGallerySecondaryFilter SimSize { get; set; }

        [ProtoMember(12, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeGallerySecondaryFilter LotSize { get; set; }

        [ProtoMember(13, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeGallerySecondaryFilter RoomSize { get; set; }

        /// <summary>
        /// RoomHeight uses its own enum, ExchangeGalleryWallHeight, not the secondary filter enum
        /// shared by the three size fields above.
        /// </summary>
        [ProtoMember(14, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeGalleryWallHeight RoomHeight { get; set; }

        [ProtoMember(15, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public ExchangeGalleryPriceRange PriceRange { get; set; }

        [ProtoMember(16, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong RoomType { get; set; }

        [ProtoMember(17, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Sku { get; set; }

        [ProtoMember(18, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Language { get; set; }

        /// <summary>
        /// Modded and Locked are declared as unsigned 64-bit values rather than bools, so any value
        /// from 0 upward can be carried, not only two states.
        /// </summary>
        [ProtoMember(19, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Modded { get; set; }

        [ProtoMember(20, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Locked { get; set; }

        [ProtoMember(21, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Nucleusid { get; set; }

        [ProtoMember(22, ValueTypes.BOOL)]
        [DefaultValue(false)]
        public bool ExcludeReported { get; set; }

        /// <summary>
        /// Unlike the other enum fields, whose DefaultValue is 0, this one names
        /// ExchangeItemPlatformFilter.All, and the constructor sets the same value.
        /// </summary>
        [ProtoMember(23, ValueTypes.ENUM)]
        [DefaultValue(ExchangeItemPlatformFilter.All)]
        public ExchangeItemPlatformFilter PlatformFilter { get; set; }


        [ProtoMember(24, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Sku2 { get; set; }

        /// <summary>
        /// The declared default is ExchangePersonaSearchType.Origin, not the enum's zero value,
        /// matching the assignment in the constructor.
        /// </summary>
        [ProtoMember(25, ValueTypes.ENUM)]
        [DefaultValue(ExchangePersonaSearchType.Origin)]
        public ExchangePersonaSearchType PersonaType { get; set; }

        /// <summary>
        /// Sets the two enum properties whose declared defaults are named members. Without it, both
        /// would start at the enum's zero value, which need not equal All or Origin, and a new
        /// object would disagree with its own DefaultValue attributes.
        /// </summary>
        public ExchangeCombinedSearch()
        {
            PlatformFilter = ExchangeItemPlatformFilter.All;
            PersonaType = ExchangePersonaSearchType.Origin;
        }
    };


    /// <summary>
    /// Four scalar fields. LowRange and HighRange are both unsigned 64-bit values, and nothing here
    /// checks that LowRange is not above HighRange.
    /// </summary>
    public class ExchangeTestParameters : ProtoMessageBase<ExchangeTestParameters>
    {
        [ProtoMember(1, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong MaxEntries { get; set; }

        [ProtoMember(2, ValueTypes.BOOL)]
        [DefaultValue(false)]
        public bool Broadcast { get; set; }

        [ProtoMember(3, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong LowRange { get; set; }

        [ProtoMember(4, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong HighRange { get; set; }
    };

    // Sent if a user performs an action that other users should know about. Ex: Add friend, Subscribe to creator
    public class ExchangeSocialMessage : ProtoMessageBase<ExchangeSocialMessage>
    {
        /// <summary>
        /// Packed repeated encoding writes all the ids as one length-delimited block of varints
        /// under field 1, instead of one tagged entry per id.
        /// </summary>
        [ProtoMember(1, ValueTypes.ULONG, Kind = LabelKinds.REPEATED, PackMode = ProtoPackMode.PACKED)]
        public ulong[] Friends { get; set; }

        [ProtoMember(2, ValueTypes.ULONG, Kind = LabelKinds.REPEATED, PackMode = ProtoPackMode.PACKED)]
        public ulong[] Subscriptions { get; set; }

        /// <summary>
        /// A single bool applies to the whole message, so Friends and Subscriptions listed together
        /// share one Added value.
        /// </summary>
        [ProtoMember(3, ValueTypes.BOOL)]
        [DefaultValue(false)]
        public bool Added { get; set; }
    };

    /// <summary>
    /// The report carries both numeric ids and persona names for each side, plus content identity,
    /// metadata and locale, across 14 fields.
    /// </summary>
    public class ExchangeWWCEMessage : ProtoMessageBase<ExchangeWWCEMessage>
    {
        // Unique ID for this request
        [ProtoMember(1, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Requestid { get; set; }

        // Nucleus id of the reporter
        [ProtoMember(2, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong ReporterNucleusid { get; set; }

        // Nucleus id of the person reported
        [ProtoMember(3, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong ReportedNucleusid { get; set; }

        // Serialized flags to where the offense was found
        [ProtoMember(4, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint OffenseField { get; set; }

        // Text description of offensive content
        [ProtoMember(5, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string OffenseDescription { get; set; }

        // UUID of the WWCE'd content
        [ProtoMember(6, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string ContentUuid { get; set; }

        // Type of the WWCE'd content
        [ProtoMember(7, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint ContentType { get; set; }

        // If comment, the comment id
        [ProtoMember(8, ValueTypes.BYTES)]
        [DefaultValue(null)]
        public byte[] CommentId { get; set; }

        // Name of the reporter persona
        [ProtoMember(9, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string ReporterPersona { get; set; }

        // Name of the reported persona
        [ProtoMember(10, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string ReportedPersona { get; set; }

        /// <summary>
        /// Nests a TrayMetadata message at field 11 and defaults to null.
        /// </summary>
        [ProtoMember(11, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public TrayMetadata ContentMetadata { get; set; }

        //Locale of the reporter
        [ProtoMember(12, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Locale { get; set; }

        /// <summary>
        /// An unsigned 64-bit id at field 13, sitting between the reporter's locale and platform
        /// fields.
        /// </summary>
        [ProtoMember(13, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong BioPersonaId { get; set; }

        // Name of reporter's platform
        [ProtoMember(14, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string ReporterPlatform { get; set; }
    };

    /// <summary>
    /// Reuses ContentUuid as a string and ContentType as an unsigned 32-bit value, as in
    /// ExchangeWWCEMessage, but at field numbers 2 and 3 instead of 6 and 7.
    /// </summary>
    public class ExchangeWWCEHideMessage : ProtoMessageBase<ExchangeWWCEHideMessage>
    {
        [ProtoMember(1, ValueTypes.BOOL)]
        [DefaultValue(false)]
        public bool Hide { get; set; }

        [ProtoMember(2, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string ContentUuid { get; set; }

        [ProtoMember(3, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint ContentType { get; set; }
    };

    public class ExchangeWWCEKickMessage : ProtoMessageBase<ExchangeWWCEKickMessage>
    {
        /// <summary>
        /// Holds a single persona string at field 1, the only field of this message.
        /// </summary>
        [ProtoMember(1, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Persona { get; set; }
    };

    /// <summary>
    /// The reply identifies content by a string ContentGuid and a uint ContentType, and reports its
    /// outcome through the WWCEOpResult enum at field 2.
    /// </summary>
    public class ExchangeWWCEResponse : ProtoMessageBase<ExchangeWWCEResponse>
    {
        [ProtoMember(1, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string PetitionGuid { get; set; }

        [ProtoMember(2, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public WWCEOpResult OpResult { get; set; }

        [ProtoMember(3, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string ContentGuid { get; set; }

        [ProtoMember(4, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint ContentType { get; set; }

        [ProtoMember(5, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint PetitionCode { get; set; }
    }


    // FetchPlayerInfo ----------------------
    public class ExchangeFetchPlayerInfoMessage : ProtoMessageBase<ExchangeFetchPlayerInfoMessage>
    {
        /// <summary>
        /// Two id/name pairs: Playerid with Playername at fields 1 and 2, and Platformplayerid with
        /// Platformplayername at fields 3 and 4.
        /// </summary>
        [ProtoMember(1, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Playerid { get; set; }

        [ProtoMember(2, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Playername { get; set; }

        [ProtoMember(3, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Platformplayerid { get; set; }

        [ProtoMember(4, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Platformplayername { get; set; }
    }

    /// <summary>
    /// Used as a nested message by SocialFeedSubMessage, both for the feed owner and for each
    /// subscription's Id.
    /// </summary>
    public class SocialId : ProtoMessageBase<SocialId>
    {
        // A 'name' of the owner
        [ProtoMember(1, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Persona { get; set; }

        // Consts.IdType enum packed into 64bits
        [ProtoMember(2, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong S4guid { get; set; }

        /// <summary>
        /// A free-form string next to S4guid. Nothing in this class ties the two together.
        /// </summary>
        [ProtoMember(3, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string GuidDescriptor { get; set; }

        [ProtoMember(4, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong NucleusId { get; set; }
    }

    public class SocialResponseFollowersMessage : ProtoMessageBase<SocialResponseFollowersMessage>
    {
        [ProtoMember(1, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong Nucleusid { get; set; }

        /// <summary>
        /// Each PlayerFollower is encoded as its own length-delimited entry under field 2. For
        /// example, Index 20 with ten entries covers offsets 20 to 29 out of TotalFollowerCount.
        /// </summary>
        [ProtoMember(2, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
        public PlayerFollower[] Followerslist { get; set; }

        // Index is the offset of which the follower list being returned.
        [ProtoMember(3, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint Index { get; set; }

        [ProtoMember(4, ValueTypes.UINT)]
        [DefaultValue(0)]
        public uint TotalFollowerCount { get; set; }

        /// <summary>
        /// Identifies a follower by a numeric FollowerId and by a byte Id, and carries two persona
        /// strings and that follower's own follower count.
        /// </summary>
        public class PlayerFollower : ProtoMessageBase<PlayerFollower>
        {
            [ProtoMember(1, ValueTypes.ULONG)]
            [DefaultValue(0)]
            public ulong FollowerId { get; set; }

            [ProtoMember(2, ValueTypes.BYTES)]
            [DefaultValue(null)]
            public byte[] Id { get; set; }

            [ProtoMember(3, ValueTypes.STRING)]
            [DefaultValue(null)]
            public string FollowerPersona { get; set; }

            [ProtoMember(4, ValueTypes.UINT)]
            [DefaultValue(0)]
            public uint NumFollowers { get; set; }

            [ProtoMember(5, ValueTypes.STRING)]
            [DefaultValue(null)]
            public string FirstPartyPersona { get; set; }
        }
    }

    /// <summary>
    /// OwnerId and each subscription's Id share the SocialId type, so both are encoded with the
    /// same four fields.
    /// </summary>
    public class SocialFeedSubMessage : ProtoMessageBase<SocialFeedSubMessage>
    {

        [ProtoMember(1, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public SocialId OwnerId { get; set; }

        [ProtoMember(2, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
        public SubscriptionObject[] Subscriptions { get; set; }

        /// <summary>
        /// Nested as field 4 of SubscriptionObject, and encoded as its own message there.
        /// </summary>
        public class SubscriptionFlags : ProtoMessageBase<SubscriptionFlags>
        {
            [ProtoMember(1, ValueTypes.BOOL)]
            [DefaultValue(false)]
            public bool Hidden { get; set; }

            /// <summary>
            /// Packed repeated unsigned 32-bit values: all entries are written together as one
            /// length-delimited block under field 2.
            /// </summary>
            [ProtoMember(2, ValueTypes.UINT, Kind = LabelKinds.REPEATED, PackMode = ProtoPackMode.PACKED)]
            public uint[] FilterTypes { get; set; }
        }

        public class SubscriptionObject : ProtoMessageBase<SubscriptionObject>
        {
            // A 'name' that is duplicated in the name mapper
            [ProtoMember(1, ValueTypes.STRING)]
            [DefaultValue(null)]
            public string Name { get; set; }

            // The data that will be used to generate a social id
            [ProtoMember(2, ValueTypes.MESSAGE)]
            [DefaultValue(null)]
            public SocialId Id { get; set; }

            /// <summary>
            /// Field number 3 is not used in this class. Flags and FirstPartyPersona stay at 4 and
            /// 5 because those numbers identify them on the wire.
            /// </summary>
            [ProtoMember(4, ValueTypes.MESSAGE)]
            [DefaultValue(null)]
            public SubscriptionFlags Flags { get; set; }

            [ProtoMember(5, ValueTypes.STRING)]
            [DefaultValue(null)]
            public string FirstPartyPersona { get; set; }
        }
    }

    /// <summary>
    /// The voting window is given by two unsigned 64-bit bounds. Read as epoch seconds, as the
    /// names say, 0 to 86400 would span the first day after the epoch.
    /// </summary>
    public class SocialCGVotePeriodMessage : ProtoMessageBase<SocialCGVotePeriodMessage>
    {
        [ProtoMember(1, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string ChallengeName { get; set; }

        [ProtoMember(2, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong StartEpochUtcSec { get; set; }

        [ProtoMember(3, ValueTypes.ULONG)]
        [DefaultValue(0)]
        public ulong EndEpochUtcSec { get; set; }
    }

    /// <summary>
    /// Names the candidate by a string UUID and the challenge by name, with a bool flag for whether
    /// it was reported.
    /// </summary>
    public class SocialCandidateReportMessage : ProtoMessageBase<SocialCandidateReportMessage>
    {
        [ProtoMember(1, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string UuidAsString { get; set; }

        [ProtoMember(2, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string Challenge { get; set; }

        [ProtoMember(3, ValueTypes.BOOL)]
        [DefaultValue(false)]
        public bool WasReported { get; set; }
    }
}
