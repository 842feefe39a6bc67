using ProtoBuf;
using Sims4.UserData.Network.Consts;
using Sims4.UserData.Persistence;
using Sims4.UserData.Persistence.FileSerialization;
using Sims4.UserData.Simulation;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Network.Exchange
{
    /// <summary>
    /// Container for Tray Item metadata
    /// </summary>
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TrayMetadata
    {
        /// <summary>
        /// Numbering jumps from v002 to 900, then v1000 and later count up by one, so v1100 is
        /// 1001, not 1100. CurrentVersion = v2300 equals 1013. Inserting members in the middle
        /// shifts these stored values.
        /// </summary>
        public enum TrayMetadataVersion
        {
            v000 = 0,
            v001,
            v002,
            v900 = 900,
            v1000 = 1000,
            v1100,
            v1200,
            v1300,
            v1400,
            v1500,
            v1600,
            v1700,
            v1800,
            v1900,
            v2000,
            v2100,
            v2200,
            v2300,
            v2400,
            v2500,
            CurrentVersion = v2300,
            VersionMax = 5000
        }

        [ProtoContract]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ExtraThumbnailInfo
        {
            /// <summary>
            /// Packed encoding; readers must accept the packed form for tag 1.
            /// </summary>
            [ProtoMember(1, IsPacked = true)]
            public List<uint> thumbnail_info { get; set; }
        }

        [ProtoContract]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class SpecificData
        {
            [ProtoMember(1)]
            public TrayBluePrintMetadata BpMetadata { get; set; }

            [ProtoMember(2)]
            public TrayHouseholdMetadata HhMetadata { get; set; }
            
            /// <summary>
            /// Tag 7 is declared out of order; tags, not position, define the format.
            /// </summary>
            [ProtoMember(7)]
            public TrayRoomBluePrintMetadata RoMetadata { get; set; }

            [ProtoMember(3)]
            public bool IsHidden { get; set; }

            [ProtoMember(4)]
            public bool IsDownloadtemp { get; set; }

            [ProtoMember(5)]
            public bool IsModdedContent { get; set; }

            [ProtoMember(6)]
            public ExtraThumbnailInfo Xti { get; set; }

            [ProtoMember(8)]
            public string DescriptionHashtags { get; set; }

            [ProtoMember(9)]
            public ulong LanguageId { get; set; }

			[ProtoMember(10)]
			public ulong SkuId { get; set; }

			[ProtoMember(11)]
			public bool IsLorroliaContent { get; set; }

			[ProtoMember(12)]
			public uint Payloadsize { get; set; }

			[ProtoMember(13)]
			public bool WasReported { get; set; }

			[ProtoMember(14)]
			public bool WasReviewedAndCleared { get; set; }

            [ProtoMember(15)]
            public bool IsImageModdedContent { get; set; }

            /// <summary>
            /// Tag 1000 is kept so older data still deserializes; Version at 1001 is the field in
            /// use.
            /// </summary>
            [ProtoMember(1000), Obsolete]
            public TrayMetadataVersion VersionOBSOLETE { get; set; }

            /// <summary>
            /// A DefaultValue of 0 means v000 is omitted on write and restored as v000 when absent.
            /// </summary>
            [ProtoMember(1001), DefaultValue(0)]
            public TrayMetadataVersion Version { get; set; }


            /// <summary>
            /// Joins only the present parts with ", ". Empty string when all three are null.
            /// </summary>
            public override string ToString()
            {
                string sdata = "";

                if (BpMetadata != null)
                {
                    // Label spelled "venu_type" in output; anything parsing this text must match
                    // it.
                    sdata = "venu_type: " + BpMetadata.VenueType;
                }

                if (RoMetadata != null)
                {
                    if (BpMetadata != null)
                    {
                        sdata += ", room_type: " + RoMetadata.RoomType;
                    }
                    else
                    {
                        sdata = "room_type: " + RoMetadata.RoomType;
                    }
                }

                if (HhMetadata != null)
                {
                    // A comma is prefixed only when an earlier part was written.
                    if ((BpMetadata != null) || (RoMetadata != null))
                    {
                        sdata += ", family_size: " + HhMetadata.FamilySize;
                    }
                    else
                    {
                        sdata = "family_size: " + HhMetadata.FamilySize;
                    }
                }

                return sdata;
            }
        }

        /// <summary>
        /// Item identifier
        /// </summary>
        [ProtoMember(1)]
        public ulong Id { get; set; }

        /// <summary>
        /// Type of item
        /// </summary>
        [ProtoMember(2)]
        public ExchangeItemTypes Type { get; set; }

        /// <summary>
        /// Identifier provided by remote service
        /// </summary>
        [ProtoMember(3)]
        public byte[] RemoteId { get; set; }

        /// <summary>
        /// Item name
        /// </summary>
        [ProtoMember(4)]
        public string Name { get; set; }

        /// <summary>
        /// Item description
        /// </summary>
        [ProtoMember(5)]
        public string Description { get; set; }

        /// <summary>
        /// Identifier of creator of item
        /// </summary>
        [ProtoMember(6)]
        public ulong CreatorId { get; set; }

        /// <summary>
        /// Creator of item name
        /// </summary>
        [ProtoMember(7)]
        public string CreatorName { get; set; }

        /// <summary>
        /// Count of favorites
        /// </summary>
        [ProtoMember(8)]
        public ulong Favorites { get; set; }

        /// <summary>
        /// Count of downloads
        /// </summary>
        [ProtoMember(9)]
        public ulong Downloads { get; set; }

        /// <summary>
        /// Metadata specific to the item
        /// </summary>
        [ProtoMember(10)]
        public SpecificData Metadata { get; set; }

        /// <summary>
        /// Native WinAPI FILETIME timestamp (expressed in UTC)
        /// </summary>
        [ProtoMember(11)]
        public ulong ItemTimestamp { get; set; }

        /// <summary>
        /// List of uinque mtx hash ids required for this download resource
        /// </summary>
        [ProtoMember(12)]
        public List<ulong> MtxIds { get; set; }

        /// <summary>
        /// UUID of the original creator
        /// </summary>
        [ProtoMember(13)]
        public byte[] CreatorUuid { get; set; }

        /// <summary>
        /// Identifier of modifier of item
        /// </summary>
        [ProtoMember(14)]
        public ulong ModifierId { get; set; }

        /// <summary>
        /// Modifier of item name
        /// </summary>
        [ProtoMember(15)]
        public string ModifierName { get; set; }

        /// <summary>
        /// Meta Data Info ( 0 ~ 4 bits: SimInfo, 5: Reserve, 6 ~ 7: Root Folder, 8 ~ 11: Child Folder, 12~23: Punish )
        /// </summary>
        [ProtoMember(16)]
        public List<uint> MetaInfo { get; set; }

        /// <summary>
        /// Verify Code ( BP level lot size verify code )
        /// </summary>
        [ProtoMember(17)]
        public int VerifyCode { get; set; }

        /// <summary>
        /// total count of custom images
        /// </summary>
        [ProtoMember(20)]
        public uint CustomImageCount { get; set; }

        /// <summary>
        /// total count of mannequins
        /// </summary>
        [ProtoMember(21)]
        public uint MannequinCount { get; set; }

        /// <summary>
        /// Oldest indexed counter
        /// </summary>
        [ProtoMember(25)]
        public ulong IndexedCounter { get; set; }


        /// <summary>
        /// ItemTimestamp datestamp
        /// </summary>
        public DateTime ItemDatestamp
        {
            get { return Utility.TimestampToDateTime(ItemTimestamp); }
        }

        /// <summary>
        /// ItemTimestamp datestamp
        /// </summary>
        [Obsolete("see ItemDatestamp")]
        public DateTime ItemLastwritetime
        {
            get { return Utility.TimestampToDateTime(ItemTimestamp); }
        }

        public override string ToString()
        {
            // Modifier is shown only when not null, empty or whitespace.
            string sdata;

            if (!String.IsNullOrWhiteSpace(ModifierName))
            {
                sdata = "type: " + Type + ", name: " + Name + ", creator: " + CreatorName + ", modifier: " + ModifierName;
            }
            else
            {
                sdata = "type: " + Type + ", name: " + Name + ", creator: " + CreatorName;
            }

            return sdata;
        }
    }
}
