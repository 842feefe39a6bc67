/*
 * Provides LocaleSandbox, which points XDG_DATA_HOME at a temp folder and pins the UI culture to
 * en-US. With it, LocaleManager reads and writes a private locales folder, and both settings are
 * restored on Dispose. Provides an empty Strings class that serves as an export source. Then tests
 * LocaleManager and LocaleFile: an export, an edit and an import leading to SetLanguage;
 * re-importing a file already in the locales folder; selecting a locale by a two-letter code;
 * duplicate entry names; and the refusal of files that do not begin with a Version line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Sims4TrayImporter.Localization;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// A private user-data folder (the locales folder lives under it off Windows) and the UI
    /// culture, both put back on Dispose.
    /// </summary>
    internal sealed class LocaleSandbox : IDisposable
    {
        /// <summary>
        /// Saved at construction so Dispose can restore it; when the value is null,
        /// SetEnvironmentVariable removes the variable again.
        /// </summary>
        readonly string oldXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        /// <summary>
        /// Both the thread's UI culture and the process default are kept, because SetLanguage
        /// changes the default.
        /// </summary>
        readonly CultureInfo oldUi = Thread.CurrentThread.CurrentUICulture, oldDefaultUi = CultureInfo.DefaultThreadCurrentUICulture;
        /// <summary>
        /// A random folder name per sandbox keeps runs and leftovers apart.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "s4ti-loc-" + Path.GetRandomFileName());

        public LocaleSandbox()
        {
            Directory.CreateDirectory(Root);
            // The data folder sits under Root, so the single recursive delete in Dispose also
            // removes every imported locale.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            // Pinned to en-US so exported headers and names do not depend on the machine's
            // language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldXdg);
            Thread.CurrentThread.CurrentUICulture = oldUi;
            CultureInfo.DefaultThreadCurrentUICulture = oldDefaultUi;
            // A failed delete is swallowed so that cleanup never hides the test's own result.
            try { Directory.Delete(Root, true); } catch { }
        }
    }

    /// <summary>Exported like StringsLocale's companion: the section of the file is named after it.</summary>
    internal class Strings { }

    [Collection("Localization")]
    public class LocaleManagerTests
    {
        [Fact]
        public void ExportedFileEditedAndImportedIsTheSelectedTranslation()
        {
            using (var box = new LocaleSandbox())
            {
                string file = Path.Combine(box.Root, "locale_de.txt");
                // Strings declares no properties, so the export yields only a header, and the two
                // lines appended next are the file's only entries, as the count of 2 checks.
                LocaleManager.Default.ExportNewLocale(file, typeof(Strings), "1.0.0.0", "tester", "2026-08-01", "2026-07-15");
                // The second entry has a quoted value with a trailing space and a // comment after
                // the closing bracket, which the parser must drop.
                File.AppendAllText(file, "[Cmd_Export,\tExportieren]\r\n[Cmd_Import,\t\"Importieren \"]\t// edited\r\n");

                Assert.True(LocaleManager.Default.ImportLocale(file, out string imported));
                // Both the import and the switch report success with true.
                Assert.True(LocaleManager.Default.SetLanguage("de"));

                var locale = LocaleManager.Default.FindLocale(CultureInfo.DefaultThreadCurrentUICulture.Name);
                Assert.Equal(LocaleManager.LocaleLocation.CommonData, locale.Location);
                // The imported copy must live in CustomLocalePath under the file name the manager
                // lists.
                Assert.Equal(imported, Path.Combine(LocaleManager.Default.CustomLocalePath, locale.FileName));

                var read = LocaleFile.Load(imported);
                Assert.Equal("Exportieren", read.Entries["Cmd_Export"]);
                // A quoted single-line value is kept verbatim, quotes and inner space included.
                Assert.Equal("\"Importieren \"", read.Entries["Cmd_Import"]);
                Assert.Equal(2, read.Entries.Count);
                var h = read.Header;
                // The names are English even though the file is named locale_de, so the header
                // comes from the export and not from the file name.
                Assert.Equal(new[] { "1.0.0.0", "tester", "2026-08-01", "2026-07-15", "English", "English" },
                    new[] { h.Version, h.Author, h.Update, h.ReleaseDate, h.EnglishName, h.NativeName });
            }
        }

        [Fact]
        public void FileAlreadyInTheLocalesFolderImportsAgain()
        {
            using (var box = new LocaleSandbox())
            {
                string file = Path.Combine(box.Root, "locale_de.txt");
                // A file may consist of just a Version line followed by entries.
                File.WriteAllText(file, "Version 1.0.0.0\r\n[Cmd_Export,\tExportieren]\r\n");
                Assert.True(LocaleManager.Default.ImportLocale(file, out string imported));

                // Importing the copy that already sits in the locales folder still succeeds,
                // reports no new path, and leaves the content unchanged.
                Assert.True(LocaleManager.Default.ImportLocale(imported, out string again));
                Assert.Null(again);
                Assert.Equal("Exportieren", LocaleFile.Load(imported).Entries["Cmd_Export"]);
            }
        }

        [Fact]
        public void TwoLetterCodeWhoseCountryDiffersSelectsItsLocale()
        {
            using (var box = new LocaleSandbox())
            {
                string file = Path.Combine(box.Root, "locale_ja.txt");
                File.WriteAllText(file, "Version 1.0.0.0\r\n[Cmd_Export,\tエクスポート]\r\n");
                Assert.True(LocaleManager.Default.ImportLocale(file, out _));

                Assert.True(LocaleManager.Default.SetLanguage("ja"));
                // "ja" differs from Japan's country code JP, yet the culture that SetLanguage
                // picks must map back to the locale named "ja".
                Assert.Equal("ja", LocaleManager.Default.FindLocale(CultureInfo.DefaultThreadCurrentUICulture.Name).Name);
            }
        }

        [Fact]
        public void RepeatedEntryNameKeepsTheLastValue()
        {
            // Parse works on text directly; a later line with the same name overwrites the earlier
            // value and adds no second entry.
            var read = LocaleFile.Parse("Version 1.0.0.0\r\n[A,\t1]\r\n[B,\t2]\r\n[B,\t3]\r\n[A,\t4]\r\n");
            Assert.Equal("4", read.Entries["A"]);
            Assert.Equal("3", read.Entries["B"]);
            Assert.Equal(2, read.Entries.Count);
        }

        [Fact]
        public void FileNotStartingWithVersionIsRefusedAndNotCopied()
        {
            using (var box = new LocaleSandbox())
            {
                string file = Path.Combine(box.Root, "locale_fr.txt");
                File.WriteAllText(file, "Strings\r\n---------------\r\n[Cmd_Export,\tExporter]\r\n");

                // A file without a leading Version line throws NotSupportedException, and
                // LocaleExists then shows that no copy was left behind.
                Assert.Throws<NotSupportedException>(() => LocaleManager.Default.ImportLocale(file, out _));
                Assert.False(LocaleManager.Default.LocaleExists(file));
            }
        }
    }
}
