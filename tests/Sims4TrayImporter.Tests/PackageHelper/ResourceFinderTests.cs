/*
 * Uses HelperSampleGame to test resource and string lookup, and how GameInstallation resolves its
 * paths. ResourceFinder and ResourceFinder3 must find the sample resource in Data/Client, a pack,
 * a delta pack and the mods folder, and GetGameDirectories must combine install and user flags.
 * LocaleStringFinder3 must fall back to English. Helper's masked search must work, and its
 * string-table readers must work in a package that mixes other resources. GameInstallation's paths
 * must follow the overrides, a second Setup and a Reset. Every class is in the "GameInstallation"
 * collection because they all change that static state.
 */
using System.IO;
using System.Linq;
using Sims4.GameData;
using Sims4.GameData.IO;
using Sims4.GameData.PackageHelper;
using Sims4.GameInfo;
using Sims4.Localization;
using Xunit;
using static Sims4.GameInfo.GameInstallation;

namespace Sims4TrayImporter.Tests
{
    [Collection("GameInstallation")]
    public class ResourceFinderTests
    {
        [Fact]
        public void FindersSearchClientPacksDeltaAndMods()
        {
            using (var s = new HelperSampleGame())
            {
                // The mods folder is outside Documents, so it is reached only through the
                // override.
                s.Setup(more: SetupParamsOptions.ModsPathOverride, modsPath: s.Mods);
                var finder = new ResourceFinder();
                // Find takes type, group and instance; instances 1 to 4 each exist in exactly one
                // location.
                Assert.Equal(SourceLocation.DataClient, finder.Find(HelperSampleGame.Type, 0, 1).Source.SourceLocation);
                Assert.NotNull(finder.Find(HelperSampleGame.Type, 0, 2));
                Assert.NotNull(finder.Find(HelperSampleGame.Type, 0, 3));
                Assert.Equal(SourceLocation.UserDataMods, finder.Find(HelperSampleGame.Type, 0, 4).Source.SourceLocation);
                // The file has a .package name but text content; instance 5 exists nowhere, so the
                // next search must get past this file without failing.
                File.WriteAllText(Path.Combine(s.Mods, "broken.package"), "not a package");
                Assert.Null(finder.Find(HelperSampleGame.Type, 0, 5)); // the broken mod is logged and skipped

                // Types other than Type, such as the type-1 delta resource and the string tables,
                // are excluded. The instances are sorted because the order of files is not fixed.
                var found = new ResourceFinder3().FindAll(ResourceFinder3.GetPackageFiles(), HelperSampleGame.Type).Select(r => r.Entry.FullInstance);
                Assert.Equal(new ulong[] { 1, 2, 3, 4 }, found.OrderBy(i => i));
            }
        }

        [Fact]
        public void GameDirectoriesMixingInstallAndUserFlags()
        {
            using (var s = new HelperSampleGame())
            {
                s.Setup(more: SetupParamsOptions.ModsPathOverride, modsPath: s.Mods);
                var dirs = ResourceFinder3.GetGameDirectories(GameDirectories.Packs | GameDirectories.UserMods).ToArray();
                // Packs yields EP01 only, without Data or Delta; UserMods yields the override
                // folder; packs come before mods.
                Assert.Equal(new[] { Path.Combine(s.Game, "EP01"), s.Mods }, dirs);
            }
        }

        [Fact]
        public void LocaleStringsForGameLocaleFallBackToEnglish()
        {
            using (var s = new HelperSampleGame())
            {
                s.Setup("de_DE");
                // With the game language set to de_DE, the German table answers first, a key it
                // lacks falls back to English, and a key that neither table has returns null.
                Assert.Equal("Hallo", LocaleStringFinder3.GetString(LocaleCode.German, HelperSampleGame.Hello));
                Assert.Equal("Only English", LocaleStringFinder3.GetString(LocaleCode.German, HelperSampleGame.OnlyEnglish));
                Assert.Null(LocaleStringFinder3.GetString(LocaleCode.German, 0x6A110003));
            }
        }
    }

    [Collection("GameInstallation")]
    public class HelperTests
    {
        [Fact]
        public void MaskedSearchAndStringTablesBehindOtherResources()
        {
            using (var s = new HelperSampleGame())
            {
                // Instance 1 differs from 0xF1 only in the bits the mask leaves out.
                var hit = Helper.FindResource(Path.Combine(s.Game, "Data", "Client"), HelperSampleGame.Type, null, 0xF1UL, null, null, 0xFFFFFFFFFFFFFF0FUL, Helper.SearchDefaultPath.None);
                Assert.Equal(1UL, hit.indexEntry.FullInstance);

                // Holds a non-string resource first, then one table without Hello and one with it,
                // so lookups must skip past the first two entries.
                string file = Path.Combine(s.Root, "Strings_GER_DE.package");
                using (var fs = File.Create(file))
                {
                    var w = new PackageWriter(fs, 1);
                    w.BeginWrite();
                    w.WriteEntryEx(new PackageWriter.Entry(HelperSampleGame.Type, 0, 1, Package.CompressionType.Uncompressed), new byte[] { 1 });
                    w.WriteEntryEx(new PackageWriter.Entry(HelperSampleGame.Stbl, 0, 2, Package.CompressionType.Uncompressed), HelperSampleGame.StringTable((HelperSampleGame.OnlyEnglish, "Nur Deutsch")));
                    w.WriteEntryEx(new PackageWriter.Entry(HelperSampleGame.Stbl, 0, 3, Package.CompressionType.Uncompressed), HelperSampleGame.StringTable((HelperSampleGame.Hello, "Hallo")));
                    w.EndWrite();
                }
                Assert.Equal("Hallo", Helper.FindLocaleStrings(file, HelperSampleGame.Hello));
                // Only one result is expected even though game/Data/Client below Root also holds
                // tables with Hello, so the search is expected to cover only files directly in
                // Root.
                Assert.Equal(new[] { "Hallo" }, Helper.FindAllLocaleStrings(s.Root, HelperSampleGame.Hello));
                // Both keys match "h": "Nur Deutsch" contains it, and "Hallo" matches only if the
                // case is ignored; the keys come back in table order.
                Assert.Equal(new[] { HelperSampleGame.OnlyEnglish, HelperSampleGame.Hello }, Helper.FindInLocaleStrings(file, "h").Keys);
            }
        }
    }

    [Collection("GameInstallation")]
    public class GameSettingsTests
    {
        [Fact]
        public void ModsAndSavePathSettingsAreHonoured()
        {
            using (var s = new HelperSampleGame())
            {
                string save = Path.Combine(s.Root, "save");
                s.Setup(more: SetupParamsOptions.ModsPathOverride | SetupParamsOptions.SavePathOverride, modsPath: s.Mods, savePath: save);
                // Update re-reads the settings, so the override paths are in place before the
                // asserts.
                GameInstallation.Update();
                Assert.Equal(save, GameInstallation.UserDataDir);
                Assert.Equal(Path.Combine(save, "Tray"), GameInstallation.UserDataTrayDir);
                // The Tray folder is expected under the save override, and the mods folder is
                // taken as given.
                Assert.Equal(s.Mods, GameInstallation.UserDataModsDir);
            }
        }

        [Fact]
        public void SetupAfterFirstReadApplies()
        {
            using (var s = new HelperSampleGame())
            {
                // The first Setup points at a folder that does not exist; the following s.Setup()
                // must replace it even after IsInstalled has been read.
                GameInstallation.Setup(new SetupParams { ValidOptions = SetupParamsOptions.GamePath, GamePath = Path.Combine(s.Root, "nogame") });
                Assert.False(GameInstallation.IsInstalled);
                s.Setup();
                Assert.True(GameInstallation.IsInstalled);
            }
        }

        [Fact]
        public void NoGameIsReportedMissing()
        {
            GameInstallation.Reset();
            GameInstallation.Update();
            // After Reset, with no Setup, the game is reported missing and its path, locale and
            // name are null.
            Assert.False(GameInstallation.IsInstalled);
            Assert.Null(GameInstallation.InstallDir);
            Assert.Null(GameInstallation.Locale);
            Assert.Null(GameInstallation.DisplayName);
        }
    }
}
