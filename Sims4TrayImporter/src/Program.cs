/*
 * Starts the application: checks the configuration file, parses command-line switches and checks
 * the last boot, then applies game-installation and language settings before showing the main
 * window. Any of these checks that returns false ends the program before the window appears.
 * SafeMode, set by a switch, forces English and skips unregistering the app monitor on exit. Game
 * paths come from stored settings copied by reflection into the installation's setup parameters.
 * Most steps swallow exceptions, so a bad setting leaves defaults in place.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Sims4TrayImporter.Localization;
using Sims4TrayImporter.Properties;
using SeldaZa.Windows.Forms;
using Sims4.GameInfo;
using System.Reflection;
using Sims4TrayImporter.Dialogs;
using Sims4;

namespace Sims4TrayImporter
{
    static class Program
    {
        [STAThread]
        static void Main(params string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (!ProgramHelpers.TestConfigFile())
                return;

            try
            {
                if (Sims4TrayImporter.Properties.Settings.Default.MigrationRequired)
                {
                    Sims4TrayImporter.Properties.Settings.Default.MigrationRequired = false;
                }
            }
            catch { }

            ProgramHelpers.CleanUpRemovedProperties();

            if (!ParseCommandLines(args))
                return;

            if (!ProgramHelpers.CheckLastBoot())
                return;

            ExceptionDialog.Register();

            // Game setup and culture run before MainForm is built, so the form is created with the
            // chosen installation and language.
            SetupGame();

            UpdateCulture();

            Application.Run(new MainForm());

            // Reached only once Application.Run returns, after the main window has closed.
            if (!AppSettings.Default.Properties["SafeMode"])
                AppMonitor.Unregister();

            ExceptionDialog.UnRegister();
        }

        static bool ParseCommandLines(params string[] args)
        {
            try
            {
                if (args != null && args.Length != 0)
                {
                    int l = args.Length;
                    if (l <= 0) return true;

                    // Help matches -help, /help or /?, shows the switch list and returns false so
                    // Main exits.
                    if (ArgsContains(args, "help") || args.Contains("/?"))
                    {
                        System.Windows.Forms.MessageBox.Show(
                        "List of command line:" + Environment.NewLine +
                        "-help|/help|/?:    display this message." + Environment.NewLine +
                        "-reset:            reset any saved settings to their default values." + Environment.NewLine +
                        "-safeMode:         Start in 'SafeMode'."

                        , "Help");
                        return false;
                    }

                    // l counts the switches not yet consumed; -reset and -safeMode may appear
                    // together in any order and in any letter case, and unknown switches are
                    // ignored.
                    if (l > 0 && ArgsContains(args, "reset"))
                    {
                        ProgramCommands.CleanUpTraces();
                        l--;
                    }

                    if (l > 0 && ArgsContains(args, "safeMode")) 
                    {
                        AppSettings.Default.Properties["SafeMode"] = true;
                        l--;
                    }
                }
            }
            catch { }
            return true;
        }

        static bool ArgsContains(string[] args, string name)
        {
            return args.Contains("-" + name, StringComparer.InvariantCultureIgnoreCase) || args.Contains("/" + name, StringComparer.InvariantCultureIgnoreCase);
        }

        static void UpdateCulture()
        {
            try
            {
                string language;
                bool auto;
                // Safe mode ignores the saved language and pins both the thread UI culture and the
                // locale manager to en-US.
                if (AppSettings.Default.Properties["SafeMode"])
                {
                    CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo("en-US");
                    language = "en-US";
                    auto = false;
                    Sims4TrayImporter.Localization.LocaleManager.SafeMode = true;
                    Sims4TrayImporter.Localization.LocaleManager.Default.Current = language;
                }
                else
                {
                    // A null Language throws here, and the outer catch leaves the locale manager
                    // as it was; a blank value or "default" selects automatic language.
                    language = Settings.Default.Language.ToLowerInvariant();
                    auto = string.IsNullOrWhiteSpace(language) || "default".Equals(language, StringComparison.InvariantCultureIgnoreCase);
                }

                LocaleManager.Default.IsAuto = auto;
                if (!auto)
                {
                    var locale = LocaleManager.Default.FindLocale(language);
                    LocaleManager.Default.SetLanguage(locale, false);
                }
            }
            catch { }
        }


        internal static void SetupGame()
        {
            try
            {
                var settings = GameSettings.Default;

                // AutoDetect defaults to true and GameEdition to Base when the settings lack them.
                bool autoDetect = settings.GetValueOrDefault("AutoDetect", true);
                string edition = settings.GetValueOrDefault<string>("GameEdition", "Base");

                if (!autoDetect)
                {
                    var param = new GameInstallation.SetupParams();

                    // Every stored setting except SettingsVersion, AutoDetect and GameLauncher is
                    // a candidate to fill a SetupParams property. ValidOptions is left out of the
                    // property table because it collects flags rather than receiving a value.
                    var props = settings.Properties.OfType<SettingsProperty>().Where(k => k.Name != "SettingsVersion" && k.Name != "AutoDetect" && k.Name != "GameLauncher").Select(k => k.Name);
                    var paramProperties = typeof(GameInstallation.SetupParams).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(k => k.Name != "ValidOptions").ToDictionary(k => k.Name, k => k);
                    // Enum members are keyed by their names, so each filled property needs an
                    // option member with the same name.
                    var paramOptions = Enum.GetValues(typeof(GameInstallation.SetupParamsOptions)).OfType<GameInstallation.SetupParamsOptions>().ToDictionary(k => k.ToString(), k => k);
                    Dictionary<string, string> names = new Dictionary<string, string>
                    {
                        {"GameLocale", "Language" },                        
                    };

                    foreach (var prop in props)
                    {
                        try
                        {
                            PropertyInfo p;
                            // A setting named like a property is used directly. A GameX setting
                            // with no direct match is tried as XOverride, and if that also fails,
                            // through the names table, so GameLocale fills Language.
                            if (!paramProperties.TryGetValue(prop, out p) && prop.StartsWith("Game") && prop.Length > 4 && !paramProperties.TryGetValue(prop.Substring(4) + "Override", out p))
                            {
                                string s;
                                if (names.TryGetValue(prop, out s))
                                    paramProperties.TryGetValue(s, out p);
                            }
                            if (p != null)
                            {
                                var v = settings.GetValueOrDefault<string>(prop);
                                if (!string.IsNullOrEmpty(v))
                                {
                                    // The value is set before its flag; if no option member
                                    // matches, the inner catch skips only the flag for this
                                    // setting and the loop moves on.
                                    p.SetValue(param, v);
                                    param.ValidOptions |= paramOptions[p.Name];
                                }
                            }
                        }
                        catch { }
                    }


                    GameInstallation.Setup(param);


                    var e = new Sims4.GameEnvironment.SetupParams
                    {
                        Documents = autoDetect ? null : settings.GetValueOrDefault<string>("DocumentsPath").NullIfEmptyOrSpace()
                    };
                    // The documents folder is applied only when DocumentsPath holds non-blank
                    // text.
                    if (e.Documents != null)
                        Sims4.GameEnvironment.Setup(e);

                }
                else if (!string.IsNullOrEmpty(edition))
                {
                    // With auto-detection on, only the stored edition is passed, flagged as the
                    // actual edition.
                    GameInstallation.Setup(new GameInstallation.SetupParams
                        {
                            GameEdition = edition,
                            ValidOptions = GameInstallation.SetupParamsOptions.GameActualEdition
                        });
                }
            }
            catch { }
        }

        static string NullIfEmptyOrSpace(this string s)
        {
            return !string.IsNullOrWhiteSpace(s) ? s : null;
        }
    }
}
