/*
 * Wraps one supported locale around three .NET cultures: the specific culture, a base culture
 * found by walking parents, and a root culture for the bare language. Static tables translate
 * between LocaleCode values, two-letter language prefixes, three-letter tags and one default
 * regional name per code. Both constructors normalise the name and pass it to Initialize, which
 * resolves the cultures first and only then computes type flags, because GetLocaleTypes reads the
 * culture fields. Instances are cached per code by GetLocaleInfo. The System flag is added each
 * time LocaleTypes is read, because it depends on the machine's installed UI culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sims4.Localization.Exceptions;

namespace Sims4.Localization
{
    /// <summary>
    /// Localization information.
    /// </summary>
    /// <remarks>
    /// It can be easier to use <see cref="CultureInfo" /> instead.
    /// </remarks>
    public class LocaleInfo
    {
        /// <summary>
        /// Only TwoLetterName splits on these, so "sv SE", "sv\tSE" and "sv_SE" all give "sv"
        /// there, while the other parsers split on '-' and '_' alone.
        /// </summary>
        private static readonly char[] _separators = new char[4]
        {
            '-',
            '_',
            ' ',
            '\t'
        };

        private LocaleCode _code;

        private string _name;

        /// <summary>
        /// Same as _name with dashes turned into underscores, e.g. "sv-SE" becomes "sv_SE".
        /// </summary>
        private string _altName;

        /// <summary>
        /// Culture for the text before the first '-' or '_' of the input name, or the specific
        /// culture itself for two-letter names and Norwegian.
        /// </summary>
        private CultureInfo _rootCulture;

        /// <summary>
        /// Result of GetBaseCulture, used by the display, native and English name properties.
        /// </summary>
        private CultureInfo _baseCulture;

        private CultureInfo _culture;

        /// <summary>
        /// Holds Neutral, KnownLocale or Custom as set by Initialize; the System flag is never
        /// stored here.
        /// </summary>
        private LocaleTypes _localeTypes;

        /// <summary>
        /// Created lazily on first lookup and filled one code at a time; a constructor that throws
        /// leaves no entry behind.
        /// </summary>
        private static Dictionary<LocaleCode, LocaleInfo> _localeStore;

        /// <summary>
        /// Filled on the first call to GetLocaleCodes and reused afterwards.
        /// </summary>
        private static LocaleCode[] _localeCodes;

        public LocaleCode Code => _code;

        public string Name => _name;

        public string AltName => _altName;

        /// <summary>
        /// Gets localized name of this locale.
        /// </summary>
        public string DisplayName => _baseCulture.DisplayName;

        /// <summary>
        /// Gets native name of this locale. (Title Case)
        /// </summary>
        public string NativeName => ToTitleCase(_baseCulture.NativeName, _baseCulture);

        /// <summary>
        /// Gets the name of this locale in English.
        /// </summary>
        public string EnglishName => _baseCulture.EnglishName;

        /// <summary>
        /// Gets localized short name of this locale.
        /// </summary>
        /// <remarks>
        /// If the current locale is Swedish (Sweden), the display name returns Svenska (Sverige)
        /// while the short name returns Svenska.
        /// </remarks>
        public string DisplayShortName => _rootCulture.DisplayName;

        /// <summary>
        /// Gets native short name of this locale. (Title Case)
        /// </summary>
        /// <remarks>
        /// If the current locale is Swedish (Sweden), the native name returns Svenska (Sverige)
        /// while the short name returns Svenska.
        /// </remarks>
        public string NativeShortName => ToTitleCase(_rootCulture.NativeName, _rootCulture);

        /// <summary>
        /// Gets the short name of this locale in English.
        /// </summary>
        /// <remarks>
        /// If the current locale is Swedish (Sweden), the English name returns Swedish (Sweden)
        /// while the short name returns Swedish.
        /// </remarks>
        public string EnglishShortName => _rootCulture.EnglishName;

        /// <summary>
        /// Parses _name instead of asking the culture, so any name whose first segment is not
        /// exactly two characters (e.g. a three-letter language) throws NotSupportedException.
        /// </summary>
        public string TwoLetterName
        {
            get
            {
                string text = _name.Split(_separators)[0];
                if (text.Length != 2)
                {
                    throw new NotSupportedException();
                }
                return text;
            }
        }

        /// <summary>
        /// Comes from the specific culture, so it does not depend on how _name is split.
        /// </summary>
        public string TwoLetterISOName => Culture.TwoLetterISOLanguageName;

        /// <summary>
        /// Gets the culture of the generic language of the locale.
        /// </summary>
        public CultureInfo RootCulture => _rootCulture;

        /// <summary>
        /// Gets the culture of the language for the locale.
        /// </summary>
        public CultureInfo BaseCulture => _baseCulture;

        /// <summary>
        /// Gets the specific culture for the locale.
        /// </summary>
        public CultureInfo Culture => _culture;

        /// <summary>
        /// Adds System on each read because the installed UI culture is checked live; the stored
        /// flags stay unchanged.
        /// </summary>
        public LocaleTypes LocaleTypes
        {
            get
            {
                if (!IsSystemLocale())
                {
                    return _localeTypes;
                }
                return _localeTypes | LocaleTypes.System;
            }
        }

        /// <summary>
        /// Accepts only codes that pass the same LocaleConverter.IsEnumValid check that
        /// GetLocaleCodes applies, then uses the code's default regional name, e.g. Portuguese
        /// becomes "pt-BR".
        /// </summary>
        public LocaleInfo(LocaleCode code)
        {
            if (!LocaleConverter.IsEnumValid(0, LocaleConverter.CODES_max, (int)code, LocaleConverter.CODES_excludes))
            {
                throw new ArgumentException(string.Format("LocaleCode '{0}' is not valid! (value: {1})", code, (int)code), "code");
            }
            // GetName throws LocaleNotFoundException for a code that passes validation but has no
            // entry in TryGetName.
            Initialize(code, GetName(code)?.Replace('_', '-'));
        }

        /// <summary>
        /// Any name CultureInfo accepts can be wrapped; an unrecognised language prefix silently
        /// gets code English, e.g. "xx-YY" keeps its own culture but has Code English and the
        /// Custom flag.
        /// </summary>
        public LocaleInfo(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            string dashedName = name.Replace('_', '-');
            LocaleCode code = GetCodeInternal(dashedName);
            Initialize(code, dashedName);
        }

        /// <summary>
        /// Sets every instance field; the cultures must be set before GetLocaleTypes runs at the
        /// end.
        /// </summary>
        private void Initialize(LocaleCode code, string localeName)
        {
            // "no-NO" is special-cased: the culture is built from "no", and _name is still
            // reported as "no-NO".
            bool isNorwegian = string.Equals(localeName, "NO-NO", StringComparison.InvariantCultureIgnoreCase);
            _culture = ((!isNorwegian) ? CultureInfo.GetCultureInfo(localeName) : CultureInfo.GetCultureInfo("no"));
            _code = code;
            _name = ((!isNorwegian) ? _culture.Name : "no-NO");
            _altName = _name.Replace('-', '_');
            // A two-letter name is already the language culture, so root and base are the same
            // object as _culture.
            if (isNorwegian || localeName.Length == 2)
            {
                _rootCulture = (_baseCulture = _culture);
            }
            else
            {
                // Only the first segment is used, so "sv-SE" gives the root culture "sv".
                _rootCulture = CultureInfo.GetCultureInfo(localeName.Split(new char[2]
                {
                    '-',
                    '_'
                }, 2)[0]);
                _baseCulture = GetBaseCulture(_culture);
            }
            // Must run last: GetLocaleTypes compares _baseCulture with _culture and checks
            // _culture.Name.
            _localeTypes = GetLocaleTypes();
        }

        /// <summary>
        /// True only when every bit of localeType is set in the current flags, including the System
        /// flag computed at read time.
        /// </summary>
        public bool IsLocaleType(LocaleTypes localeType)
        {
            return (LocaleTypes & localeType) == localeType;
        }

        /// <summary>
        /// Retrieves base culture from <paramref name="culture" />
        /// </summary>
        /// <param name="culture">Culture to resolve</param>
        /// <returns>Base culture. If unable to resolve by rules below, returns <paramref name="culture" />.</returns>
        /// <remarks>
        /// Tries resolving it by iterating through parent cultures and returns first _neutral_ culture and
        /// not empty, or the same as <paramref name="culture" />. Specific culture should have higher base.
        /// </remarks>
        protected CultureInfo GetBaseCulture(CultureInfo culture)
        {
            // Worked case: "sv-SE" is specific, so the loop moves to its parent "sv"; "sv" is
            // neutral, and its parent has an empty name, so "sv" is returned.
            CultureInfo cultureInfo = culture;
            while (cultureInfo != null)
            {
                if ((cultureInfo.CultureTypes & CultureTypes.NeutralCultures) == CultureTypes.NeutralCultures)
                {
                    // Keeps climbing past a neutral culture while its parent is non-empty and is
                    // not the plain language culture, so it stops one level below both the
                    // invariant culture and the bare two-letter culture.
                    if (cultureInfo.Parent != null && (cultureInfo.CultureTypes & CultureTypes.SpecificCultures) != CultureTypes.SpecificCultures && cultureInfo.Parent.Name != "" && cultureInfo.Parent.Name != culture.TwoLetterISOLanguageName)
                    {
                        cultureInfo = cultureInfo.Parent;
                        continue;
                    }
                    return cultureInfo;
                }
                cultureInfo = cultureInfo.Parent;
            }
            // Reached only if no neutral ancestor is found; the input culture is then its own
            // base.
            return culture;
        }

        /// <summary>
        /// Flags are derived from the fields set earlier in Initialize; Neutral and the
        /// KnownLocale/Custom pair are independent.
        /// </summary>
        protected LocaleTypes GetLocaleTypes()
        {
            LocaleTypes localeTypes = LocaleTypes.None;
            // For two-letter names base equals culture, so Neutral is not set; for "sv-SE" the
            // base "sv" is neutral and differs, so it is.
            if (_baseCulture != null && _baseCulture != _culture && (_baseCulture.CultureTypes & CultureTypes.NeutralCultures) == CultureTypes.NeutralCultures)
            {
                localeTypes |= LocaleTypes.Neutral;
            }
            // Known means the first segment of the culture name is one of the prefixes TryGetCode
            // recognises; the region is ignored.
            if (IsKnownLocale(_culture.Name))
            {
                localeTypes |= LocaleTypes.KnownLocale;
            }
            else
            {
                localeTypes |= LocaleTypes.Custom;
            }
            return localeTypes;
        }

        /// <summary>
        /// A match is either an exact name match or a known locale whose name shares the installed
        /// culture's first two characters, e.g. installed "en-GB" matches "en-US".
        /// </summary>
        private bool IsSystemLocale()
        {
            // Substring throws when the installed name has fewer than two characters; the catch
            // turns any such failure into false.
            try
            {
                string name = CultureInfo.InstalledUICulture.Name;
                if (_culture.Name == name)
                {
                    return true;
                }
                if ((_localeTypes & LocaleTypes.KnownLocale) == LocaleTypes.KnownLocale && _name.StartsWith(name.Substring(0, 2)))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Without a culture or TextInfo the value is returned unchanged; otherwise "svenska"
        /// becomes "Svenska".
        /// </summary>
        private static string ToTitleCase(string value, CultureInfo cultureInfo = null)
        {
            return cultureInfo?.TextInfo?.ToTitleCase(value) ?? value;
        }

        /// <summary>
        /// Lazily creates the cache and builds each LocaleInfo once per code; later calls return
        /// that same instance.
        /// </summary>
        public static LocaleInfo GetLocaleInfo(LocaleCode code)
        {
            if (_localeStore == null)
            {
                _localeStore = new Dictionary<LocaleCode, LocaleInfo>();
            }
            if (!_localeStore.TryGetValue(code, out LocaleInfo value))
            {
                _localeStore[code] = value = new LocaleInfo(code);
            }
            return value ?? throw new LocaleNotFoundException(code);
        }

        /// <summary>
        /// Resolves through the code, so "en-GB" returns the cached instance named "en-US"; unknown
        /// prefixes throw ArgumentException from GetCode.
        /// </summary>
        public static LocaleInfo GetLocaleInfo(string name)
        {
            return GetLocaleInfo(GetCode(name));
        }

        /// <summary>
        /// Plain cast with no range check; the value may not be a defined LocaleCode.
        /// </summary>
        [Obsolete]
        public static LocaleCode GetCode(int value)
        {
            return (LocaleCode)value;
        }

        [Obsolete]
        public static LocaleCode GetCode(uint value)
        {
            return (LocaleCode)value;
        }

        /// <exception cref="T:System.ArgumentException" />
        public static LocaleCode GetCode(string name)
        {
            // A null name becomes empty, and an empty prefix falls through to the
            // ArgumentException, unlike TryGetCode, which returns false.
            string[] parts = (name ?? "").Split(new char[2]
            {
                '_',
                '-'
            }, 2);
            switch (parts[0].ToLowerInvariant())
            {
                case "en":
                    return LocaleCode.English;
                case "cs":
                    return LocaleCode.Czech;
                case "da":
                    return LocaleCode.Danish;
                case "de":
                    return LocaleCode.German;
                case "es":
                    return LocaleCode.Spanish;
                case "fi":
                    return LocaleCode.Finnish;
                case "fr":
                    return LocaleCode.French;
                case "it":
                    return LocaleCode.Italian;
                case "ja":
                    return LocaleCode.Japanese;
                case "ko":
                    return LocaleCode.Korean;
                case "nl":
                    return LocaleCode.Dutch;
                case "no":
                    return LocaleCode.Norwegian;
                case "pl":
                    return LocaleCode.Polish;
                case "pt":
                    return LocaleCode.Portuguese;
                case "ru":
                    return LocaleCode.Russian;
                case "sv":
                    return LocaleCode.Swedish;
                case "zh":
                    // Compares the whole original string with exact case, so only "zh_TW" and
                    // "zh-TW" give Chinese; "zh-HK" or "zh-tw" give ChineseSimplified.
                    if (name != "zh_TW" && name != "zh-TW")
                    {
                        return LocaleCode.ChineseSimplified;
                    }
                    return LocaleCode.Chinese;
                default:
                    throw new ArgumentException("Invalid locale", "name");
            }
        }

        /// <summary>
        /// Same idea as GetCode but for three-letter tags, matched after upper-casing the first
        /// segment, e.g. "fre_FR" gives French.
        /// </summary>
        public static LocaleCode GetCodeFromISO(string isoname)
        {
            string[] parts = (isoname ?? "").Split(new char[2]
            {
                '_',
                '-'
            }, 2);
            switch (parts[0].ToUpperInvariant())
            {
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
                    throw new ArgumentException("Invalid locale", "isoname");
            }
        }

        /// <summary>
        /// Never throws for unknown names; null or unrecognised names fall back to English.
        /// </summary>
        protected static LocaleCode GetCodeInternal(string name)
        {
            if (name != null && TryGetCode(name, out LocaleCode code))
            {
                return code;
            }
            return LocaleCode.English;
        }

        /// <summary>
        /// Throwing form of TryGetName, used by the code constructor.
        /// </summary>
        public static string GetName(LocaleCode code)
        {
            if (!TryGetName(code, out string localeName))
            {
                throw new LocaleNotFoundException(code);
            }
            return localeName;
        }

        /// <summary>
        /// Each known code maps to one fixed regional name; any other code yields null and false.
        /// </summary>
        public static bool TryGetName(LocaleCode code, out string localeName, bool allowUnused = false)
        {
            switch (code)
            {
                case LocaleCode.English:
                    localeName = "en-US";
                    return true;
                case LocaleCode.Czech:
                    localeName = "cs-CZ";
                    return true;
                case LocaleCode.Danish:
                    localeName = "da-DK";
                    return true;
                case LocaleCode.German:
                    localeName = "de-DE";
                    return true;
                case LocaleCode.Spanish:
                    localeName = "es-ES";
                    return true;
                case LocaleCode.Finnish:
                    localeName = "fi-FI";
                    return true;
                case LocaleCode.French:
                    localeName = "fr-FR";
                    return true;
                case LocaleCode.Italian:
                    localeName = "it-IT";
                    return true;
                case LocaleCode.Japanese:
                    localeName = "ja-JP";
                    return true;
                case LocaleCode.Korean:
                    localeName = "ko-KR";
                    return true;
                case LocaleCode.Dutch:
                    localeName = "nl-NL";
                    return true;
                case LocaleCode.Norwegian:
                    localeName = "no-NO";
                    return true;
                case LocaleCode.Polish:
                    localeName = "pl-PL";
                    return true;
                case LocaleCode.Portuguese:
                    localeName = "pt-BR";
                    return true;
                case LocaleCode.Russian:
                    localeName = "ru-RU";
                    return true;
                case LocaleCode.Swedish:
                    localeName = "sv-SE";
                    return true;
                case LocaleCode.ChineseSimplified:
                    localeName = "zh-CN";
                    return true;
                case LocaleCode.Chinese:
                    localeName = "zh-TW";
                    return true;
                default:
                    localeName = null;
                    return false;
            }
        }

        /// <summary>
        /// Checks the language prefix only, so "en-ZZ" counts as known.
        /// </summary>
        public static bool IsKnownLocale(string name)
        {
            return TryGetCode(name, out LocaleCode _);
        }

        /// <summary>
        /// Same table as GetCode, but code is always set to English whenever false is returned,
        /// including for null.
        /// </summary>
        public static bool TryGetCode(string name, out LocaleCode code)
        {
            if (name != null)
            {
                string[] parts = name.Split(new char[2]
                {
                    '_',
                    '-'
                }, 2);
                switch (parts[0].ToLowerInvariant())
                {
                    case "en":
                        code = LocaleCode.English;
                        break;
                    case "cs":
                        code = LocaleCode.Czech;
                        break;
                    case "da":
                        code = LocaleCode.Danish;
                        break;
                    case "de":
                        code = LocaleCode.German;
                        break;
                    case "es":
                        code = LocaleCode.Spanish;
                        break;
                    case "fi":
                        code = LocaleCode.Finnish;
                        break;
                    case "fr":
                        code = LocaleCode.French;
                        break;
                    case "it":
                        code = LocaleCode.Italian;
                        break;
                    case "ja":
                        code = LocaleCode.Japanese;
                        break;
                    case "ko":
                        code = LocaleCode.Korean;
                        break;
                    case "nl":
                        code = LocaleCode.Dutch;
                        break;
                    case "no":
                        code = LocaleCode.Norwegian;
                        break;
                    case "pl":
                        code = LocaleCode.Polish;
                        break;
                    case "pt":
                        code = LocaleCode.Portuguese;
                        break;
                    case "ru":
                        code = LocaleCode.Russian;
                        break;
                    case "sv":
                        code = LocaleCode.Swedish;
                        break;
                    case "zh":
                        // Same exact-case whole-name test as in GetCode.
                        code = ((!(name == "zh_TW") && !(name == "zh-TW")) ? LocaleCode.ChineseSimplified : LocaleCode.Chinese);
                        break;
                    default:
                        code = LocaleCode.English;
                        return false;
                }
                return true;
            }
            code = LocaleCode.English;
            return false;
        }

        /// <summary>
        /// Keeps only values that pass validation; Distinct removes duplicates when several enum
        /// names share a value.
        /// </summary>
        private static LocaleCode[] GetLocaleCodes()
        {
            return _localeCodes ?? (_localeCodes = (from k in Enum.GetValues(typeof(LocaleCode)).OfType<LocaleCode>()
                where LocaleConverter.IsEnumValid(0, LocaleConverter.CODES_max, (int)k, LocaleConverter.CODES_excludes)
                select k).Distinct().ToArray());
        }

        /// <summary>
        /// Returns a new array on each call, but the elements are the cached shared instances, so
        /// every valid code is built through GetLocaleInfo.
        /// </summary>
        public static LocaleInfo[] GetLocales()
        {
            LocaleCode[] localeCodes = GetLocaleCodes();
            int count = localeCodes.Length;
            LocaleInfo[] locales = new LocaleInfo[count];
            for (int i = 0; i < count; i++)
            {
                locales[i] = GetLocaleInfo(localeCodes[i]);
            }
            return locales;
        }

        public override int GetHashCode()
        {
            // Combines the same two fields Equals compares, so equal instances get equal hash
            // codes.
            return (unchecked(-168117446 * -1521134295) + _code.GetHashCode()) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_name);
        }

        public override bool Equals(object obj)
        {
            // Needs both code and name to match; an instance built from "en-GB" has code English
            // but is not equal to the one built from the English code, whose name is "en-US".
            if (obj is LocaleInfo localeInfo && _code == localeInfo._code)
            {
                return _name == localeInfo._name;
            }
            return false;
        }

        /// <summary>
        /// Returns the dashed form, e.g. "no-NO" for Norwegian even though the culture is "no".
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
    }
}
