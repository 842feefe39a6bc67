/*
 * Defines a protobuf-style message for one token that is substituted into a localized string. It
 * has a TokenType tag, a flat set of optional fields for each kind of value (names, ids, hashes, a
 * number, raw text, and nested string and date messages), and a repeated list of SubTokenData name
 * entries. The ProtoMember attribute on each property binds it to a wire field number, and those
 * numbers identify the values when encoded, not the property names or their order. Both classes
 * start with Type set to Invalid. The class does not tie any field to a particular Type, so
 * callers choose which fields to fill.
 */
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Localization
{
    #region Messages

    #region LocalizedStringToken
    public class LocalizedStringToken : ProtoMessageBase<LocalizedStringToken>
    {
        #region SubTokenData
        /// <summary>
        /// Name entry used as the element type of SimList. Its field numbers are its own: FirstName
        /// is 2 here but 3 in the outer token, so encoded values cannot be moved between the two
        /// types by field number.
        /// </summary>
        public class SubTokenData : ProtoMessageBase<LocalizedStringToken.SubTokenData>
        {
            #region Ctor
            public SubTokenData() : base()
            {
                // Invalid is 0, which matches the DefaultValue attribute. That attribute only
                // describes a default and assigns nothing, so the constructor sets the value
                // itself.
                Type = TokenType.Invalid;
            }
            #endregion Ctor

            #region Properties
            /// <summary>
            /// Marked Required in the schema, unlike the optional fields that follow, so a decoder
            /// may treat a message without it as incomplete even when the value would be Invalid.
            /// </summary>
            [ProtoMember(1, ValueTypes.ENUM, Kind = LabelKinds.Required)]
            [DefaultValue(TokenType.Invalid)]
            public TokenType Type { get; set; }
            [ProtoMember(2, ValueTypes.STRING)]
            [DefaultValue(null)]
            public string FirstName { get; set; }
            [ProtoMember(3, ValueTypes.STRING)]
            [DefaultValue(null)]
            public string LastName { get; set; }
            [ProtoMember(4, ValueTypes.UINT32)]
            [DefaultValue(0)]
            public uint FullNameKey { get; set; }
            [ProtoMember(5, ValueTypes.BOOL)]
            [DefaultValue(false)]
            public bool IsFemale { get; set; }
            #endregion Properties
        }
        #endregion SubTokenData

        #region TokenType
        /// <summary>
        /// ENUM fields travel on the wire as these numbers. Renaming a member is harmless, but
        /// changing a number breaks tokens that were already encoded.
        /// </summary>
        public enum TokenType
        {
            Invalid = 0,
            Sim = 1,
            String = 2,
            RawText = 3,
            Number = 4,
            Object = 5,
            DateAndTime = 6,
            Richdata = 7,
            StringList = 8,
            SimList = 9,
        }
        #endregion TokenType

        #region Ctor
        public LocalizedStringToken()
            : base()
        {
            // Gives the outer token the same starting state as SubTokenData.
            Type = TokenType.Invalid;
        }
        #endregion Ctor

        #region Properties
        [ProtoMember(1, ValueTypes.ENUM, Kind = LabelKinds.Required)]
        [DefaultValue(TokenType.Invalid)]
        public TokenType Type { get; set; }
        /// <summary>
        /// Enum from Network.Consts whose DefaultValue declares its zero value as the unset state.
        /// </summary>
        [ProtoMember(2, ValueTypes.ENUM)]
        [DefaultValue(0)]
        public Network.Consts.SocialRichDataType RdlType { get; set; }
        [ProtoMember(3, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string FirstName { get; set; }
        [ProtoMember(4, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string LastName { get; set; }
        [ProtoMember(5, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint FullNameKey { get; set; }
        [ProtoMember(6, ValueTypes.BOOL)]
        [DefaultValue(false)]
        public bool IsFemale { get; set; }
        [ProtoMember(7, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }
        /// <summary>
        /// Nested LocalizedString message, so a token can carry a whole localized string of its
        /// own; null means the field is absent.
        /// </summary>
        [ProtoMember(8, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public LocalizedString TextString { get; set; }
        /// <summary>
        /// Stored as a 32-bit float, so whole numbers above 16,777,216 lose precision; for example,
        /// 16,777,217 comes back as 16,777,216.
        /// </summary>
        [ProtoMember(9, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public Single Number { get; set; }
        [ProtoMember(10, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong PersonaId { get; set; }
        [ProtoMember(11, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong AccountId { get; set; }
        [ProtoMember(12, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string PersonaString { get; set; }
        [ProtoMember(13, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong ZoneId { get; set; }
        [ProtoMember(14, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint WorldId { get; set; }
        [ProtoMember(15, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string ZoneName { get; set; }
        [ProtoMember(16, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong EventId { get; set; }
        [ProtoMember(17, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint EventTypeHash { get; set; }
        [ProtoMember(18, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint SkillNameHash { get; set; }
        [ProtoMember(19, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint SkillLevel { get; set; }
        [ProtoMember(20, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong SkillGuid { get; set; }
        [ProtoMember(21, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint TraitNameHash { get; set; }
        [ProtoMember(22, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong TraitGuid { get; set; }
        [ProtoMember(23, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint BitNameHash { get; set; }
        [ProtoMember(24, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong BitGuid { get; set; }
        [ProtoMember(25, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint CatalogNameKey { get; set; }
        [ProtoMember(26, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint CatalogDescriptionKey { get; set; }
        [ProtoMember(27, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string CustomName { get; set; }
        [ProtoMember(28, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string CustomDescription { get; set; }
        [ProtoMember(29, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong CareerUid { get; set; }
        [ProtoMember(30, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong MemoryId { get; set; }
        [ProtoMember(31, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint MemoryStringHash { get; set; }
        [ProtoMember(32, ValueTypes.STRING)]
        [DefaultValue(null)]
        public string RawText { get; set; }
        /// <summary>
        /// Nested date-and-time message; null when the token carries no date.
        /// </summary>
        [ProtoMember(33, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public LocalizedDateAndTimeData DateAndTime { get; set; }
        /// <summary>
        /// Repeated field with no DefaultValue and no initialization in the constructor, so it is
        /// null, not empty, until assigned. Each element carries names, a name key and gender, but
        /// no SimId.
        /// </summary>
        [ProtoMember(34, ValueTypes.MESSAGE, Kind = LabelKinds.Repeated)]
        public LocalizedStringToken.SubTokenData[] SimList { get; set; }
        #endregion Properties
    }
    #endregion LocalizedStringToken

    #endregion Messages
}
