/*
 * Checks the CC tracker's item lookup, usage report, duplicate scan and export tree against a
 * sample game that the constructor sets up under a temporary root and then edits. Every tracker
 * member and result is reached by reflection: Get and Set read and write members by name, Key
 * gives a result's resource key, and Files and Where turn results into file names and origin
 * labels. The tracker's static cache is reset in the constructor and again in Dispose, so results
 * found in one sample copy never carry into another test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Sims4.GameData;
using Sims4.GameData.IO;
using Sims4.GameInfo;
using Sims4.UserData;
using Xunit;
using static Sims4.GameInfo.GameInstallation;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// CCTracking.CCTracker4 (internal, reached by name) and the export tree on the sample game. The
    /// sample is changed a little: the mod wall is deleted (missing CC), the mod top's CAS part is
    /// the hair's one, so its texture lies in another mod, and a custom folder holds a copy of the top.
    /// </summary>
    [Collection("Views")]
    public class CCTrackerTests : IDisposable
    {
        static readonly Assembly App = Assembly.Load("Sims4TrayImporter");
        static readonly Type Tracker = App.GetType("Sims4TrayImporter.CCTracking.CCTracker4");
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Casp is the resource type written into the edited packages and read from the hair's mod;
        /// Image is the type expected for the top's texture dependency.
        /// </summary>
        const uint Casp = 0x034AEECB, Image = 0x00B2D882;
        const ulong GameHair = 0xA101, GameChair = 0xB201, EpJacket = 0xE101, ModHair = 0x5A3F00000000C001, ModTop = 0x5A3F00000000C002,
            ModHairTexture = 0x5A3F00000000C0F1, ModChair = 0x5A3F00000000D001, ModWall = 0x5A3F00000000F001;
        /// <summary>
        /// A random name per test instance keeps each test's edited sample apart.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "s4ti-cc-" + Path.GetRandomFileName());
        readonly string mods, custom;
        readonly Dictionary<string, TrayItem> items;

        public CCTrackerTests()
        {
            SampleSetup.Use(root);
            mods = GameInstallation.UserDataModsDir;
            // Removing the wall's package leaves the lot referring to CC that no file holds.
            File.Delete(Path.Combine(mods, "SampleWall.package"));
            byte[] hairPart;
            // Reads the hair's CAS part bytes from its mod by type, group 0 and instance.
            using (var p = Package.Open(Path.Combine(mods, "Sample CAS", "SampleHair.package"), false))
            using (var s = p.OpenResource(Casp, 0, ModHair, false))
                hairPart = new BinaryReader(s).ReadBytes((int)s.Length);
            // Rewrites the top's package with one CAS part under the top's instance but the hair's
            // bytes, so the top's texture reference points into the hair's package.
            WritePackage(Path.Combine(mods, "Sample CAS", "SampleTop.package"), ModTop, hairPart);
            custom = Path.Combine(root, "cc");
            // A copy outside Mods that only the custom folder search can find.
            WritePackage(Path.Combine(custom, "Tops", "CustomTop.package"), ModTop, hairPart);
            // Items with Id 0 are left out; ToDictionary throws if two remaining items share a
            // name.
            items = Directory.GetFiles(GameInstallation.UserDataTrayDir, "*.trayitem").Select(TrayItem.Open)
                .Where(i => i.Metadata?.Id != 0).ToDictionary(i => i.Metadata.Name);
            // Clears the static cache so nothing from an earlier sample copy is reused.
            Tracker.GetMethod("ResetCache").Invoke(null, null);
        }

        public void Dispose()
        {
            Tracker.GetMethod("ResetCache").Invoke(null, null);
            GameInstallation.Reset();
            GameInstallation.Update();
            try { Directory.Delete(root, true); } catch { }
        }

        [Fact]
        public void FindCC_FindsModsAndGamePacksOfEachItem_AndReportsMissing()
        {
            // Both values go to a two-argument tracker constructor; ScanDuplicates and ExportTree
            // build it with false, false.
            var tracker = Activator.CreateInstance(Tracker, true, true);
            var family = FindCC(tracker, "Sample Family");
            // Files sorts by file name, so the hair and its recolor compare in a fixed order.
            Assert.Equal(new[] { "SampleHair.package", "SampleHair_Recolor.package" }, Files(family, ModHair));
            Assert.Equal(new[] { "SampleTop.package" }, Files(family, ModTop));
            // Where maps origin 3 to Common; the game hair lies in the base game's full build.
            Assert.Equal(("Common", "ClientFullBuild0.package"), Where(family.Single(r => Key(r).Instance == GameHair)));
            Assert.Equal(("Packs", "ClientDeltaBuild0.package"), Where(family.Single(r => Key(r).Instance == EpJacket)));
            // The jacket's location keeps its pack folder, checked here because Where keeps only
            // the file name.
            Assert.EndsWith(Path.Combine("EP01", "ClientDeltaBuild0.package"), (string)Get(family.Single(r => Key(r).Instance == EpJacket), "Location"));

            // The top's texture is read from its mod (Pass2) and found in the hair's mod (Pass3).
            var texture = ((IEnumerable)Get(family.Single(r => Key(r).Instance == ModTop), "DependencyReferences")).Cast<object>().Single();
            Assert.Equal((Image, ModHairTexture), (Key(texture).Type, Key(texture).Instance));
            Assert.Equal("SampleHair.package", Path.GetFileName((string)Get(texture, "Location")));
            Assert.Equal(0x202, Convert.ToInt32(Get(texture, "Containers"))); // External | Mods

            var lot = FindCC(tracker, "Sample Lot");
            Assert.Equal(new[] { "SampleChair.package" }, Files(lot, ModChair).Distinct());
            Assert.Equal(new[] { "ClientFullBuild0.package" }, Files(lot, GameChair).Distinct());
            // The missing wall is still listed, with a null Location.
            Assert.Null(Get(lot.Single(r => Key(r).Instance == ModWall), "Location"));

            var room = FindCC(tracker, "Sample Bedroom");
            // Only the mod chair is found for the bedroom.
            Assert.Equal(new[] { ModChair }, room.Select(r => Key(r).Instance).Distinct());
        }

        [Fact]
        public void FindUsages_ListsItemsPerModAndTheUnusedMod_WithACustomFolder()
        {
            var tracker = Activator.CreateInstance(Tracker, true, true);
            // Custom folders are searched only when this is on.
            Set(tracker, "AllowCustomSearch", true);
            // Given as typed (not a full path): matched against the cache's full-path roots.
            Set(tracker, "CustomSearchFolders", new[] { Path.Combine(root, "docs", "..", "cc") });
            // Each usage becomes file name to sorted distinct owner names; null Contents or Owners
            // become empty so an unused mod maps to an empty array.
            var usages = ((IEnumerable)Tracker.GetMethod("FindUsages").Invoke(tracker, new object[] { items.Values.ToArray(), CancellationToken.None, null }))
                .Cast<object>().ToDictionary(u => Path.GetFileName((string)Get(u, "Name")), u => ((IEnumerable)Get(u, "Contents") ?? new object[0]).Cast<object>()
                    .SelectMany(c => (IEnumerable<TrayItem>)Get(c, "Owners") ?? new TrayItem[0]).Select(t => t.Metadata.Name).Distinct().OrderBy(n => n).ToArray());
            Assert.Equal(new[] { "Sample Family" }, usages["SampleTop.package"]);
            // The custom copy is found through the typed path with its .. segment.
            Assert.Equal(new[] { "Sample Family" }, usages["CustomTop.package"]);
            Assert.Equal(new[] { "Sample Bedroom", "Sample Lot" }, usages["SampleChair.package"]);
            // A mod no item uses is still reported, with no owners.
            Assert.Empty(usages["UnusedDress.package"]);
        }

        [Fact]
        public void ScanDuplicates_ReportsTheOverridingMods_InModsAndCustomFolder()
        {
            var tracker = Activator.CreateInstance(Tracker, false, false);
            Set(tracker, "AllowCustomSearch", true);
            var sources = Enum.ToObject(Tracker.GetNestedType("ScanSources", All), 0x06); // Mods | Customs
            var args = new object[] { sources, Enum.ToObject(App.GetType("Sims4TrayImporter.CCTracking.FileOrigin"), 0),
                new[] { Path.Combine(root, "docs", "..", "cc") }, null, null, true, CancellationToken.None };
            // Single picks the seven-parameter overload and throws if there is not exactly one.
            var found = ((IEnumerable)Tracker.GetMethods().Single(m => m.Name == "ScanDuplicates" && m.GetParameters().Length == 7).Invoke(tracker, args)).Cast<object>()
                .ToDictionary(r => Key(r).Instance, r => new[] { r }.Concat(((IEnumerable)Get(r, "Duplicates")).Cast<object>())
                    .Select(d => Path.GetFileName((string)Get(d, "Location"))).OrderBy(n => n).ToArray());
            Assert.Equal(new[] { "SampleHair.package", "SampleHair_Recolor.package" }, found[ModHair]);
            // The custom copy is reported with the mod top, since both hold the same key.
            Assert.Equal(new[] { "CustomTop.package", "SampleTop.package" }, found[ModTop]);
        }

        [Fact]
        public void ExportTree_KeepsModSubfolders_AndFlattensSorted()
        {
            var tracker = Activator.CreateInstance(Tracker, false, false);
            // Distinct file sources of the family's results become the tree's input.
            var sources = FindCC(tracker, "Sample Family").Select(r => Get(r, "FileSource")).Distinct().ToArray();
            // BuildFileTree takes a FileSource array, so the object array is copied into a typed
            // one.
            var typed = Array.CreateInstance(App.GetType("Sims4TrayImporter.CCTracking.FileSource"), sources.Length);
            Array.Copy(sources, typed, sources.Length);
            var tree = App.GetType("Sims4TrayImporter.Exporter.FileEntryTreeBuilder").GetMethod("BuildFileTree").Invoke(null, new object[] { typed });
            var flat = (IEnumerable)tree.GetType().GetMethod("Flatten").Invoke(tree, new object[] { true });
            // Mod subfolders stay as folder entries, sorted so each folder comes before its files.
            Assert.Equal(new[] { "Mods", "Mods/Overrides", "Mods/Overrides/SampleHair_Recolor.package", "Mods/Sample CAS",
                "Mods/Sample CAS/SampleHair.package", "Mods/Sample CAS/SampleTop.package" }, flat.Cast<object>().Select(e => (string)Get(e, "FullAltName")));
        }

        // ---- helpers ----

        List<object> FindCC(object tracker, string item) =>
            ((IEnumerable)Tracker.GetMethod("FindCC", new[] { typeof(TrayItem) }).Invoke(tracker, new object[] { items[item] })).Cast<object>().ToList();

        /// <summary>
        /// Sorted so assertions do not depend on search order.
        /// </summary>
        static IEnumerable<string> Files(IEnumerable<object> refs, ulong instance) =>
            refs.Where(r => Key(r).Instance == instance).Select(r => Path.GetFileName((string)Get(r, "Location"))).OrderBy(n => n);

        /// <summary>
        /// Origins outside 2 to 5 fall back to their number as text.
        /// </summary>
        static (string, string) Where(object keyRef) => (((int)Get(keyRef, "Origin")) switch { 2 => "UserMods", 3 => "Common", 4 => "Packs", 5 => "Deltas", var o => o.ToString() },
            Path.GetFileName((string)Get(keyRef, "Location")));

        static DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Key(object keyRef) => (DRASANEX.Sims4.Network.ResourceKeys.ResourceKey)Get(keyRef, "Key");

        static void WritePackage(string path, ulong instance, byte[] casPart)
        {
            // Creates the folder first, as the custom Tops folder does not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var fs = File.Create(path))
            {
                var w = new PackageWriter(fs, 1);
                w.BeginWrite();
                // One uncompressed CAS part entry under group 0 and the given instance.
                w.WriteEntryEx(new PackageWriter.Entry(Casp, 0, instance, Package.CompressionType.Uncompressed), casPart);
                w.EndWrite();
            }
        }

        static object Get(object o, string name)
        {
            var p = o.GetType().GetProperty(name, All);
            return p != null ? p.GetValue(o) : o.GetType().GetField(name, All).GetValue(o);
        }

        /// <summary>
        /// Properties only; a missing name throws.
        /// </summary>
        static void Set(object o, string name, object value) => o.GetType().GetProperty(name, All).SetValue(o, value);
    }
}
