/*
 * Builds gallery web addresses for tray items and works out who created or last modified an item.
 * HasGalleryUrl and BuildGalleryUrl turn the item's remote id bytes into an entry address.
 * GetCreatorInfo picks the modifier or original creator from the metadata and links the two
 * records through Other, and the creator gallery methods build a search address from that record
 * when its validity flag holds. CreatorInfo fixes that flag once, at construction, by rejecting
 * one fixed id and three listed names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Sims4.UserData
{
    public static class TrayItemUtility
    {
        private const string            GallertyEntryBaseUrl        = "https://www.ea.com/games/the-sims/the-sims-4/pc/gallery/";
        private const string            GallertyCreatorPageBaseUrl  = "https://www.thesims.com/gallery/";

        /// <summary>
        /// A null item or an empty remote id gives false.
        /// </summary>
        public static bool              HasGalleryUrl(TrayItem trayitem)
        {
            if (trayitem == null || trayitem.Metadata.RemoteId == null || trayitem.Metadata.RemoteId.Length == 0)
                return false;
            // Needs at least 16 bytes, otherwise BitConverter throws; the result is true only when
            // at least one of the first 16 bytes is nonzero.
            ulong m1 = BitConverter.ToUInt64(trayitem.Metadata.RemoteId, 0);
            ulong m2 = BitConverter.ToUInt64(trayitem.Metadata.RemoteId, 8);
            return ((m1 | m2) != 0);
        }
        public static string            BuildGalleryUrl(TrayItem trayitem)
        {
            StringBuilder               galleryQueryStrBldr
                                        = new StringBuilder(GallertyEntryBaseUrl, 63);
            if (trayitem != null && HasGalleryUrl(trayitem))
            { 
                byte[]                  gnid = trayitem.Metadata.RemoteId;
                // Each byte becomes two uppercase hex digits, e.g. bytes 0x0A and 0x3F give
                // "0A3F"; without a remote id the base address is returned unchanged.
                for (int i = 0; i < gnid.Length; i++)
                    galleryQueryStrBldr.Append(gnid[i].ToString("X2"));
            }
            return galleryQueryStrBldr.ToString();
        }
        /// <summary>
        /// True only when a creator record exists, its remote id is nonzero, its name is not blank
        /// and its validity flag holds.
        /// </summary>
        public static bool              HasCreatorGalleryUrl(TrayItem trayitem, TrayItemUtility.CreatorPath creatorPath = TrayItemUtility.CreatorPath.Default)
        {
            CreatorInfo                 creator     = GetCreatorInfo(trayitem, creatorPath);
            if (creator == null)
                return false;
            ulong                       m1 = creator.RemoteId;
            string                      name = creator.OriginId ?? "";
            return m1 != 0 && !String.IsNullOrWhiteSpace(name) && creator.IsValid;
        }
        /// <summary>
        /// Only a valid creator adds the search query; otherwise the base address alone is
        /// returned. maxisCurated goes through bool.ToString, so the query carries "True" or
        /// "False".
        /// </summary>
        public static string            BuildCreatorGalleryUrl(TrayItem trayitem, TrayItemUtility.CreatorPath creatorPath = TrayItemUtility.CreatorPath.Default, bool maxisCurated = true)
        {
            CreatorInfo                 creator     = GetCreatorInfo(trayitem, creatorPath);
            StringBuilder               galleryQueryStrBldr
                                        = new StringBuilder(GallertyCreatorPageBaseUrl, 150);

            if (creator != null)
            {
                // have proper creator object 
                if (creator.IsValid)
                {
                    string originId            = creator.OriginId ?? "";
                    if (String.IsNullOrWhiteSpace(originId))
                        originId = "Maxis";

                    // WebUtility.UrlEncode turns spaces into '+' and escapes other reserved
                    // characters, e.g. "a b" becomes "a+b".
                    string encodedCreatorName = WebUtility.UrlEncode(originId);
                    galleryQueryStrBldr.Append("browse?category=all&searchtype=ea_origin_id&sortby=downloads&time=all&searchquery=")
                                       .Append(encodedCreatorName)
                                       .Append("&max=50")
                                       .Append("&maxis=" + maxisCurated.ToString());
                }
            }
            return galleryQueryStrBldr.ToString();
        }
        public static CreatorInfo       GetCreatorInfo(TrayItem trayItem, CreatorPath creatorPath = CreatorPath.Default)
        {
            return GetCreatorInfoInternal(trayItem, creatorPath, null);
        }
        /// <summary>
        /// With Default the modifier is preferred and the original creator is the fallback. A blank
        /// name with a nonzero id gets the fixed fallback name, and Other links to the record for
        /// the opposite side, or null if that side has none.
        /// </summary>
        private static CreatorInfo      GetCreatorInfoInternal(TrayItem trayItem, CreatorPath creatorPath = CreatorPath.Default, CreatorInfo other = null)
        {
            if (creatorPath != CreatorPath.Original)
            {
                CreatorInfo    info = null;
                if (!String.IsNullOrWhiteSpace(trayItem.Metadata.ModifierName))
                {
                    info = new CreatorInfo(trayItem.Metadata.ModifierName, trayItem.Metadata.ModifierId, false);
                    // The inner call receives this record as other, so it sets its own Other back
                    // to this one without recursing again; a modifier and an original creator end
                    // up pointing at each other.
                    info.Other  = other ?? GetCreatorInfoInternal(trayItem, CreatorPath.Original, info);
                    return info;
                }
                if (trayItem.Metadata.ModifierId != 0UL)
                {
                    info = new CreatorInfo("Maxis", trayItem.Metadata.ModifierId, false);
                    info.Other  = other ?? GetCreatorInfoInternal(trayItem, CreatorPath.Original, info);
                    return info;
                }
                // A Modifier request with no modifier data gives null; Default goes on to the
                // original creator.
                if (creatorPath != CreatorPath.Default)
                    return null;
            }
            if (creatorPath != CreatorPath.Modifier)
            {
                CreatorInfo    info = null;
                if (!String.IsNullOrWhiteSpace(trayItem.Metadata.CreatorName))
                {
                    info = new CreatorInfo(trayItem.Metadata.CreatorName, trayItem.Metadata.CreatorId);
                    info.Other  = other ?? GetCreatorInfoInternal(trayItem, CreatorPath.Modifier, info);
                    return info;
                }
                if (trayItem.Metadata.CreatorId != 0UL)
                {
                    info = new CreatorInfo("Maxis", trayItem.Metadata.CreatorId);
                    info.Other  = other ?? GetCreatorInfoInternal(trayItem, CreatorPath.Modifier, info);
                    return info;
                }
            }
            return null;
        }


        /// <summary>
        /// Creator record: the name is kept as OriginId, and IsOriginal separates the original
        /// creator from the modifier.
        /// </summary>
        public class CreatorInfo
        {
	        public				CreatorInfo(string                 name,
		                                ulong                  remoteId,
		                                bool                   isOriginal = true,
		                                CreatorInfo            other      = null)
            {
                this.OriginId       = name;
                this.RemoteId       = remoteId;
                this.IsOriginal     = isOriginal;
                this.Other          = other;
                // Validity is computed once here and does not change afterwards.
                this.IsValid        = IsValidPlayer(name, remoteId);
            }
            public string       Name
            {
                get { return OriginId; }
            }
            public string       OriginId
            {
                get;
            }
            public ulong        RemoteId
            {
                get;
            }
            public bool         IsOriginal
            {
                get;
            }
            public bool         IsModifier
            {
                get { return !IsOriginal; }
            }
            public bool         IsValid
            {
                get;
            }
            public CreatorInfo  Other
            {
                get;
                internal set;
            }
            /// <summary>
            /// Used only by GetInvalidNames; IsValidPlayerName compares against the same three
            /// names directly, so a change to one must be made in the other.
            /// </summary>
            private static readonly List<string>  _invalidPlayerNames = new List<string>()
            {
                "CODEX",
                "Player",
                "RLD!"
            };
            /// <summary>
            /// The one id IsValidPlayerId rejects, compared exactly.
            /// </summary>
            private const ulong                   _invalidPlayerId = 13370000UL;

            public static string[]  GetInvalidNames()
            {
                return _invalidPlayerNames.ToArray();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
            private static bool     IsValidPlayerId(ulong id)
            {
                if (id == _invalidPlayerId) return false;
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
            private static bool     IsValidPlayerName(string name)
            {
                if (String.IsNullOrWhiteSpace(name))
                    return false;
                // The length range 4 to 6 covers the three names before the exact, case-sensitive
                // comparison, so "codex" in lowercase passes.
                if (name.Length >= 4 && name.Length <= 6 &&
                    // Validate if it is a banned name.
                    (name[0] == 'C' && name == "CODEX"  ||
                     name[0] == 'P' && name == "Player" ||
                     name[0] == 'R' && name == "RLD!"))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// The default id 0 passes the id check, so a call with only a name checks just the
            /// name.
            /// </summary>
            public static bool      IsValidPlayer(string name, ulong id = 0)
            {
                if (!IsValidPlayerId(id)) return false;
                if (!IsValidPlayerName(name)) return false;
                return true;
            }
            /// <summary>
            /// Re-checks a record's id and name directly instead of using its stored IsValid; a
            /// null record gives false.
            /// </summary>
            public static bool      IsValidPlayer(CreatorInfo creator)
            {
                if (creator == null) return false;
                return IsValidPlayerId(creator.RemoteId) && IsValidPlayerName(creator.OriginId);
            }
        }
        /// <summary>
        /// Default tries the modifier first and then the original creator; Original and Modifier
        /// each look at one side only.
        /// </summary>
        public enum CreatorPath
        {
            Default,
            Original,
            Modifier,
        }
    }
}
