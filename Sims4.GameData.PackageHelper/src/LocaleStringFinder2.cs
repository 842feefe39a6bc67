/*
 * Looks up localized strings by numeric key. GetStrings loads every Strings_<name>.package found
 * in the game's Common, Deltas and GamePacks directories into one dictionary per locale. Those
 * dictionaries sit in a static array indexed by locale code and are reused by later calls. Empty
 * values found for a non-English locale are refilled from en_US by a recursive call. FindStrings
 * instead reads caller-given package files on each call and takes one string table per file.
 * GetLocaleCode and GetLocaleName map tags such as "fr_FR" to a numeric code and a file-name part,
 * and both fall back to the en_US values for unlisted or null tags.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sims4.GameData.Resources;
using Sims4.GameData.Component;
using Sims4.GameInfo;

namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// Static only: all state lives in the two static fields and is shared by every caller.
    /// </summary>
    public static class LocaleStringFinder2
    {
        /// <summary>
        /// One loaded dictionary per locale code, where a null slot means nothing has been loaded
        /// for that code yet. The array has 22 slots, so every code from GetLocaleCode (0 to 21)
        /// fits.
        /// </summary>
        private static Dictionary<uint, string>[] _localeCache;
        /// <summary>
        /// Dictionary for the locale of the most recent GetStrings call; it is reassigned on every
        /// call before it is read.
        /// </summary>
        private static Dictionary<uint, string> _currentCache;

        private static void InitCache()
        {
            // Allocated lazily on the first lookup, with every slot starting null.
            if (_localeCache == null) _localeCache = new Dictionary<uint, string>[22];
        }

        /// <summary>
        /// Passes a null locale, so the installation's locale is used, and returns the single
        /// result: null when the key is zero or absent.
        /// </summary>
        public static string GetString(uint localeKey)
        {
            return
                GetStrings(null, localeKey)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Same as the locale overload with the installation locale; the result has one slot per
        /// key, in key order.
        /// </summary>
        public static string[] GetStrings(params uint[] localeKeys)
        {
            return GetStrings(null, localeKeys);
        }

        /// <summary>
        /// Returns null for a missing key, while an empty translation may be replaced by the en_US
        /// text.
        /// </summary>
        public static string GetString(string locale, uint localeKey)
        {
            return
                GetStrings(locale, localeKey)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Results are positional: resultStrings[i] answers localeKeys[i], and a zero or unfound
        /// key leaves null. Example: for keys {0, 0x10, 0x20} where only 0x10 exists, the result is
        /// {null, text, null}.
        /// </summary>
        public static string[] GetStrings(string locale, params uint[] localeKeys)
        {
            if (localeKeys == null || localeKeys.Length == 0)
                return new string[0];

            // FirstOrDefault over uints yields 0 only when every key is 0, so this returns an
            // all-null array of the same length without touching the disk; for example, {0, 0}
            // gives {null, null}.
            if (localeKeys.FirstOrDefault(k => k != 0) == 0)
                return new string[localeKeys.Length];

            InitCache();

            // The code selects the cache slot. Unlisted tags map to 0, the same slot as en_US.
            var localeCode = GetLocaleCode(locale ?? GameInstallation.Locale);
            if (_localeCache[localeCode] == null)
            {
                // Unlisted tags also map to ENG_US here, so slot 0 and the file name stay
                // consistent.
                var localeName = GetLocaleName(locale ?? GameInstallation.Locale);
                var filename = $"Strings_{localeName}.package";

                // Directories are read in the order Common, Deltas, GamePacks. Later files
                // overwrite earlier values for the same key, so the last file read that contains a
                // key supplies its text.
                foreach (var directory in
                    ResourceFinder2.GetGameDirectories(ResourceFinder2.GameDirectories.Common |
                                                       ResourceFinder2.GameDirectories.Deltas |
                                                       ResourceFinder2.GameDirectories.GamePacks))
                {
                    foreach (var file in Directory.EnumerateFiles(directory, filename))
                    {
                        // Any exception while reading a package is swallowed and that file is
                        // skipped. If no file loads, the slot stays null, every result is null,
                        // and the next call scans the disk again.
                        try
                        {
                            using (var package = Package.Open(file))
                            {
                                // Only the first STBL resource in each package is read.
                                var stbl = package.Find(FileTypes.STBL, null, null);
                                var stringTable = StringTable.Open(package.GetResource(stbl.Value));
                                // The first table loaded becomes the locale's dictionary, and
                                // later tables are merged into it key by key.
                                if (_localeCache[localeCode] == null)
                                {
                                    _currentCache = _localeCache[localeCode] = stringTable.Entries;
                                }
                                else
                                {
                                    _currentCache = _localeCache[localeCode];
                                    foreach (var item in stringTable.Entries)
                                    {
                                        _currentCache[item.Key] = item.Value;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else
            {
                _currentCache = _localeCache[localeCode];
            }


            _currentCache = _localeCache[localeCode];

            // store the intermediate results here
            string[] resultStrings = new string[localeKeys.Length];

            if (_currentCache != null)
            {
                // we'll do a single pass to find everything, keep track of the things we've didn't find yet
                int totalStrings = localeKeys.Length;
                // Set when any found value is null or empty, which requests the en_US fallback
                // pass below.
                bool localeDefaults = false;
                // Counts only nonzero keys; duplicate nonzero keys each count, and each position
                // is filled separately when its entry is met.
                int unfinishedStrings = 0;
                for (int i = 0; i < totalStrings; ++i)
                {
                    // empty keys count as finished from the start
                    if (localeKeys[i] != 0)
                        ++unfinishedStrings;
                }

                // Scans the whole dictionary once instead of indexing it per key, so the cost is
                // entries times keys until every key is found.
                foreach (var item in _currentCache)
                {
                    for (int i = 0; i < totalStrings; ++i)
                    {
                        if (localeKeys[i] != 0 && resultStrings[i] == null && localeKeys[i] == item.Key)
                        {
                            // locale entry we were looking for has been found!
                            resultStrings[i] = item.Value;
                            --unfinishedStrings;

                            // detect if we found an empty string because we should default check the en_US one 
                            if (!localeDefaults && string.IsNullOrEmpty(item.Value))
                                localeDefaults = true;
                        }
                    }

                    // finish early if we've found everything
                    if (unfinishedStrings <= 0)
                        break;
                }

                // if there were string defaults detected, we must do a second pass on the default locale 
                // containing the untranslated string  that we didn't find before, before blindly returning it
                if (localeDefaults || unfinishedStrings > 0)
                {
                    // Code 0 covers en_US and every unlisted tag, which get no fallback, so the
                    // recursive call below never recurses again.
                    if (localeCode != 0)
                    {
                        var defaultLocaleIndices = new List<uint>(1);
                        for (int i = 0; i < totalStrings; ++i)
                        {
                            // Only keys whose value was found but empty are retried; keys not
                            // found at all stay null.
                            if (localeKeys[i] != 0 && resultStrings[i] == string.Empty)
                            {
                                defaultLocaleIndices.Add(localeKeys[i]);
                            }
                        }

                        // The recursive call loads and caches the en_US table if needed, and its
                        // results line up in order with defaultLocaleIndices.
                        var fallbackStrings = GetStrings("en_US", defaultLocaleIndices.ToArray());
                        int fallbackIndex = 0;
                        for (int i = 0; i < totalStrings; ++i)
                        {
                            if (localeKeys[i] != 0 && resultStrings[i] == string.Empty)
                            {
                                // An en_US miss keeps the empty string instead of null, and
                                // fallbackIndex advances either way to stay aligned. Example: {"",
                                // "x", ""} with the second en_US lookup missing becomes {en1, "x",
                                // ""}.
                                if (fallbackStrings[fallbackIndex] != null)
                                {
                                    resultStrings[i] = fallbackStrings[fallbackIndex];
                                }

                                ++fallbackIndex;
                            }
                        }
                    }
                }
            }

            return resultStrings;
        }

        /// <summary>
        /// Searches the given package files with the installation locale.
        /// </summary>
        public static string[] FindStrings(string[] ppfiles, params uint[] localeKeys)
        {
            return FindStrings(ppfiles, GameInstallation.Locale, localeKeys);
        }

        /// <summary>
        /// Unlike GetStrings, nothing is cached and no en_US pass is made. Files are read in the
        /// given order, and the first table that has a key supplies its value.
        /// </summary>
        public static string[] FindStrings(string[] ppfiles, string locale, params uint[] localeKeys)
        {
            if (localeKeys == null || localeKeys.Length == 0)
                return new string[0];

            var result = new string[localeKeys.Length];
            if (ppfiles != null && ppfiles.Length != 0)
            {
                var localeCode = GetLocaleCode(locale);
                // Counts every position including zero keys, so a zero key that no table contains
                // keeps the search going through all files.
                var remainingStrings = localeKeys.Length;
                foreach (var file in ppfiles)
                {
                    // The package is disposed once this file has been searched.
                    using var package = Package.Open(file);
                    // STBL entries are sorted by group so that, among several matches, the lowest
                    // group is taken.
                    var entries =
                        package.FindAll(FileTypes.STBL, null, null)
                            .OrderBy(k => k.mGroup)
                            .ToList();
                    if (entries != null && entries.Count > 0)
                    {
                        // The top byte of mInstanceEx is compared with the locale code; for
                        // example, 0x07xxxxxx masked and shifted by 24 gives 7, the code for
                        // fr_FR.
                        IEnumerable<Package.IndexEntry> enus = entries.Where(k => ((k.mInstanceEx & 0xFF000000) >> 24) == localeCode);
                        // When the filter matches nothing, FirstOrDefault returns a default entry
                        // with mType 0, so mType 0 means no match. The search then tries code 0
                        // and finally any STBL in the file.
                        if (enus.FirstOrDefault().mType == 0)
                        {
                            enus = entries.Where(k => ((k.mInstanceEx & 0xFF000000) >> 24) == 0);
                            if (enus.FirstOrDefault().mType == 0)
                            {
                                enus = entries;
                            }
                        }

                        // Only one table per file is read.
                        var entry = enus.FirstOrDefault();
                        if (entry.mType != 0)
                        {
                            var stringTable = entry;
                            var localeList = StringTable.Open(package.GetResource(stringTable)).Entries;
                            foreach (var item in localeList)
                            {
                                for (int i = 0; i < localeKeys.Length; ++i)
                                {
                                    // Duplicate keys are each filled, and each one decrements
                                    // remainingStrings.
                                    if (result[i] == null && localeKeys[i] == item.Key)
                                    {
                                        result[i] = item.Value;
                                        --remainingStrings;
                                    }
                                }

                                if (remainingStrings <= 0)
                                    break;
                            }

                            // Stops opening further files once every position is filled.
                            if (remainingStrings <= 0)
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the cache index used by GetStrings and the byte compared with the top of
        /// mInstanceEx in FindStrings; unlisted or null tags give 0.
        /// </summary>
        private static int GetLocaleCode(string locale)
        {
            switch (locale)
            {
                case "en_US":
                    return 0;

                case "cs_CZ":
                    return 3;

                case "da_DK":
                    return 4;

                case "de_DE":
                    return 8;

                case "es_ES":
                    return 19;

                case "fi_FI":
                    return 6;

                case "fr_FR":
                    return 7;

                case "it_IT":
                    return 11;

                case "ja_JP":
                    return 12;

                case "ko_KR":
                    return 13;

                case "nl_NL":
                    return 5;

                case "no_NO":
                    return 14;

                case "pl_PL":
                    return 15;

                case "pt_BR":
                    return 17;

                case "ru_RU":
                    return 18;

                case "sv_SE":
                    return 21;

                case "zh_TW":
                    return 2;
            }

            return 0;
        }

        /// <summary>
        /// Builds the file-name part: for example, "fr_FR" gives FRE_FR and so
        /// Strings_FRE_FR.package, and unlisted tags fall back to ENG_US.
        /// </summary>
        private static string GetLocaleName(string locale)
        {
            switch (locale)
            {
                case "en_US":
                    return "ENG_US";

                case "cs_CZ":
                    return "CZE_CZ";

                case "da_DK":
                    return "DAN_DK";

                case "de_DE":
                    return "GER_DE";

                case "es_ES":
                    return "SPA_ES";

                case "fi_FI":
                    return "FIN_FI";

                case "fr_FR":
                    return "FRE_FR";

                case "it_IT":
                    return "ITA_IT";

                case "ja_JP":
                    return "JPN_JP";

                case "ko_KR":
                    return "KOR_KR";

                case "nl_NL":
                    return "DUT_NL";

                case "no_NO":
                    return "NOR_NO";

                case "pl_PL":
                    return "POL_PL";

                case "pt_BR":
                    return "POR_BR";

                case "ru_RU":
                    return "RUS_RU";

                case "sv_SE":
                    return "SWE_SE";

                case "zh_TW":
                    return "CHT_CN";
            }

            return "ENG_US";
        }
    }
}
