using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using System.ComponentModel;
using Sims4.GameInfo.Runtime.Handlers;

namespace Sims4.GameInfo
{
    /// <summary>
    /// Game installation and deployment information.
    /// </summary>
    public static class GameInstallation
    {
        /// <summary>
        /// Game platform handler interface.
        /// </summary>
        private static readonly IGameInstallationHandler _handler;

        /// <summary>
        /// The Sims 4 BaseGame splash/display/product name.
        /// The actual game EXE name also matches this name.
        /// </summary>
        internal const string ProductBaseName = "The Sims 4";
        /// <summary>
        /// The Sims 4 Beta splash/display/product name.
        /// The actual game EXE name also matches this name.
        /// </summary>
        internal const string ProductBetaName = "The Sims 4 BETA";
        /// <summary>
        /// The Sims 4 Demo splash/display/product name.
        /// The actual game EXE name also matches this name.
        /// </summary>
        internal const string ProductDemoName = "The Sims 4 Create A Sim Demo";
        /// <summary>
        /// The Sims 4 Legacy Edition splash/display name.
        /// The actual game EXE name is <see cref="ProductBaseName"/>.
        /// </summary>
        internal const string ProductLegacyName = "The Sims 4 Legacy Edition";

        internal static Logger.Log log;

        /// <summary>
        /// The log.
        /// </summary>
        public static Logger.Log Log { get { return log; } }

        static GameInstallation()
        {
            _setupOverrides = new SetupParams();

            log = new Sims4.GameInfo.Logger.Log();
            log.Add("Detecting Platform...");
            Platform = PlatformDetect.Detect();
            _handler = GetHandler();
            log.Add("Detected Platform: " + Platform.ToString());
        }

        /// <summary>
        /// Which platform The Sims 4 is installed on.
        /// </summary>
        public static GamePlatformID Platform { get; private set; }

        private static ProductInfo baseGame;

        private static string gamenameoverride;

        /// <summary>
        /// Detected game name.
        /// </summary>
        public static string Name => gamenameoverride ?? BaseGame?.Name;

        /// <summary>
        /// Detected human-readable game name.
        /// </summary>
        public static string DisplayName => BaseGame?.DisplayName;

        /// <summary>
        /// Detected game version.
        /// </summary>
        public static Version Version => BaseGame?.Version;

        /// <summary>
        /// Detected game locale.
        /// </summary>
        public static string Locale => BaseGame?.Locale;

        /// <summary>
        /// Detected game installation state.
        /// </summary>
        public static bool IsInstalled => BaseGame?.IsInstalled ?? false;

        /// <summary>
        /// Detected game installation directory.
        /// </summary>
        public static string InstallDir => BaseGame?.AppDataPath;

        /// <summary>
        /// Detected game installation root directory.
        /// </summary>
        public static string InstallDirRoot => BaseGame?.AppPath;

        /// <summary>
        /// Detected game executable path.
        /// </summary>
        [Obsolete]
        public static string ExePath { get => Launcher; }

        /// <summary>
        /// Detected game executable path.
        /// </summary>
        public static string Launcher => BaseGame?.Launcher;

        internal static SetupParams _setupOverrides;

        /// <summary>
        /// The xml settings file information.
        /// </summary>
        [Obsolete]
        public static XmlSettings XmlSettings { get; } = new XmlSettings();

        private static void InitProduct()
        {
            // Set before any work so a failed detection is not retried on every BaseGame access;
            // only Update clears it.
            STATE_baseChecked = true;

            log.Add("Read Product info");
            bool success = false;
            ProductInfo info = null;

            try
            {
                // Overrides are tried first; if creating from them throws or yields null, the
                // default detection below runs.
                if (_setupOverrides.ValidOptions != SetupParamsOptions.None)
                {
                    info = ProductInfo.Create(_setupOverrides);
                    success = true;
                }
            }
            catch
            {
                success = false;
            }

            // The default path is taken when no override option is set, when creation threw, or
            // when it returned null.
            if (!(success && info != null))
            {
                if (InitProductDefault(ref info))
                {
                    if (info != null)
                    {
                        // Reading IsInstalled here forces the installation check to run before the
                        // product is cached.
                        bool isInstalled = info.IsInstalled;
                    }
                }
            }

            baseGame = info;

            // Any of these getters may throw, and baseGame may be null if detection failed; the
            // error is logged rather than thrown from the getter.
            try
            {
                log.Add("IsInstalled: " + baseGame.IsInstalled.ToString());
                log.Add("Name:        " + baseGame.Name);
                log.Add("DisplayName: " + baseGame.DisplayName);
                log.Add("Locale:      " + baseGame.Locale);
                log.Add("InstallDir:  " + baseGame.AppPath);
                log.Add("Launcher:    " + baseGame.Launcher);
            }
            catch (Exception ee)
            {
                log.Add("Error", ee.Message);
            }
        }

        private static bool InitProductDefault(ref ProductInfo installInfo)
        {
            try
            {
                // A 32-bit OS is taken to mean the Legacy Edition; a 64-bit OS the base game.
                installInfo = new ProductInfo(Environment.Is64BitOperatingSystem ? ProductBaseName : ProductLegacyName);
                return true;
            }
            catch
            {
                installInfo = null;
                log.Add("Error", "Error reading base info");
            }

            return false;
        }

        /// <summary>
        /// Builds the base game product with a null second argument and true as the third.
        /// </summary>
        private static bool InitProductHardcoded(ref ProductInfo installInfo)
        {
            try
            {
                installInfo = new ProductInfo(ProductBaseName, null, true);
                return true;
            }
            catch
            {
                installInfo = null;
                log.Add("Error", "Error reading base info");
            }

            return false;
        }

        /// <summary>
        /// The installation information for the base game.
        /// For Expansions and Game Packs, this is the same as the main game.
        /// For Stuff Packs, this is a reference to the main game info.
        /// For other products like Game Updates, this is <see langword="null" />.
        /// For the main game, this is <see langword="null" />.
        /// </summary>
        public static ProductInfo BaseGame
        {
            // Lazily initialised; if detection already ran and gave null, null is returned without
            // retrying until Update is called.
            get
            {
                if (baseGame == null)
                {
                    if (!STATE_baseChecked)
                    {
                        InitProduct();
                    }
                }

                return baseGame;
            }
        }
        private static bool STATE_baseChecked;

        /// <summary>
        /// Used by the <see cref="UserDataDir"/> property.
        /// </summary>
        private static string documentsDir, userDataDir;

        /// <summary>
        /// User data directory path.
        /// </summary>
        public static string UserDataDir
        {
            get
            {
                // The result is cached only when a directory name is found; an empty documents
                // path leaves it null and it is recomputed on the next access.
                if (userDataDir == null)
                    userDataDir = _setupOverrides._savePathOverride;

                if (userDataDir == null)
                {
                    string docsdir = GetDocumentsDir();

                    if (docsdir != "")
                    {
                        string dirname = GetUserDataLocale(Name, Locale);
                        // An unknown product name gives an empty name, so there is no user data
                        // folder.
                        if (dirname == "")
                            return null;

                        // For example, with documents folder C:\Users\x\Documents, base game and
                        // locale de_DE this gives C:\Users\x\Documents\Electronic Arts\Die Sims 4.
                        userDataDir = Path.Combine(docsdir, "Electronic Arts", dirname);
                    }
                }

                return userDataDir;
            }
        }

        /// <summary>
        /// Gets my Documents directory path.
        /// </summary>
        public static string GetDocumentsDir()
        {
            // A documents path set by SetDocumentsDir or Setup wins over the platform handler and
            // the platform defaults.
            if (documentsDir == null)
            {
                if (_handler != null)
                    return _handler.GetDocumentsFolder();
                else if (Platform == GamePlatformID.Windows)
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                else if (Platform == GamePlatformID.MacOS)
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Documents");
                else
                    return "";
            }
            else
                return documentsDir;
        }

        /// <summary>
        /// Whitespace-only paths count as no override; clearing userDataDir makes UserDataDir
        /// rebuild from the new path.
        /// </summary>
        public static void SetDocumentsDir(string path)
        {
            if (path != null && string.IsNullOrWhiteSpace(path)) path = null;
            documentsDir = path;
            userDataDir = null;
        }

        /// <summary>
        /// User data tray directory path.
        /// </summary>
        public static string UserDataTrayDir
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(UserDataDir))
                {
                    return Path.Combine(UserDataDir, "Tray");
                }

                return null;
            }
        }

        /// <summary>
        /// User data mods directory path.
        /// </summary>
        public static string UserDataModsDir
        {
            get
            {
                if (_setupOverrides._modsPathOverride != null)
                    return _setupOverrides._modsPathOverride;

                if (!string.IsNullOrWhiteSpace(UserDataDir))
                {
                    return Path.Combine(UserDataDir, "Mods");
                }

                return null;
            }
        }

        /// <summary>
        /// Keys are game locale codes; values are paths relative to InstallDir with forward
        /// slashes, converted per platform by GetLocaleStringsPath.
        /// </summary>
        private static Dictionary<string, string> localeStringsPaths = new Dictionary<string, string>()
        {
            { "en_US", @"Data/Client/Strings_ENG_US.package" },
            { "cs_CZ", @"Data/Client/Strings_CZE_CZ.package" },
            { "da_DK", @"Data/Client/Strings_DAN_DK.package" },
            { "de_DE", @"Data/Client/Strings_GER_DE.package" },
            { "es_ES", @"Data/Client/Strings_SPA_ES.package" },
            { "fi_FI", @"Data/Client/Strings_FIN_FI.package" },
            { "fr_FR", @"Data/Client/Strings_FRE_FR.package" },
            { "it_IT", @"Data/Client/Strings_ITA_IT.package" },
            { "ja_JP", @"Data/Client/Strings_JPN_JP.package" },
            { "ko_KR", @"Data/Client/Strings_KOR_KR.package" },
            { "nl_NL", @"Data/Client/Strings_DUT_NL.package" },
            { "no_NO", @"Data/Client/Strings_NOR_NO.package" },
            { "pl_PL", @"Data/Client/Strings_POL_PL.package" },
            { "pt_BR", @"Data/Client/Strings_POR_BR.package" },
            { "ru_RU", @"Data/Client/Strings_RUS_RU.package" },
            { "sv_SE", @"Data/Client/Strings_SWE_SE.package" },
            { "zh_TW", @"Data/Client/Strings_CHT_CN.package" }
        };

        /// <summary>
        /// Gets the absolute path to the strings package containing translations for the current <see cref="Locale"/>.
        /// </summary>
        public static string LocaleStringsPath => GetLocaleStringsPath(Locale);

        /// <summary>
        /// Gets the absolute path to the strings package containing translations for the specified locale.
        /// </summary>
        public static string GetLocaleStringsPath(string locale)
        {
            // Always resolved for the base game name, so an unknown locale falls back to the en_US
            // package; the leading separator is trimmed so Path.Combine does not treat it as
            // rooted.
            var r = GetStringsLocale("The Sims 4", locale).Replace('/', Path.DirectorySeparatorChar).TrimStart('/', '\\');
            return Path.Combine(InstallDir, r);
        }

        /// <summary>
        /// Gets a list of all installed products.
        /// </summary>
        public static ProductInfo[] GetInstalledProducts()
        {
            var products = new List<ProductInfo>();
            // baseFound and gameinfofound together make sure the registry entry for the base game
            // is skipped once when the cached base game was already added.
            bool baseFound, gameinfofound = false;

            if (baseGame != null && baseGame.IsInstalled)
            {
                baseFound = true;
                products.Add(baseGame);
            }
            else
                baseFound = false;

            // Every subkey of SOFTWARE\Maxis whose name starts with the base product name is taken
            // as a product; entries that fail to load are left out.
            using (var reg_SOFTWARE_Maxis_GAME = RegistryEx.LocalMachine.OpenSubKey(@"SOFTWARE\Maxis\"))
                if (reg_SOFTWARE_Maxis_GAME != null)
                {
                    foreach (string productName in reg_SOFTWARE_Maxis_GAME.GetSubKeyNames())
                    {
                        if (productName.StartsWith(ProductBaseName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (baseFound && !gameinfofound && ProductBaseName.Equals(productName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                gameinfofound = true;
                                continue;
                            }

                            var p = ProductInfo.Load(productName);
                            if (p != null)
                                products.Add(p);
                        }
                    }
                }

            return products.ToArray();
        }

        /// <summary>
        /// Gets a specific installed product.
        /// </summary>
        /// <param name="name">name of product, Use "BaseGame", "Demo", or a full product name.</param>
        /// <returns>Returns a ProductInfo, otherwise null if not found.</returns>
        public static ProductInfo GetInstalledProduct(string name)
        {
            // "BaseGame" and the base product name both return the cached base game instead of
            // reading the registry again.
            if (name.Equals(ProductBaseName, StringComparison.OrdinalIgnoreCase)
                || name.Equals("BaseGame", StringComparison.OrdinalIgnoreCase))
                return BaseGame;

            if (name.Equals("Demo", StringComparison.OrdinalIgnoreCase))
                name = ProductDemoName;

            if (Platform == GamePlatformID.Windows)
                return GetInstalledProductWin(name);
            else if (Platform == GamePlatformID.MacOS)
                return GetInstalledProductMac(name);

            // default
            return null;
        }

        private static ProductInfo GetInstalledProductWin(string productname)
        {
            using (var reg_SOFTWARE_Maxis_GAME = RegistryEx.LocalMachine.OpenSubKey(@"SOFTWARE\Maxis\"))
                if (reg_SOFTWARE_Maxis_GAME != null)
                {
                    foreach (string subkey in reg_SOFTWARE_Maxis_GAME.GetSubKeyNames())
                    {
                        // This match is case-sensitive, unlike the listing in
                        // GetInstalledProducts.
                        if (subkey.StartsWith(ProductBaseName) && subkey == productname)
                            return ProductInfo.Load(subkey);
                    }
                }

            return null;
        }

        private static ProductInfo GetInstalledProductMac(string productname)
        {
            // Checks the system-wide Applications folder first, then the user's own.
            string[] appbundles = new[] {
                @"/Applications/The Sims 4.app",
                Sims4.GameInfo.Helpers.MacHelper.ExpandPath("~/Applications/The Sims 4.app")
            };

            string xName = null;
            string bundle = null;
            string xIdent = null;
            string appdir = null;
            foreach (string appbundle in appbundles)
            {
                if (Directory.Exists(appbundle))
                {
                    bundle = appbundle;

                    var plist = Sims4.GameInfo.Helpers.MacHelper.OpenPLIST(Path.Combine(appbundle, "Contents/Info.plist"));

                    // Only bundles whose identifier starts with com.ea.thesims4 are read; the
                    // bundle name must then begin with the requested product name.
                    if (Sims4.GameInfo.Helpers.MacHelper.ReadSingleValuePLIST(plist, "CFBundleIdentifier").StartsWith("com.ea.thesims4"))
                    {
                        var bundleName = Sims4.GameInfo.Helpers.MacHelper.ReadSingleValuePLIST(plist, "CFBundleName");
                        if (bundleName.StartsWith(productname))
                            xName = bundleName;
                        else
                            xName = null;

                        xIdent = Sims4.GameInfo.Helpers.MacHelper.ReadSingleValuePLIST(plist, "CFBundleExecutable");
                        if (xName != null)
                        {
                            appdir = Sims4.GameInfo.Helpers.MacHelper.ReadInstallerPLIST(appbundle);

                            // An exact name match returns at once; a prefix match is accepted only
                            // when executable and installer info were both read.
                            if (xName == productname || (bundle != null && xName != null && xIdent != null && appdir != null))
                                return ProductInfo.Load(xName, appbundle);
                        }
                    }
                }
            }

            // default
            return null;
        }

        /// <summary>
        /// Checks three fixed locations in order; the second is relative to the working directory
        /// and the third uses a literal "~", which File.Exists does not expand.
        /// </summary>
        internal static bool TryFindInstallLog(out string logpath)
        {
            logpath = @"/Applications/The Sims 4.app/__Installer/InstallLog.txt";
            if (File.Exists(logpath))
                return true;
            else
                Console.WriteLine("Oops! Could not find '{0}' in '{1}'.", Path.GetFileName(logpath), Path.GetDirectoryName(logpath));
            logpath = @"./Applications/The Sims 4.app/__Installer/InstallLog.txt";
            if (File.Exists(logpath))
                return true;
            else
                Console.WriteLine("Oops! Could not find '{0}' in '{1}'.", Path.GetFileName(logpath), Path.GetDirectoryName(logpath));
            logpath = @"~/Applications/The Sims 4.app/__Installer/InstallLog.txt";
            if (File.Exists(logpath))
                return true;
            else
                Console.WriteLine("Oops! Could not find '{0}' in '{1}'.", Path.GetFileName(logpath), Path.GetDirectoryName(logpath));
            // On failure the out value is empty, never null.
            logpath = "";
            return false;
        }

        /// <summary>
        /// Determine the proper user data directory name for the specified game and locale.
        /// </summary>
        /// <param name="productname">The specified game. See <see cref="Name"/>.</param>
        /// <param name="locale">The specified locale. See <see cref="Locale"/>.</param>
        /// <returns>The appropriate name for the user data directory that the game uses.</returns>
        internal static string GetUserDataLocale(string productname, string locale)
        {
            // Returns the localized folder name under Documents\Electronic Arts, or an empty
            // string when the product is not recognised; unlisted locales fall back to the English
            // product name.
            switch (productname)
            {
                case ProductBaseName:
                    switch (locale)
                    {
                        case "de_DE": return "Die Sims 4";
                        case "es_ES": return "Los Sims 4";
                        // The French base and beta names use no-break spaces (U+00A0), so they
                        // must match the folder name exactly.
                        case "fr_FR": return "Les\u00A0Sims\u00A04";
                        case "nl_NL": return "De Sims 4";
                        default: return ProductBaseName;
                    }
                case ProductLegacyName:
                    switch (locale)
                    {
                        case "en_US": return ProductLegacyName;
                        case "cs_CZ": return "The Sims 4 Tradiční edice";
                        case "de_DE": return "Die Sims 4 Legacy Edition";
                        case "es_ES": return "Los Sims 4 Edición Legacy";
                        case "fr_FR": return "Les Sims 4 Edition Classique";
                        case "ko_KR": return "The Sims 4 레거시 에디션";
                        case "nl_NL": return "De Sims 4 Legacy Edition";
                        case "pl_PL": return "The Sims 4 Edycja Tradycyjna";
                        case "pt_BR": return "The Sims 4 Edição Legacy";
                        case "ru_RU": return "The Sims 4 Издание Legacy";
                        case "zh_TW": return "The Sims 4 經典版";
                        default: return ProductLegacyName;
                    }
                case ProductBetaName:
                    switch (locale)
                    {
                        case "en_US": return ProductBetaName;
                        case "de_DE": return "Die Sims 4 BETA";
                        case "es_ES": return "BETA de Los Sims 4";
                        case "fr_FR": return "Les\u00A0Sims\u00A04\u00A0BETA";
                        case "it_IT": return "BETA di The Sims 4";
                        case "nl_NL": return "De Sims 4 BETA";
                        case "ru_RU": return "The Sims 4 Бета-версия";
                        case "zh_TW": return "《The Sims 4》試玩版";
                        default: return ProductBetaName;
                    }
                default:
                    // Any name starting "The Sims 4 " with "Demo" after the base name is treated
                    // as the demo, not only the exact demo product name.
                    if (productname == ProductDemoName
                        || (productname != null && productname.StartsWith("The Sims 4 ") && productname.IndexOf("Demo", ProductBaseName.Length + 1) != -1))
                    {
                        switch (locale)
                        {
                            case "en_US": return ProductDemoName;
                            case "cs_CZ": return "The Sims 4 Vytvořit Simíka – demo";
                            case "da_DK": return "The Sims 4 Lav en simmer-demo";
                            case "de_DE": return "Die Sims 4 Erstelle einen Sim-Demo";
                            case "es_ES": return "Los Sims 4 Crea un Sim Demo";
                            case "fi_FI": return "The Sims 4 Siminluonti - Demo";
                            case "fr_FR": return "Les Sims 4 Démo Créer un Sim";
                            case "it_IT": return "The Sims 4 Demo di Crea un Sim";
                            case "nl_NL": return "De Sims 4 Creëer-een-Sim Demo";
                            case "no_NO": return "The Sims 4 Simskaperen - Demo";
                            case "pl_PL": return "The Sims 4 Demo Stwórz Sima";
                            case "pt_BR": return "The Sims 4 Demo Criar um Sim";
                            case "ru_RU": return "The Sims 4 Редактор создания персонажа";
                            case "sv_SE": return "The Sims 4 Skapa en sim-demo";
                            default: return ProductDemoName;
                        }
                    }
                    return "";
            }
        }

        /// <summary>
        /// Determine the proper resource package name for the specified game and locale.
        /// </summary>
        /// <param name="productname">The specified game. See <see cref="Name"/>.</param>
        /// <param name="locale">The specified locale. See <see cref="Locale"/>.</param>
        /// <returns>The appropriate name for the user data directory that the game uses.</returns>
        internal static string GetStringsLocale(string productname, string locale)
        {
            if (productname == ProductBaseName)
            {
                string r;
                if (locale != null && localeStringsPaths.TryGetValue(locale, out r)) return r;
                return localeStringsPaths["en_US"];
            }
            else if (productname == ProductDemoName)
            {
                // The demo has no Japanese, Korean or Traditional Chinese strings package, so
                // English is used for these.
                if (locale == "ja_JP" || locale == "ko_KR" || locale == "zh_TW")
                    locale = "en_US";

                string r;
                if (locale != null && localeStringsPaths.TryGetValue(locale, out r)) return r;
                return localeStringsPaths["en_US"];
            }
            // Products other than the base game and the demo have no strings package and give an
            // empty string.
            return "";
        }

        /// <summary>
        /// Determine the proper user data directory name for a specified locale using the currently installed game.
        /// </summary>
        /// <param name="locale">The specified locale.</param>
        /// <returns>The appropriate name for the user data directory that the game uses.</returns>
        /// <seealso cref="GetUserDataLocale"/>
        public static string GetLocalizedUserDataName(string locale)
        {
            return GetUserDataLocale(ProductInfo.Current.Name, locale);
        }

        /// <summary>
        /// Determine the proper resource package name for the specified locale using the currently installed game.
        /// </summary>
        /// <param name="locale">The specified locale.</param>
        /// <returns>The appropriate name for the user data directory that the game uses.</returns>
        public static string GetLocalizedStringsResourceName(string locale)
        {
            return GetStringsLocale(ProductInfo.Current.Name, locale);
        }

        /// <summary>
        /// Clears cached detection so the next BaseGame or UserDataDir access detects again;
        /// overrides and the documents path are kept.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        /// <summary>
        /// Reset the game information handler of loaded information.
        /// </summary>
        public static void Update()
        {
            baseGame = null;
            userDataDir = null;
            STATE_baseChecked = false;
        }

        #region Setup

        /// <summary>
        /// Flags set in ValidOptions say which SetupParams members are to be applied; others are
        /// ignored.
        /// </summary>
        [Flags]
        public enum SetupParamsOptions
        {
            /// <summary>
            /// Specify no options.
            /// </summary>
            /// <remarks>
            /// This has the same effect as running parameterless.
            /// </remarks>
            None = 0,
            /// <summary>
            /// Specify all options.
            /// </summary>
            All = GameEdition |
                Language |
                GamePath |
                GameDataPath |
                Is64Bit |
                DocumentsPath |
                SavePathOverride |
                ModsPathOverride,
            /// <summary>
            /// Specifies the <see cref="SetupParams.GameEdition"/> parameter.
            /// </summary>
            GameEdition = 1 << 0,
            /// <summary>
            /// Specifies the <see cref="SetupParams.Language"/> parameter.
            /// </summary>
            Language = 1 << 1,
            /// <summary>
            /// Specifies the <see cref="SetupParams.GamePath"/> parameter.
            /// </summary>
            GamePath = 1 << 2,
            /// <summary>
            /// Specifies the <see cref="SetupParams.GameDataPath"/> parameter.
            /// </summary>
            GameDataPath = 1 << 3,
            /// <summary>
            /// Specifies the <see cref="SetupParams.Is64Bit"/> parameter.
            /// </summary>
            Is64Bit = 1 << 4,
            /// <summary>
            /// Specifies the <see cref="SetupParams.DocumentsPath"/> parameter.
            /// </summary>
            DocumentsPath = 1 << 5,
            /// <summary>
            /// Specifies the <see cref="SetupParams.SavePathOverride"/> parameter.
            /// </summary>
            SavePathOverride = 1 << 6,
            /// <summary>
            /// Specifies the <see cref="SetupParams.ModsPathOverride"/> parameter.
            /// </summary>
            ModsPathOverride = 1 << 7,
            /// <summary>
            /// Specifies the <see cref="SetupParams.GameEdition"/> parameter, as <see cref="GameEdition"/> does.
            /// A bit of its own, not an alias: callers map option names to values one to one.
            /// </summary>
            GameActualEdition = 1 << 8
        }

        /// <summary>
        /// Holds override values for detection; only members flagged in ValidOptions are read by
        /// Setup.
        /// </summary>
        public class SetupParams
        {
            public SetupParamsOptions ValidOptions { get; set; }

            #region Parameters

            internal string _gameEdition;
            public string GameEdition
            {
                get
                {
                    return _gameEdition;
                }
                set
                {
                    _gameEdition = value;
                }
            }

            internal string _language;
            public string Language
            {
                get
                {
                    return _language;
                }
                set
                {
                    _language = value;
                }
            }

            internal string _gamePath;
            public string GamePath
            {
                get
                {
                    return _gamePath;
                }
                set
                {
                    _gamePath = value;
                }
            }

            internal string _gameDataPath;
            public string GameDataPath
            {
                get
                {
                    return _gameDataPath;
                }
                set
                {
                    _gameDataPath = value;
                }
            }

            internal bool? _is64bitOverride;
            public bool? Is64Bit
            {
                get
                {
                    return _is64bitOverride;
                }
                set
                {
                    _is64bitOverride = value;
                }
            }

            internal string _documentsPath;
            public string DocumentsPath
            {
                get
                {
                    return _documentsPath;
                }
                set
                {
                    _documentsPath = value;
                }
            }
                
            internal string _savePathOverride;
            public string SavePathOverride
            {
                get
                {
                    return _savePathOverride;
                }
                set
                {
                    _savePathOverride = value;
                }
            }

            internal string _modsPathOverride;
            public string ModsPathOverride
            {
                get
                {
                    return _modsPathOverride;
                }
                set
                {
                    _modsPathOverride = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// Pass setup parameters to load, bypassing load from the XML settings.
        /// </summary>
        public static void Setup(SetupParams setupParams)
        {
            // A call with no options does nothing unless overrides are already in effect.
            if (setupParams.ValidOptions == SetupParamsOptions.None && _setupOverrides.ValidOptions == SetupParamsOptions.None)
                return;

            bool updatedParams = false;

            if ((setupParams.ValidOptions & SetupParamsOptions.GameActualEdition) == SetupParamsOptions.GameActualEdition)
                setupParams.ValidOptions |= SetupParamsOptions.GameEdition;

            if (setupParams.ValidOptions != SetupParamsOptions.None)
            {
                if ((setupParams.ValidOptions & SetupParamsOptions.GameEdition) == SetupParamsOptions.GameEdition)
                {
                    if (SetValue(ref _setupOverrides._gameEdition, setupParams.GameEdition)) updatedParams = true;
                    // Unknown edition names clear the name override, so Name falls back to the
                    // detected product.
                    switch (_setupOverrides._gameEdition)
                    {
                        case "Base": gamenameoverride = ProductBaseName; break;
                        case "Demo": gamenameoverride = ProductDemoName; break;
                        case "Legacy": gamenameoverride = ProductLegacyName; break;
                        case "Beta": gamenameoverride = ProductBetaName; break;
                        default:
                            gamenameoverride = null;
                            break;
                    }
                    userDataDir = null;
                }

                if ((setupParams.ValidOptions & SetupParamsOptions.Language) == SetupParamsOptions.Language)
                    if (SetValue(ref _setupOverrides._language, setupParams.Language)) updatedParams = true;

                if ((setupParams.ValidOptions & SetupParamsOptions.GamePath) == SetupParamsOptions.GamePath)
                {
                    if (SetValue(ref _setupOverrides._gamePath, setupParams.GamePath)) updatedParams = true;

                    // GameDataPath is applied only together with GamePath.
                    if ((setupParams.ValidOptions & SetupParamsOptions.GameDataPath) == SetupParamsOptions.GameDataPath)
                        if (SetValue(ref _setupOverrides._gameDataPath, setupParams.GameDataPath)) updatedParams = true;
                }

                if ((setupParams.ValidOptions & SetupParamsOptions.Is64Bit) == SetupParamsOptions.Is64Bit)
                    if (SetValue(ref _setupOverrides._is64bitOverride, setupParams.Is64Bit)) updatedParams = true;

                if ((setupParams.ValidOptions & SetupParamsOptions.DocumentsPath) == SetupParamsOptions.DocumentsPath)
                {
                    if (SetValue(ref _setupOverrides._documentsPath, setupParams.DocumentsPath)) updatedParams = true;

                    documentsDir = _setupOverrides._documentsPath;
                    userDataDir = null;
                }

                if ((setupParams.ValidOptions & SetupParamsOptions.SavePathOverride) == SetupParamsOptions.SavePathOverride)
                {
                    if (SetValue(ref _setupOverrides._savePathOverride, setupParams.SavePathOverride)) updatedParams = true;

                    // A save path override replaces the computed user data folder directly.
                    userDataDir = _setupOverrides._savePathOverride;
                }

                if ((setupParams.ValidOptions & SetupParamsOptions.ModsPathOverride) == SetupParamsOptions.ModsPathOverride)
                    if (SetValue(ref _setupOverrides._modsPathOverride, setupParams.ModsPathOverride)) updatedParams = true;
            }
            else
            {
                updatedParams = true;
            }

            // Options accumulate across calls; a flag once set is never cleared here, even if its
            // value was set to null.
            _setupOverrides.ValidOptions |= setupParams.ValidOptions;

            // Changed overrides apply to the next BaseGame access even after a first read.
            if (updatedParams)
                Update();
        }

        /// <summary>
        /// Applies every option with empty values, which sets each override to null while leaving
        /// all flags in ValidOptions.
        /// </summary>
        public static void Reset()
        {
            GameInstallation.Setup(new SetupParams() { ValidOptions = SetupParamsOptions.All });
        }

        private static string GetPlatformName(GamePlatformID platform, bool noArchitecture = false)
        {
            if (!Enum.IsDefined(typeof(GamePlatformID), platform))
                throw new ArgumentOutOfRangeException("platform", platform, "Unsupported platform identifier.");

            switch (platform)
            {
                case GamePlatformID.Windows:
                    return "Win";
                case GamePlatformID.MacOS:
                    // On macOS the assembly name carries "64" in a 64-bit process, while the
                    // handler namespace uses the name without architecture.
                    return (noArchitecture || !Environment.Is64BitProcess) ? "MacOS" : "MacOS64";
                default:
                    return platform.ToString();
            }
        }

        private static bool SetValue(ref string current, string newValue)
        {
            string old = current;
            // Whitespace-only values are stored as null so they count as not set.
            current = newValue == null || string.IsNullOrWhiteSpace(newValue) ? null : newValue;
            return current != old;
        }

        private static bool SetValue(ref bool? current, bool? newValue)
        {
            bool? old = current;
            if (old != newValue)
            {
                current = newValue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Instances the game installation handler for the current platform type and returns it.
        /// If the library is not provided with a game installation handler for the platform, <see langword="null" /> is returned.
        /// </summary>
        private static IGameInstallationHandler GetHandler()
        {
            try
            {
                GamePlatformID platform = GamePlatform.Current.PlatformID;
                string pDllName = "Sims4.GameInfo." + GetPlatformName(platform);
                // On Windows a missing platform assembly next to the working directory means no
                // handler, without trying Assembly.Load.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && !File.Exists(pDllName + ".dll"))
                {
                    return null;
                }

                // Assume the platform-specific assembly shares the same version.
                Assembly asm = Assembly.Load(new AssemblyName()
                {
                    Name = "Sims4.GameInfo." + GetPlatformName(platform),
                    Version = Assembly.GetExecutingAssembly().GetName().Version
                });
                if (asm != null)
                {
                    // The handler type is created with its non-public constructor allowed; a
                    // missing type gives no handler.
                    Type type = asm.GetType(string.Format("Sims4.GameInfo.{0}.{1}", GetPlatformName(platform, true), "GameInstallationHandler"), false);
                    if (type != null)
                        return (IGameInstallationHandler)Activator.CreateInstance(type, true);
                }
            }
            catch (FileNotFoundException) { }
            catch
            {
                // Ignore. Don't run any critical code here.
            }

            // Unsupported platform or no handler for platform.
            return null;
        }

        #endregion
    }
}
