/*
 * Tests the locale assistant's Program.SaveLocale and
 * ImportInstalledLocaleForm.GetInstalledLocales against LocaleManager. Each file-touching test
 * runs inside a LocaleSandbox, so the locales folder is a throwaway one and the UI culture is put
 * back afterwards. The saved files are read back with LocaleFile.Load and checked header field by
 * header field.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using S4TI_LocaleAssistant;
using Sims4TrayImporter.Localization;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// Sharing the "Localization" collection with the other localization test classes makes xunit
    /// run them one after another, since they all change the process environment and the UI
    /// culture.
    /// </summary>
    [Collection("Localization")]
    public class LocaleAssistantTests
    {
        [Fact]
        public void PickedLocaleAndAuthorAreWrittenWhereTheMainProgramListsThem()
        {
            using (new LocaleSandbox())
            {
                string file = Program.SaveLocale(new LocaleManager(), LocaleInfo.GetLocaleInfo("de"), "tester");

                var h = LocaleFile.Load(file).Header;
                Assert.Equal(new[] { "1.0.0.0", "tester", "German", "Deutsch" }, new[] { h.Version, h.Author, h.EnglishName, h.NativeName });
                // A second LocaleManager instance is used, so the test checks what a fresh manager
                // finds after the save; "de" is expected to be listed as "de-DE".
                var listed = new LocaleManager().FindLocale("de-DE");
                Assert.Equal(LocaleManager.LocaleLocation.CommonData, listed.Location);
                Assert.Equal(Path.GetFileName(file), listed.FileName);
            }
        }

        [Fact]
        public void UserTranslationIsListedOnlyWithImportExternalAndKeepsItsStringsWhenRewritten()
        {
            using (new LocaleSandbox())
            {
                var manager = new LocaleManager();
                string file = Path.Combine(manager.CustomLocalePath, "locale_pt_BR.txt");
                Directory.CreateDirectory(manager.CustomLocalePath);
                // The hand-written file has a full header, blank lines, a Strings section and one
                // quoted value that spans a CRLF, so the rewrite must keep a multi-line entry.
                File.WriteAllText(file, "Version 1.0.0.0\r\nby old\r\nupdate:  --\r\nrelease: 2026-07-15\r\nname:    Portuguese\r\nnative:  Portuguese\r\n\r\n\r\n"
                    + "Strings\r\n---------------\r\n[Cmd_Export,\tExportar]\r\n[Cmd_Note,\t\"Linha 1\r\nLinha 2\"]\r\n");
                var pt = LocaleInfo.GetLocaleInfo("pt");

                // Passing true includes the translation written into CustomLocalePath; passing
                // false leaves it out.
                Assert.Contains(pt, ImportInstalledLocaleForm.GetInstalledLocales(true));
                Assert.DoesNotContain(pt, ImportInstalledLocaleForm.GetInstalledLocales(false));

                // Saving pt must reuse the existing locale_pt_BR.txt path rather than create a new
                // file.
                Assert.Equal(file, Program.SaveLocale(manager, pt, "new author"));
                var read = LocaleFile.Load(file);
                // The author is replaced and the release date is kept from the old header, while
                // the native name is refreshed from culture data ("português" replaces the written
                // "Portuguese").
                Assert.Equal(new[] { "new author", "2026-07-15", "português" }, new[] { read.Header.Author, read.Header.ReleaseDate, read.Header.NativeName });
                Assert.Equal("Exportar", read.Entries["Cmd_Export"]);
                Assert.Equal("Linha 1\r\nLinha 2", read.Entries["Cmd_Note"]);
                // A single file in the folder shows the save replaced the old file instead of
                // adding one beside it.
                Assert.Single(Directory.GetFiles(manager.CustomLocalePath));
            }
        }

        [Fact]
        public void UnknownCultureIsRefusedButAnyEnglishVariantIsEnglish()
        {
            // The LocaleInfo constructor throws for a culture .NET does not know, yet "en-ZZ" is
            // accepted and counts as the default English locale.
            Assert.Throws<CultureNotFoundException>(() => new LocaleInfo("xx-unknown"));
            Assert.True(new LocaleInfo("en-ZZ").IsDefault);
        }
    }
}
