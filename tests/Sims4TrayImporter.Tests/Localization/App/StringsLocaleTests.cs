/*
 * Checks the app's own StringsLocale from start to finish. A template is exported through
 * LocaleManager.Default with the app's version, edited as text, imported, and then made the UI
 * language. Its static properties are then read by reflection. An edited key must give the new
 * text, a key removed from the file must give the exported value, and the locale must not be
 * flagged as outdated.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Sims4TrayImporter.Localization;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// Needs the app assembly (Sims4TrayImporter) next to the tests; StringsLocale and AppInfo are
    /// internal, so they are reached by name.
    /// </summary>
    [Collection("Localization")]
    public class StringsLocaleTests
    {
        /// <summary>
        /// Passing true to GetType makes a missing type fail the test class at once instead of
        /// yielding null.
        /// </summary>
        static readonly Assembly App = Assembly.Load("Sims4TrayImporter");
        static readonly Type StringsLocale = App.GetType("Sims4TrayImporter.StringsLocale", true);

        /// <summary>
        /// Reads a static property whether it is public or not, because both target types are
        /// internal.
        /// </summary>
        static object Get(Type type, string name) =>
            type.GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);

        [Fact]
        public void ImportedTranslationGivesItsTextAndBuiltInTextForMissingKeys()
        {
            using (var box = new LocaleSandbox())
            {
                string file = Path.Combine(box.Root, "locale_de.txt");
                // As MainForm's "New translation" does it: version from AppInfo, unused entries left out.
                string version = Get(App.GetType("Sims4TrayImporter.AppInfo", true), "Version").ToString();
                // A null author and removeUnused set to true are passed, as the app's own "New
                // translation" command does.
                LocaleManager.Default.ExportNewLocale(file, StringsLocale, version, null, "2026-08-01", "2026-07-15", "en-US", removeUnused: true);
                string text = File.ReadAllText(file);
                // One or more tabs are allowed between name and value because the export pads
                // entries.
                Assert.Matches(@"\[Cmd_Export,\t+Cmd_Export\]\r\n", text);
                text = Regex.Replace(text, @"\tCmd_Export\]", "\tExportieren]");
                // Deleting the AppReports line leaves that key untranslated, so the read at the
                // end exercises the fallback.
                text = Regex.Replace(text, @"\[AppReports,\t+AppReports\]\r\n", "");
                File.WriteAllText(file, text);

                Assert.True(LocaleManager.Default.ImportLocale(file, out string imported));
                Assert.True(LocaleManager.Default.SetLanguage("de"));
                // The test thread's UI culture was set explicitly by the sandbox, so it would not
                // follow the default that SetLanguage changes; it is copied over by hand.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture;

                Assert.Equal("Exportieren", Get(StringsLocale, "Cmd_Export"));
                Assert.Equal("AppReports", Get(StringsLocale, "AppReports"));
                // The imported file carries the app's own version, so it is not reported as
                // outdated.
                Assert.False((bool)Get(StringsLocale, "IsOutdated"));
                var h = LocaleFile.Load(imported).Header;
                // A null author comes back as "--", and the two dates are kept in the order they
                // were passed (update, then release).
                Assert.Equal(new[] { version, "--", "2026-08-01", "2026-07-15" }, new[] { h.Version, h.Author, h.Update, h.ReleaseDate });
            }
        }
    }
}
