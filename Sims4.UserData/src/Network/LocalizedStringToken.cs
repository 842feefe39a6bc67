/*
 * A token that fills one placeholder in a localized string, sent as protobuf fields 1 to 33. The
 * type field tags the kind of token, and the other fields are optional members that, judging by
 * their names, fall into groups for a sim (names, full_name_key, is_female, sim_id), a nested
 * LocalizedString, a number, raw text, a date and time, and rich data about personas, zones,
 * events, skills, traits, bits, catalog items, careers and memories.
 */
using ProtoBuf;
using Sims4.UserData.Network.Consts;
using System;

namespace Sims4.UserData.Network
{
    [ProtoContract]
    public class LocalizedStringToken
    {
        /// <summary>
        /// The backing field starts at Invalid, which is 0. protobuf-net does not write an implicit
        /// zero, so a token with no type set omits field 1 and reads back as Invalid.
        /// </summary>
        private TokenType _type = TokenType.Invalid;

        [ProtoMember(1)]
        public TokenType type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(2)]
        public SocialRichDataType rdl_type { get; set; }

        [ProtoMember(3)]
        public string first_name { get; set; }

        [ProtoMember(4)]
        public string last_name { get; set; }

        [ProtoMember(5)]
        public uint full_name_key { get; set; }

        [ProtoMember(6)]
        public bool is_female { get; set; }

        [ProtoMember(7)]
        public ulong sim_id { get; set; }

        [ProtoMember(8)]
        public LocalizedString text_string { get; set; }

        /// <summary>
        /// number is a float, so integers above 16,777,216 (2^24) cannot all be held exactly.
        /// </summary>
        [ProtoMember(9)]
        public float number { get; set; }

        [ProtoMember(10)]
        public ulong persona_id { get; set; }

        [ProtoMember(11)]
        public ulong account_id { get; set; }

        [ProtoMember(12)]
        public string persona_string { get; set; }

        [ProtoMember(13)]
        public ulong zone_id { get; set; }

        [ProtoMember(14)]
        public uint world_id { get; set; }

        [ProtoMember(15)]
        public string zone_name { get; set; }

        [ProtoMember(16)]
        public ulong event_id { get; set; }

        [ProtoMember(17)]
        public uint event_type_hash { get; set; }

        [ProtoMember(18)]
        public uint skill_name_hash { get; set; }

        [ProtoMember(19)]
        public uint skill_level { get; set; }

        [ProtoMember(20)]
        public ulong skill_guid { get; set; }

        [ProtoMember(21)]
        public uint trait_name_hash { get; set; }

        [ProtoMember(22)]
        public ulong trait_guid { get; set; }

        [ProtoMember(23)]
        public uint bit_name_hash { get; set; }

        [ProtoMember(24)]
        public ulong bit_guid { get; set; }

        [ProtoMember(25)]
        public uint catalog_name_key { get; set; }

        [ProtoMember(26)]
        public uint catalog_description_key { get; set; }

        [ProtoMember(27)]
        public string custom_name { get; set; }

        [ProtoMember(28)]
        public string custom_description { get; set; }

        [ProtoMember(29)]
        public ulong career_uid { get; set; }

        [ProtoMember(30)]
        public ulong memory_id { get; set; }

        [ProtoMember(31)]
        public uint memory_string_hash { get; set; }

        [ProtoMember(32)]
        public string raw_text { get; set; }

		[ProtoMember(33)]
		public LocalizedDateAndTimeData date_and_time { get; set; }


		/// <summary>
		/// Members count up from Invalid = 0, so Sim is 1 and StringList is 8. These integers are
		/// what field 1 carries, so inserting a member mid-list would shift every later value.
		/// </summary>
		public enum TokenType
        {
            Invalid = 0,
            Sim,
            String,
            Raw_Text,
            Number,
            Object,
            Date_And_Time,
            Richdata,
            StringList,
        }
    }
}
