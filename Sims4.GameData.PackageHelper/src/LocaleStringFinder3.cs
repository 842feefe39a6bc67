/*
 * Resolves 32-bit string keys to localized text from the game's string-table (STBL) resources, in
 * v2.x style. GetStrings and GetStringsEx first fill the shared static caches from the game's
 * Strings_???_??.package files. They then search each cached StringTableCollection, and can
 * optionally scan user mod packages into a separate cache. Tables are grouped by their instance
 * with the top locale byte masked off, so one collection holds every loaded locale of the same
 * table. FindStrings skips the caches and reads a single table straight from each package it is
 * given.
 */
using Sims4.Common;
using Sims4.GameData.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
#pragma warning disable CS0618 // Type or member is obsolete

namespace Sims4.GameData.PackageHelper //Maintain backward compatibility
{
	/// <summary>
	/// This class is provided for backward compatibility with v2.x only.
	/// </summary>
	public static class LocaleStringFinder3
	{
		/// <summary>
		/// Result of the Ex lookups; Locale is the locale the text was actually found in, which can
		/// differ from the one requested after a fallback.
		/// </summary>
		public struct LocaleStringValue
		{
			public uint Key { get; set; }
			public string Value { get; set; }
			public LocaleName Locale { get; set; }

			/// <summary>
			/// Returns an empty string rather than null when the key was never resolved.
			/// </summary>
			public override string ToString() => Value ?? "";
		}
	
		[Obsolete]
		public enum LocaleName
		{
			/// <summary>
			/// Each value equals the locale byte stored in the top eight bits of an STBL instance,
			/// which is how resources are matched to a locale below.
			/// </summary>
			English = 0,
			Czech = 3,
			Danish = 4,
			German = 8,
			Spanish = 19,
			Finnish = 6,
			French = 7,
			Italian = 11,
			Japanese = 12,
			Korean = 13,
			Dutch = 5,
			Norwegian = 14,
			Polish = 15,
			Portuguese = 17,
			Russian = 18,
			Swedish = 21,
			Chinese = 2,
			/// <summary>
			/// GetLocaleCode never returns -1, so Auto is not produced by any conversion in this
			/// class.
			/// </summary>
			Auto = -1,
		}

		private static string GetGameInstallDir() => Sims4.GameInfo.GameInstallation.InstallDir;
		private static string GetGameLocale() => Sims4.GameInfo.GameInstallation.Locale;

		/// <summary>
		/// Holds every loaded locale of one string table; Id is the resource instance with its
		/// locale byte cleared.
		/// </summary>
		private class StringTableCollection
		{
			public StringTableCollection(ulong id)
			{
				Id = id;
				Locales = new List<StringTableCollectionItem>();
			}

			public PackageReference Source
			{
				get
				{
					// Reports the package of the first locale added, not one per locale.
					if (Locales.Count > 0) return Locales.FirstOrDefault().Source;
					return null;
				}
			}

			public ulong Id { get; set; }
			public List<StringTableCollectionItem> Locales { get; }

			/// <summary>
			/// Fallback happens only when a table for the requested locale exists but lacks the
			/// key; if no table for that locale was loaded, null is returned at once. With German
			/// requested and French as the game locale, a key missing from German is looked up in
			/// French only, with allowFallbacks false, so English is not tried. English is the
			/// second choice only when the requested locale already is the game locale.
			/// </summary>
			public string GetString(uint key, LocaleName locale = LocaleName.English, bool allowFallbacks = true)
			{
				var lit = Locales.FirstOrDefault(k => k.Locale == locale);
				if (lit != null)
				{
					if (lit.Entries.TryGetValue(key, out var text)) return text;

					if (allowFallbacks)
					{
						var flocale = (LocaleName)GetLocaleCode(GetGameLocale());
						if (flocale != locale) return GetString(key, flocale, false);
						else if (locale != LocaleName.English) return GetString(key, LocaleName.English, false);
					}
				}

				return null;
			}

			/// <summary>
			/// Same search as GetString, but fallbackLocale reports the locale of the last table
			/// tried, so the caller learns where the text came from.
			/// </summary>
			public string GetStringEx(uint key, LocaleName locale, bool allowFallbacks, out LocaleName fallbackLocale)
			{
				var lit = Locales.FirstOrDefault(k => k.Locale == locale);
				if (lit != null)
				{
					fallbackLocale = locale;

					if (lit.Entries.TryGetValue(key, out var text)) return text;

					if (allowFallbacks)
					{
						var flocale = (LocaleName)GetLocaleCode(GetGameLocale());
						if (flocale != locale) return GetStringEx(key, flocale, false, out fallbackLocale);
						else if (locale != LocaleName.English) return GetStringEx(key, LocaleName.English, false, out fallbackLocale);
					}
				}

				fallbackLocale = locale;
				return null;
			}
		}

		/// <summary>
		/// One locale's table within a collection; Entries is assigned after construction, once the
		/// resource has been extracted and parsed.
		/// </summary>
		private class StringTableCollectionItem
		{
			public StringTableCollectionItem(LocaleName locale, StringTableCollection parent, PackageReference source)
			{
				Locale = locale;
				Parent = parent;
				Source = source;
			}

			public StringTableCollection Parent { get; }
			public PackageReference Source { get; set; }
			public LocaleName Locale { get; set; }
			public Dictionary<uint, string> Entries { get; set; }
		}

		/// <summary>
		/// Built from the game's string packages; keyed by the masked instance shared by all
		/// locales of a table.
		/// </summary>
		private static Dictionary<ulong, StringTableCollection> _globalCache = null;
		/// <summary>
		/// Locales that produced at least one table in the global cache; used to decide whether a
		/// new scan is needed.
		/// </summary>
		private static List<LocaleName> _globalLocales = null;
		/// <summary>
		/// Tables loaded from user mods, kept apart from game tables and filled only when
		/// searchMods is set.
		/// </summary>
		private static Dictionary<ulong, StringTableCollection> _externalCache = null;

		/// <summary>
		/// Creates the caches on first use; it must run before InitGlobalCache, which reads
		/// _globalLocales.
		/// </summary>
		private static void InitCache()
		{
			if (_globalCache == null)
			{
				_globalCache = new Dictionary<ulong, StringTableCollection>();
				_globalLocales = new List<LocaleName>();
			}

			if (_externalCache == null)
			{
				_externalCache = new Dictionary<ulong, StringTableCollection>();
			}
		}

		/// <summary>
		/// A scan runs only while the requested locale is absent from _globalLocales. Because only
		/// locales that yielded a table get recorded, a locale with no table causes another scan on
		/// the next call.
		/// </summary>
		private static void InitGlobalCache(LocaleName locale)
		{
			if (_globalLocales.IndexOf(locale) == -1)
			{
				// Only top-level files in the common, delta and pack folders whose names fit the
				// Strings_???_??.package pattern are read.
				var ppfiles = ResourceFinder3.GetPackageFiles(GameDirectories.Common | GameDirectories.Deltas | GameDirectories.Packs, SearchOption.TopDirectoryOnly, "Strings_???_??.package");
				LocaleName locale_global = (LocaleName)GetLocaleCode(GetGameLocale());
				foreach (var sri in ResourceFinder3.Default.FindAll(ppfiles, FileTypes.STBL))
				{
					// Example: an mInstanceEx of 0x08ABCDEF keeps 0x08000000, which is shifted to
					// 8, German.
					var rif = (LocaleName)(int)((sri.Entry.mInstanceEx & 0xFF000000) >> 24);
					// Besides the requested locale, the game locale and English are loaded as
					// well, so the fallbacks in StringTableCollection have tables to use.
					if (rif == locale || rif == locale_global || rif == LocaleName.English)
					{
						// Example: 0x08ABCDEF00001234 becomes 0x00ABCDEF00001234, so all locales
						// of a table share one collection.
						var rinstance = sri.Entry.FullInstance & 0x00FFFFFFFFFFFFFF;
						if (!_globalCache.TryGetValue(rinstance, out var rco))
							_globalCache[rinstance] = rco = new StringTableCollection(rinstance);

						var lit = rco.Locales.FirstOrDefault(k => k.Locale == rif);
						// The first table found for an instance and locale wins; later duplicates
						// are not parsed.
						if (lit == null)
						{
							lit = new StringTableCollectionItem(rif, rco, sri.Source);
							using (var fs = Package.ExtractResource(sri.Source.Path, sri.Entry))
							{
								var st = StringTable.Open(fs);
								lit.Entries = st.Entries;
							}
							rco.Locales.Add(lit);
						}

						if (_globalLocales.IndexOf(rif) == -1) _globalLocales.Add(rif);
					}
				}

			}
		}

		private static void CollectLocale()
		{
			var ppfiles = ResourceFinder3.GetPackageFiles(GameDirectories.Common, SearchOption.TopDirectoryOnly, "Strings_???_??.package");
			// Example: "Strings_ENG_US" gives Substring(8, 6) = "ENG_US", which GetLocaleCode
			// reads as "eng" and maps to 0.
			ppfiles.Select(file => (LocaleName)GetLocaleCode(Path.GetFileNameWithoutExtension(file).Substring(8, 6)));
		}

		/// <summary>
		/// Get a locale string by type-3 hash.
		/// </summary>
		/// <param name="localeKey">The type-3 hash to lookup.</param>
		/// <returns>Localized string originally encoded in StringTable resource.</returns>
		/// <remarks>Since the hash itself is encoded in FNV-32Bit, the hash itself should be sufficient to identify the encoded terms. However, hashing is a lossy process, so this could result in false-positives.</remarks>
		public static string GetString(uint localeKey) {
			// The thread's UI culture, not the game locale, picks the locale, and mods are not
			// searched.
			return GetStrings((LocaleName)GetLocaleCode(System.Threading.Thread.CurrentThread.CurrentUICulture.Name), new uint[] { localeKey }, false).FirstOrDefault();
		}

		/// <summary>
		/// Get a locale string by type-3 hash
		/// </summary>
		/// <param name="localeKey">The type-3 hash to lookup.</param>
		/// <param name="searchMods">Indicates whether to search in user-made mods.</param>
		/// <returns>Localized string originally encoded in StringTable resource.</returns>
		/// <remarks>Since the hash itself is encoded in FNV-32Bit, the hash itself should be sufficient to identify the encoded terms. However, hashing is an irreversible transformation process, so this could result in false-positives.</remarks>
		public static string GetString(uint localeKey, bool searchMods) {
			return GetStrings((LocaleName)GetLocaleCode(System.Threading.Thread.CurrentThread.CurrentUICulture.Name), new uint[] { localeKey }, searchMods).FirstOrDefault();
		}

		/// <summary>
		/// Get multiple locale strings by type-3 hashes
		/// </summary>
		/// <param name="localeKeys">Array of type-3 hashes to lookup.</param>
		/// <returns>Array of localized strings originally encoded in StringTable resources.</returns>
		/// <remarks>Since the hash itself is encoded in FNV-32Bit, the hash itself should be sufficient to identify the encoded terms. However, hashing is an irreversible transformation process, so this could result in false-positives.</remarks>
		public static string[] GetStrings(params uint[] localeKeys) {
			return GetStrings((LocaleName)GetLocaleCode(System.Threading.Thread.CurrentThread.CurrentUICulture.Name), localeKeys, false);
		}

		/// <summary>
		/// Get a locale string by type-3 hash
		/// </summary>
		/// <param name="locale">Locale of term.</param>
		/// <param name="localeKey">The type-3 hash to lookup.</param>
		/// <param name="searchMods">Indicates whether to search in user-made mods.</param>
		/// <returns>Localized string originally encoded in StringTable resource.</returns>
		/// <remarks>Since the hash itself is encoded in FNV-32Bit, the hash itself should be sufficient to identify the encoded terms. However, hashing is an irreversible transformation process, so this could result in false-positives.</remarks>
		public static string GetString(LocaleName locale, uint localeKey, bool searchMods = false)
		{
			return GetStrings(locale, new uint[] { localeKey }, searchMods).FirstOrDefault();
		}

		/// <summary>
		/// Get multiple locale strings by type-3 hashes
		/// </summary>
		/// <param name="locale">Locale of term.</param>
		/// <param name="localeKeys">Array of type-3 hashes to lookup.</param>
		/// <returns>Array of localized strings originally encoded in StringTable resources.</returns>
		/// <remarks>Since the hash itself is encoded in FNV-32Bit, the hash itself should be sufficient to identify the encoded terms. However, hashing is an irreversible transformation process, so this could result in false-positives.</remarks>
		public static string[] GetStrings(LocaleName locale, params uint[] localeKeys) {
			// This overload searches mods, unlike the params overload without a locale, which
			// passes false.
			return GetStrings(locale, localeKeys, true);
		}

		/// <summary>
		/// <see cref="Sims4.Localization.LocaleCode"/> values are the same table codes as <see cref="LocaleName"/>.
		/// </summary>
		public static string GetString(Sims4.Localization.LocaleCode locale, uint localeKey, bool searchMods = false) => GetString((LocaleName)(int)locale, localeKey, searchMods);

		/// <summary>
		/// Casts the code straight to LocaleName, relying on the equal numbering noted above.
		/// </summary>
		public static string[] GetStrings(Sims4.Localization.LocaleCode locale, params uint[] localeKeys) => GetStrings((LocaleName)(int)locale, localeKeys);

		/// <summary>
		/// A null or empty key array gives an empty array; an array whose keys are all zero gives
		/// one null per key without touching any cache.
		/// </summary>
		public static string[] GetStrings(LocaleName locale, uint[] localeKeys, bool searchMods) {
			if (localeKeys == null || localeKeys.Length == 0) return new string[0];
			else if (localeKeys.FirstOrDefault(k => k != 0) == 0) return new string[localeKeys.Length];

			InitCache();
			InitGlobalCache(locale);

			int dkeys = localeKeys.Length;
			// Counts keys still unresolved; reaching zero ends the key loop early, and the outer
			// loop then finds nothing left to fill.
			int skeys = dkeys;

			var strs = new string[dkeys];

			// Collections are visited in dictionary order, and the first collection that yields
			// text for a key fixes that key's result.
			foreach (var tco in _globalCache)
			{
				for (int k = 0; k < dkeys; k++)
				{
					if (strs[k] == null)
					{
						var s = tco.Value.GetString(localeKeys[k], locale);
						if (s != null)
						{
							// Stored text holds a literal backslash-n sequence, which becomes the
							// platform newline here.
							if (s != null) strs[k] = s.Replace("\\n", System.Environment.NewLine);
							if (--skeys <= 0) break;
						}
					}
				}
			}

			// The mod scan runs only when keys remain unresolved and searchMods is set; it
			// enumerates every package under the mods folder, recursively, on every such call.
			if (skeys > 0 & searchMods)
			{
				var locale_stbl = (LocaleName)GetLocaleCode(GetGameLocale());
				var ppfiles = ResourceFinder3.GetPackageFiles(GameDirectories.UserMods, SearchOption.AllDirectories, "*.package");
				foreach (var sri in ResourceFinder3.Default.FindAll(ppfiles, FileTypes.STBL))
				{
					var rif = (LocaleName)(int)((sri.Entry.mInstanceEx & 0xFF000000) >> 24);
					if (rif == locale || rif == locale_stbl || rif == LocaleName.English)
					{
						var rinstance = sri.Entry.FullInstance & 0x00FFFFFFFFFFFFFF;
						if (!_externalCache.TryGetValue(rinstance, out var rco))
							_externalCache[rinstance] = rco = new StringTableCollection(rinstance);
						var lit = rco.Locales.FirstOrDefault(k => k.Locale == rif);
						if (lit == null)
						{
							lit = new StringTableCollectionItem(rif, rco, sri.Source);
							using (var fs = Package.ExtractResource(sri.Source.Path, sri.Entry))
							{
								var st = StringTable.Open(fs);
								lit.Entries = st.Entries;
							}
							rco.Locales.Add(lit);
						}

						// Lookups run on the collection just extended, so a key can resolve as
						// soon as a table holding it has been added, even a table cached by an
						// earlier call.
						for (int k = 0; k < dkeys; k++)
						{
							if (strs[k] == null)
							{
								var s = rco.GetString(localeKeys[k], locale);
								if (s != null)
								{
									if (s != null) strs[k] = s.Replace("\\n", System.Environment.NewLine);
									if (--skeys <= 0) break;
								}
							}
						}
					}
				}
			}

			return strs;
		}

		/// <summary>
		/// Uses the thread's UI culture, like GetString(uint).
		/// </summary>
		public static LocaleStringValue GetStringEx(uint localeKey, bool searchMods = false)
		{
			return GetStringsEx((LocaleName)GetLocaleCode(System.Threading.Thread.CurrentThread.CurrentUICulture.Name), new uint[] { localeKey }, searchMods).FirstOrDefault();
		}

		/// <summary>
		/// Mirrors GetStrings, but each element also carries its key and the locale it was resolved
		/// in. The empty and all-zero checks return default elements, whose Key is 0 and Value
		/// null.
		/// </summary>
		public static LocaleStringValue[] GetStringsEx(LocaleName locale, uint[] localeKeys, bool searchMods)
		{
			if (localeKeys == null || localeKeys.Length == 0) return new LocaleStringValue[0];
			else if (localeKeys.FirstOrDefault(k => k != 0) == 0) return new LocaleStringValue[localeKeys.Length];

			InitCache();
			InitGlobalCache(locale);

			int dkeys = localeKeys.Length;
			int skeys = dkeys;

			var strs = new LocaleStringValue[dkeys];

			foreach (var tco in _globalCache)
			{
				for (int k = 0; k < dkeys; k++)
				{
					// Keys are written on the first pass; if the global cache is empty they stay 0
					// until the mod loop below sets them.
					strs[k].Key = localeKeys[k];
					if (strs[k].Value == null)
					{
						var s = tco.Value.GetStringEx(localeKeys[k], locale, true, out LocaleName l);
						if (s != null)
						{
							strs[k].Locale = l;
							strs[k].Value = s.Replace("\\n", System.Environment.NewLine);
							if (--skeys <= 0) break;
						}
					}
				}
			}

			if (skeys > 0 & searchMods)
			{
				var locale_stbl = (LocaleName)GetLocaleCode(GetGameLocale());
				var ppfiles = ResourceFinder3.GetPackageFiles(GameDirectories.UserMods, SearchOption.AllDirectories, "*.package");
				foreach (var sri in ResourceFinder3.Default.FindAll(ppfiles, FileTypes.STBL))
				{
					var rif = (LocaleName)(int)((sri.Entry.mInstanceEx & 0xFF000000) >> 24);
					if (rif == locale || rif == locale_stbl || rif == LocaleName.English)
					{
						var rinstance = sri.Entry.FullInstance & 0x00FFFFFFFFFFFFFF;
						if (!_externalCache.TryGetValue(rinstance, out var rco))
							_externalCache[rinstance] = rco = new StringTableCollection(rinstance);
						var lit = rco.Locales.FirstOrDefault(k => k.Locale == rif);
						if (lit == null)
						{
							lit = new StringTableCollectionItem(rif, rco, sri.Source);
							using (var fs = Package.ExtractResource(sri.Source.Path, sri.Entry))
							{
								var st = StringTable.Open(fs);
								lit.Entries = st.Entries;
							}
							rco.Locales.Add(lit);
						}

						for (int k = 0; k < dkeys; k++)
						{
							// Fills in a key left unset when the global pass never ran its loop.
							if (strs[k].Key == 0) strs[k].Key = localeKeys[k];
							if (strs[k].Value == null)
							{
								var s = rco.GetStringEx(localeKeys[k], locale, true, out LocaleName l);
								if (s != null)
								{
									strs[k].Locale = l;
									strs[k].Value = s.Replace("\\n", System.Environment.NewLine);
									if (--skeys <= 0) break;
								}
							}
						}
					}
				}
			}
			return strs;
		}

		/// <summary>
		/// Defaults to the game's install locale.
		/// </summary>
		public static string[] FindStrings(string[] ppfiles, params uint[] localeKeys)
		{
			return FindStrings(ppfiles, GetGameLocale(), localeKeys);
		}

		/// <summary>
		/// Returns one slot per key, in the order of localeKeys; slots whose key is not found stay
		/// null. Packages are searched in the order given, and each package contributes at most one
		/// table.
		/// </summary>
		public static string[] FindStrings(string[] ppfiles, string locale, params uint[] localeKeys)
		{
			if (localeKeys == null || localeKeys.Length == 0) return new string[0];
			var celkeys = localeKeys.Length;

			var strarr = new string[celkeys];
			// With no package paths, every slot comes back null.
			if (ppfiles != null && ppfiles.Length != 0)
			{
				var locale_code = GetLocaleCode(locale);
				var nl = celkeys;
				foreach (var male in ppfiles)
				{
					var pkg = Package.Open(male);
					// Tables are ordered by group so the pick below is the lowest-group table of
					// the chosen locale.
					var stbls = pkg.FindAll(FileTypes.STBL).OrderBy(k => k.mGroup).ToList();
					if (stbls != null && stbls.Count > 0)
					{
						IEnumerable<Package.IndexEntry> candidates = stbls.Where(k => (long)((k.mInstanceEx & 0xFF000000) >> 24) == locale_code);
						// An entry whose mType is 0 is treated as no match. The choice then falls
						// back to locale byte 0 (English), and after that to any table in the
						// package.
						if (candidates.FirstOrDefault().mType == 0)
						{
							candidates = stbls.Where(k => ((k.mInstanceEx & 0xFF000000) >> 24) == 0);
							if (candidates.FirstOrDefault().mType == 0) candidates = stbls;
						}

						var stbl = candidates.FirstOrDefault();
						if (stbl.mType != 0)
						{
							try
							{
								StringTable st;
								using (var fs = pkg.OpenResource(stbl, false))
								{
									st = StringTable.Open(fs);
								}
								// Duplicate keys in localeKeys are filled separately, and each
								// filled slot lowers nl once.
								foreach (var gkey in st.Entries)
								{
									for (int i = 0; i < localeKeys.Length; i++)
									{
										if (strarr[i] == null && localeKeys[i] == gkey.Key)
										{
											strarr[i] = gkey.Value;
											nl--;
										}
									}
									if (nl <= 0)
									{
										break;
									}
								}
							}
							catch { }
							// Stops reading further packages once every slot has text. Unlike
							// GetStrings, this path keeps backslash-n sequences as they are.
							if (nl <= 0) break;
						}
					}
				}
			}

			return strarr;
		}

		/// <summary>
		/// Only the part before the first '-' or '_' counts, lowercased, so "de-DE", "de_DE" and
		/// "GER_DE" all give 0x08. Null is read as "en", and unknown codes give 0, English.
		/// </summary>
		private static int GetLocaleCode(string locale)
		{
			switch ((locale?.Split('-', '_')[0] ?? "en").ToLowerInvariant())
			{
				case "en": case "eng": return 0x00;
				case "cs": case "cze": return 0x03;
				case "da": case "dan": return 0x04;
				case "de": case "ger": return 0x08;
				case "es": case "spa": return 0x13;
				case "fi": case "fin": return 0x06;
				case "fr": case "fre": return 0x07;
				case "it": case "ita": return 0x0B;
				case "ja": case "jpn": return 0x0C;
				case "ko": case "kor": return 0x0D;
				case "nl": case "dut": return 0x05;
				case "no": case "nor": return 0x0E;
				case "pl": case "pol": return 0x0F;
				case "pt": case "por": return 0x11;
				case "ru": case "rus": return 0x12;
				case "sv": case "swe": return 0x15;
				case "zh": case "cht": return 0x02;
				default: return 0x00;
			}
		}

		/// <summary>
		/// Matches only lowercased underscore forms such as "de_de"; "de-DE" or any unlisted code
		/// gives ENG_US.
		/// </summary>
		private static string GetLocaleName(string locale)
		{
			switch (locale.ToLowerInvariant())
			{
				case "en_us": return "ENG_US";
				case "cs_cz": return "CZE_CZ";
				case "da_dk": return "DAN_DK";
				case "de_de": return "GER_DE";
				case "es_es": return "SPA_ES";
				case "fi_fi": return "FIN_FI";
				case "fr_fr": return "FRE_FR";
				case "it_it": return "ITA_IT";
				case "ja_jp": return "JPN_JP";
				case "ko_kr": return "KOR_KR";
				case "nl_nl": return "DUT_NL";
				case "no_no": return "NOR_NO";
				case "pl_pl": return "POL_PL";
				case "pt_br": return "POR_BR";
				case "ru_ru": return "RUS_RU";
				case "sv_se": return "SWE_SE";
				case "zh_tw": return "CHT_CN";
				default: return "ENG_US";
			}
		}

		/// <summary>
		/// Maps each enum value to its file-style tag; Auto and undefined values give ENG_US.
		/// </summary>
		private static string GetLocaleName(LocaleName locale)
		{
			switch (locale)
			{
				case LocaleName.English: return "ENG_US";
				case LocaleName.Czech: return "CZE_CZ";
				case LocaleName.Danish: return "DAN_DK";
				case LocaleName.German: return "GER_DE";
				case LocaleName.Spanish: return "SPA_ES";
				case LocaleName.Finnish: return "FIN_FI";
				case LocaleName.French: return "FRE_FR";
				case LocaleName.Italian: return "ITA_IT";
				case LocaleName.Japanese: return "JPN_JP";
				case LocaleName.Korean: return "KOR_KR";
				case LocaleName.Dutch: return "DUT_NL";
				case LocaleName.Norwegian: return "NOR_NO";
				case LocaleName.Polish: return "POL_PL";
				case LocaleName.Portuguese: return "POR_BR";
				case LocaleName.Russian: return "RUS_RU";
				case LocaleName.Swedish: return "SWE_SE";
				case LocaleName.Chinese: return "CHT_CN";
				default: return "ENG_US";
			}
		}
	}
}
