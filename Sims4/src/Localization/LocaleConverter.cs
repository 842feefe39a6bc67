using System;

namespace Sims4.Localization {
	/// <summary>English locale codes.</summary>
	public static class LocaleConverter {
		public const string ChineseSimplified = "zh_CN";
		/// <summary>
		/// Chinese and ChineseTraditional share one code, so both resolve to the same string.
		/// </summary>
		public const string Chinese = "zh_TW";
		public const string ChineseTraditional = "zh_TW";
		public const string Czech = "cs_CZ";
		public const string Danish = "da_DK";
		public const string Dutch = "nl_NL";
		public const string English = "en_US";
		public const string Finnish = "fi_FI";
		public const string French = "fr_FR";
		public const string German = "de_DE";
		public const string Italian = "it_IT";
		public const string Japanese = "ja_JP";
		public const string Korean = "ko_KR";
		public const string Norwegian = "no_NO";
		public const string Polish = "pl_PL";
		public const string Portuguese = "pt_BR";
		public const string Russian = "ru_RU";
		public const string Spanish = "es_ES";
		public const string Swedish = "sv_SE";
		public const string Greek_Unused = "el_GR";
		public const string Hugarian_Unused = "hu_HU";
		public const string Portuguese_Portugal_Unused = "pt_PT";
		public const string Spanish_Mexico_Unused = "es_MX";
		/// <summary>
		/// Meant to be used with IsEnumValid as the upper bound and the values to skip.
		/// </summary>
		internal static readonly int CODES_max = (int)LocaleCode.MaxValue;
		internal static readonly int[] CODES_excludes = { 9, 10, 16, 20, 22 };
		public const string
			Thai_Unused = "th_TH";

		/// <summary>
		/// Gets the locale name for the specified language code (e.g. 'LocaleCode.English' => 'en_US').
		/// </summary>
		public static string ToString(LocaleCode localeCode, string defaultCurrentValue = null, bool allowUnused = false) {
			// defaultCurrentValue and allowUnused are not consulted; unmatched codes always give
			// "en_US".
			switch (localeCode) {
				case LocaleCode.English:
					return English;

				case LocaleCode.ChineseSimplified:
					return ChineseSimplified;

				case LocaleCode.Chinese:
					return Chinese;

				case LocaleCode.Czech:
					return Czech;

				case LocaleCode.Danish:
					return Danish;

				case LocaleCode.Dutch:
					return Dutch;

				case LocaleCode.Finnish:
					return Finnish;

				case LocaleCode.French:
					return French;

				case LocaleCode.German:
					return German;

				case LocaleCode.Italian:
					return Italian;

				case LocaleCode.Japanese:
					return Japanese;

				case LocaleCode.Korean:
					return Korean;

				case LocaleCode.Norwegian:
					return Norwegian;

				case LocaleCode.Polish:
					return Polish;

				case LocaleCode.Portuguese:
					return Portuguese;

				case LocaleCode.Russian:
					return Russian;

				case LocaleCode.Spanish:
					return Spanish;

				case LocaleCode.Swedish:
					return Swedish;

				default:
					return English;
			}
		}

		/// <summary>Converts the specified locale language name to a locale code.</summary>
		/// <param name="langName">Locale language name.</param>
		/// <returns>Corresponding locale code; or, <see cref="LocaleCode.English" /> if not found.</returns>
		public static LocaleCode ToLocaleCode(string langName, bool allowUnused = false) {
			// Passing English as the fallback means this never throws and never returns Unknown.
			return GetCodeFromNameInternal(langName, LocaleCode.English);
		}

		/// <summary>Converts the specified locale language ISO name to a locale code.</summary>
		/// <param name="langISOName">Locale language ISO name.</param>
		/// <returns>Corresponding locale code; or, <see cref="LocaleCode.English" /> if not found.</returns>
		public static LocaleCode ToLocaleCodeFromISOName(string langISOName, bool allowUnused = false) {
			string locale;
			string _;

			// Only the part before the first '_' or '-' is matched; null input gives English.
			if (!GetPartsInternal(langISOName, out locale, out _))
				return LocaleCode.English;

			switch (locale.ToUpperInvariant()) {
				case "ENG":
					return LocaleCode.English;

				case "CHS":
					return LocaleCode.ChineseSimplified;

				case "CHT":
					return LocaleCode.Chinese;

				case "CZE":
					return LocaleCode.Czech;

				case "DAN":
					return LocaleCode.Danish;

				case "DUT":
					return LocaleCode.Dutch;

				case "FIN":
					return LocaleCode.Finnish;

				case "FRE":
					return LocaleCode.French;

				case "GER":
					return LocaleCode.German;

				case "ITA":
					return LocaleCode.Italian;

				case "JPN":
					return LocaleCode.Japanese;

				case "KOR":
					return LocaleCode.Korean;

				case "NOR":
					return LocaleCode.Norwegian;

				case "POL":
					return LocaleCode.Polish;

				case "POR":
					return LocaleCode.Portuguese;

				case "RUS":
					return LocaleCode.Russian;

				case "SPA":
					return LocaleCode.Spanish;

				case "SWE":
					return LocaleCode.Swedish;

				default:
					return LocaleCode.English;
			}
		}

		/// <summary>Gets the locale code for the specified locale name.</summary>
		/// <param name="localeName">Case-insensitive standard locale (language) name.</param>
		/// <param name="fallback">The fallback locale code, if not resolving.</param>
		/// <param name="throwIfInvalid">Whether to <see cref="ArgumentException" /> if not resolving; defaults to <see langword="false" />.</param>
		/// <returns>Corresponding locale code, if any; otherwise, <paramref name="fallback" /> or <see cref="LocaleCode.English" />.</returns>
		/// <exception cref="ArgumentException">If <paramref name="throwIfInvalid" /> is <see langword="true" /> and the locale name could not be resolved.</exception>
		internal static LocaleCode GetCodeFromNameInternal(string localeName, LocaleCode fallback = LocaleCode.Unknown,
								   bool throwIfInvalid = false) {
			string locale;
			string region;

			if (!GetPartsInternal(localeName, out locale, out region))
				return LocaleCode.English;

			switch (locale.ToUpperInvariant()) {
				case "EN":
					return LocaleCode.English;

				case "ZH":
					// Traditional Chinese only for a TW, HK or Hant region, in any case; every
					// other zh form is simplified.
					return (region != null &&
						(string.Equals(region, "TW", StringComparison.InvariantCultureIgnoreCase) ||
							string.Equals(region, "HK", StringComparison.InvariantCultureIgnoreCase) ||
							string.Equals(region, "HANT", StringComparison.InvariantCultureIgnoreCase))
						? LocaleCode.Chinese
						: LocaleCode.ChineseSimplified);

				case "CS":
					return LocaleCode.Czech;

				case "DA":
					return LocaleCode.Danish;

				case "NL":
					return LocaleCode.Dutch;

				case "FI":
					return LocaleCode.Finnish;

				case "FR":
					return LocaleCode.French;

				case "DE":
					return LocaleCode.German;

				case "IT":
					return LocaleCode.Italian;

				case "JA":
					return LocaleCode.Japanese;

				case "KO":
					return LocaleCode.Korean;

				case "NO":
					return LocaleCode.Norwegian;

				case "PL":
					return LocaleCode.Polish;

				case "PT":
					return LocaleCode.Portuguese;

				case "RU":
					return LocaleCode.Russian;

				case "ES":
					return LocaleCode.Spanish;

				case "SV":
					return LocaleCode.Swedish;

				default:
					// Throws only when no fallback was given and throwing was requested.
					if (fallback == LocaleCode.Unknown && throwIfInvalid)
						throw new ArgumentException("localeName");

					return fallback;
			}
		}

		/// <summary>Gets the locale code for the specified ISO-standard locale name.</summary>
		/// <param name="isoLocaleName">ISO-standard locale (language) name.</param>
		/// <param name="fallback">The fallback locale code, if not resolving.</param>
		/// <param name="throwIfInvalid">Whether to <see cref="ArgumentException" /> if not resolving; defaults to <see langword="false" />.</param>
		/// <returns>Corresponding locale code, if any; otherwise, <paramref name="fallback" /> or <see cref="LocaleCode.English" />.</returns>
		/// <exception cref="ArgumentException">If <paramref name="throwIfInvalid" /> is <see langword="true" /> and the locale name could not be resolved.</exception>
		internal static LocaleCode GetCodeFromISONameInternal(string isoLocaleName, LocaleCode fallback = LocaleCode.Unknown,
								      bool throwIfInvalid = false) {
			string locale;
			string _;

			if (!GetPartsInternal(isoLocaleName, out locale, out _))
				return LocaleCode.English;

			switch (locale.ToUpperInvariant()) {
				case "ENG":
					return LocaleCode.English;

				case "CHS":
					return LocaleCode.ChineseSimplified;

				case "CHT":
					return LocaleCode.Chinese;

				case "CZE":
					return LocaleCode.Czech;

				case "DAN":
					return LocaleCode.Danish;

				case "DUT":
					return LocaleCode.Dutch;

				case "FIN":
					return LocaleCode.Finnish;

				case "FRE":
					return LocaleCode.French;

				case "GER":
					return LocaleCode.German;

				case "ITA":
					return LocaleCode.Italian;

				case "JPN":
					return LocaleCode.Japanese;

				case "KOR":
					return LocaleCode.Korean;

				case "NOR":
					return LocaleCode.Norwegian;

				case "POL":
					return LocaleCode.Polish;

				case "POR":
					return LocaleCode.Portuguese;

				case "RUS":
					return LocaleCode.Russian;

				case "SPA":
					return LocaleCode.Spanish;

				case "SWE":
					return LocaleCode.Swedish;

				default:
					if (fallback == LocaleCode.Unknown && throwIfInvalid)
						throw new ArgumentException("Invalid or unsupported locale.", "isoLocaleName");

					return fallback;
			}
		}

		/// <summary>Tries to get the locale code for the specified locale name.</summary>
		/// <param name="localeName">Case-insensitive standard locale (language) name.</param>
		/// <param name="localeCode">Corresponding locale code, if any; otherwise, <see cref="LocaleCode.English" />.</param>
		/// <returns>Whether the resolved locale name was valid.</returns>
		public static bool TryGetCode(string localeName, out LocaleCode localeCode, string tagName = null) {
			// Null input returns English and therefore true; only an unrecognised non-null name
			// returns false.
			if ((localeCode = GetCodeFromNameInternal(localeName)) == LocaleCode.Unknown) {
				localeCode = LocaleCode.English;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Splits at the first '_' or '-'; for "pt-BR", locale is "pt" and region is "BR". With no
		/// separator, region is "".
		/// </summary>
		private static bool GetPartsInternal(string s, out string locale, out string region) {
			if (s == null) {
				locale = region = null;
				return false;
			}

			int pos = 0;
			while (pos < s.Length && s[pos] != '_' && s[pos] != '-')
				++pos;
			locale = s.Substring(0, pos);
			region = (pos + 1) < s.Length ? s.Substring(pos + 1) : "";

			return true;
		}

		/// <summary>
		/// Bounds are inclusive; a null or empty exclude list excludes nothing.
		/// </summary>
		internal static bool IsEnumValid(int min, int max, int value, params int[] excludes) {
			return value >= min && value <= max &&
				(excludes == null || excludes.Length == 0 || Array.IndexOf(excludes, value) == -1);
		}
	}
}
