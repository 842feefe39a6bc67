using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sims4.GameData;
using Sims4.GameData.PackageHelper;
using Sims4.GameInfo;
using Sims4TrayImporter.Helpers;
using Xunit;
using static Sims4.GameInfo.GameInstallation;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// Content index (MtxCatalog*) and "Can I run this?" (RequiredPacksForm2) on the sample game:
    /// base hair 0xA101 in Data/Client, jacket 0xE101 in EP01 (pack id 3).
    /// </summary>
    [Collection("GameInstallation")]
    public class IndexTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        static readonly Assembly App = typeof(MtxCatalog).Assembly;
        readonly string root = Path.Combine(Path.GetTempPath(), "s4ti-index-" + Path.GetRandomFileName());

        public IndexTests()
        {
            SampleSetup.Use(root);
            GameInstallation.Update();
        }

        public void Dispose()
        {
            GameInstallation.Reset();
            GameInstallation.Update();
            MtxCatalogLoader.Catalog = MtxCatalogLoader.CatalogLite = null;
            foreach (var name in new[] { "ContentIndex.txt", "ContentIndex-lite.txt" })
                File.Delete(Path.Combine(Application.StartupPath, name));
            Directory.Delete(root, true);
        }

        // What the Rebuild Index dialog offers: Data/Client, the delta and the pack folders; every category.
        static MtxCatalog BuildFromGame() => new MtxCatalogBuilder().BuildCatalog(MtxCatalogBuilder.Categories.ALL,
            ResourceFinder3.GetGameDirectories(GameDirectories.Common | GameDirectories.Deltas | GameDirectories.Packs).ToArray());

        static IEnumerable<string> Describe(MtxItemCollection items) => items.Items
            .Select(i => $"{(int)i.PackId}:{i.CatalogGroupId:X}:{string.Join(";", (i.ObjectKeys ?? new List<Sims4.GameData.Component.Keys.ResourceKeyInstanceFirst>()).Select(k => $"{k.Type:X}-{k.Group:X}-{k.Instance:X}"))}")
            .OrderBy(s => s);

        [Theory]
        [InlineData(MtxCatalogFormat.Text, ".txt")]
        [InlineData(MtxCatalogFormat.MTXCatalog, ".mtxCatalog")]
        [InlineData(MtxCatalogFormat.Binary, ".mtxBinCatalog")]
        [InlineData(MtxCatalogFormat.BinaryProto, ".mtxProto")]
        [InlineData(MtxCatalogFormat.Json, ".json")]
        [InlineData(MtxCatalogFormat.JsonMinimal, ".json")]
        public void NewIndexSavedInEachFormatLoadsBackTheSameItems(MtxCatalogFormat format, string extension)
        {
            var catalog = BuildFromGame();
            Assert.Contains(catalog.CreateASim.Items, i => i.CatalogGroupId == 0xA101 && (int)i.PackId == 0);
            Assert.Contains(catalog.CreateASim.Items, i => i.CatalogGroupId == 0xE101 && i.PackId.Name == "EP01");
            Assert.Contains(catalog.BuyMode.Items, i => i.CatalogGroupId == 0xB201 && (int)i.PackId == 0);
            Assert.Contains(catalog.BuildMode.Items, i => i.CatalogGroupId == 0xC301 && (int)i.PackId == 0);

            string file = Path.Combine(root, "index" + extension);
            new MtxCatalogWriter().Save(file, catalog, format);
            var loaded = new MtxCatalogLoader().Load(file);
            // Json (Minimal) keeps only each pack's ids.
            if (format == MtxCatalogFormat.JsonMinimal)
                catalog.All.SelectMany(c => c.Items).ToList().ForEach(i => i.ObjectKeys = null);

            Assert.NotNull(loaded);
            Assert.Equal(Describe(catalog.CreateASim), Describe(loaded.CreateASim));
            Assert.Equal(Describe(catalog.BuyMode), Describe(loaded.BuyMode));
            Assert.Equal(Describe(catalog.BuildMode), Describe(loaded.BuildMode));
            Assert.Equal("EP01", loaded.CreateASim.Items.First(i => i.CatalogGroupId == 0xE101).PackId.Name);
        }

        // Save As "Json" in the Content Index Manager: ids are hex, as their 0x prefix says.
        [Fact]
        public void JsonIndexWritesIdsInHex()
        {
            string file = Path.Combine(root, "index.json");
            new MtxCatalogWriter().Save(file, BuildFromGame(), MtxCatalogFormat.Json);
            Assert.Contains("\"GroupId\": 0x0000a101", File.ReadAllText(file));
        }

        // A text index whose section ends without an Items line: the next section is still read as its own.
        [Fact]
        public void TextIndexSectionWithoutItemsKeepsTheNextSection()
        {
            string file = Path.Combine(root, "index.txt");
            File.WriteAllLines(file, new[] { "[CatalogIndex]", "Version     :  7", "", "[CAS Catalog]", "Version     :  7", "Count       :  0",
                "[BUY Catalog]", "Version     :  7", "Count       :  1", "Items", "- [] { P:0, G:0xB201 }" });
            var loaded = new MtxCatalogLoader().Load(file);
            Assert.Empty(loaded.CreateASim.Items);
            Assert.Equal(0xB201UL, Assert.Single(loaded.BuyMode.Items).CatalogGroupId);
        }

        // Merge With in the Content Index Manager: the picked (Json) index goes into the loaded one, and the
        // result is offered for saving as ContentIndex_Merged_<date>.
        [Fact]
        public void MergeWithSavesAnIndexHoldingTheItemsOfBoth()
        {
            var loaded = BuildFromGame();
            loaded.CreateASim.Items.RemoveAll(i => i.CatalogGroupId == 0xE101);
            var picked = BuildFromGame();
            picked.CreateASim.Items.RemoveAll(i => i.CatalogGroupId == 0xA101);
            string pickedFile = Path.Combine(root, "picked.json"), merged = Path.Combine(root, "merged.txt"), offered = null;
            new MtxCatalogWriter().Save(pickedFile, picked, MtxCatalogFormat.Json);

            using (var form = (Form)Activator.CreateInstance(App.GetType("Sims4TrayImporter.Dialogs.ContentIndexManagerForm")))
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                form.GetType().GetField("catalog", Any).SetValue(form, loaded);
                ((Label)form.GetType().GetField("lbPathValue", Any).GetValue(form)).Text = "<new>";
                // Answers the open dialog with the picked index, then the save dialog with the merged file.
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    var name = dialog == null ? null : Descendants(dialog).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name == null) { dialog?.Close(); return; }
                    var button = Descendants(dialog).OfType<Button>().First(b => new[] { "Open", "Save" }.Contains(b.Text.Replace("&", "")));
                    bool save = button.Text.Contains("Save");
                    offered = save ? name.Text : offered;
                    name.Text = save ? merged : pickedFile;
                    button.PerformClick();
                };
                timer.Start();
                form.GetType().GetMethod("btnMergeWith_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
            }

            Assert.StartsWith("ContentIndex_Merged_", offered);
            var items = new MtxCatalogLoader().Load(merged).CreateASim.Items;
            Assert.Contains(items, i => i.CatalogGroupId == 0xA101);
            Assert.Contains(items, i => i.CatalogGroupId == 0xE101 && i.PackId.Name == "EP01");
        }

        [Fact]
        public void InstalledIndexAnswersCanIRunThisWithInstalledAndMissingPacks()
        {
            var helper = App.GetType("Sims4TrayImporter.Helpers.CatalogHelper");
            helper.GetMethod("InstallCatalog", Any).Invoke(null, new object[] { BuildFromGame() });

            // Both the full and the lite (grouped ids) copies find the jacket's pack.
            foreach (var lite in new[] { false, true })
            {
                var installed = (MtxCatalog)helper.GetMethod("GetOrDefault", Any).Invoke(null, new object[] { lite });
                var mapping = new MtxCatalogCollector().CollectPackInfosEx(installed, new ulong[] { 0xE101, 0x999 }, out var orphans);
                Assert.Equal(new ulong[] { 0xE101 }, mapping.Single(k => k.Key.Name == "EP01").Value);
                Assert.Equal(new ulong[] { 0x999 }, orphans);
            }

            // 0xB201: the sample lot's buy object, found in the index (not listed as unknown).
            var items = LoadRequiredPacks(0xA101, 0xB201, 0xE101, 0x999);
            var ep01 = items.Single(i => i.pack == "EP01");
            Assert.Equal("Available", ep01.state);
            Assert.Equal(new uint[] { 0xE101 }, ep01.ids);
            Assert.Equal(new uint[] { 0x999 }, items.Single(i => i.pack == "NOTDEFINED").ids);

            // A pack is installed when its folder is in the game folder.
            Directory.Move(Path.Combine(root, "game", "EP01"), Path.Combine(root, "game", "EP01.off"));
            Assert.Equal("Unavailable", LoadRequiredPacks(0xE101).Single(i => i.pack == "EP01").state);
        }

        // Pack tuning icon and overlay keys (PackReader): a key string with the 64-bit instance first reads as the same key.
        [Fact]
        public void PackReaderReadsAnInstanceFirstKeyStringAsTheSameKey()
        {
            var reader = Activator.CreateInstance(App.GetType("Sims4TrayImporter.PackData.PackReader"), true);
            object Parse(string value) => reader.GetType().GetMethod("ParseResourceKey", Any).Invoke(reader, new object[] { value });
            var key = new Sims4.GameData.Component.Keys.ResourceKey(0x00B2D882, 0, 0x5A10000000000020);
            Assert.Equal(key, Parse("0x00b2d882-0x00000000-0x5a10000000000020"));
            Assert.Equal(key, Parse("0x5a10000000000020-0x00b2d882-0x00000000"));
        }

        // Tools > Package It (MainForm.miCreatePackage_Click) on the sample household: every tray file but the
        // .sgi images goes into one package, its group and instance taken from the file name.
        [Fact]
        public void PackageItWritesEveryFileOfTheItemIntoOnePackage()
        {
            var item = Sims4.UserData.TrayItem.Open(Directory.GetFiles(UserDataTrayDir, "*!0x00000000000a1001.trayitem").Single());
            var expected = item.GetFiles(null).Where(f => Path.GetExtension(f) != ".sgi")
                .Select(f => Path.GetFileNameWithoutExtension(f) + "=" + Convert.ToBase64String(File.ReadAllBytes(f))).OrderBy(s => s);
            string file = Path.Combine(root, "household.package");
            using (var form = (Form)Activator.CreateInstance(App.GetType("Sims4TrayImporter.MainForm"), true))
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                var view = form.GetType().GetField("generalView", Any).GetValue(form);
                view.GetType().GetProperty("SelectedItem").SetValue(view, item);
                // Answers the save dialog (Mono's managed one) with the file name; closes any message box.
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    var name = dialog == null ? null : Descendants(dialog).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name == null) { dialog?.Close(); return; }
                    name.Text = file;
                    Descendants(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                };
                timer.Start();
                form.GetType().GetMethod("miCreatePackage_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
            }

            using (var package = Package.Open(file))
                Assert.Equal(expected, package.Entries.Select(e => $"0x{e.mGroup:x8}!0x{e.FullInstance:x16}=" + Convert.ToBase64String(package.ExtractResourceAsBytes(e))).OrderBy(s => s));
        }

        static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        /// <summary>
        /// The list RequiredPacksForm2 shows for the given content ids: pack, state and ids per row.
        /// </summary>
        static List<(string pack, string state, uint[] ids)> LoadRequiredPacks(params ulong[] mtxIds)
        {
            var dialog = Activator.CreateInstance(App.GetType("Sims4TrayImporter.Dialogs.RequiredPacksDialog"), true);
            dialog.GetType().GetProperty("MtxIds").SetValue(dialog, mtxIds.ToList());
            using (var form = (Form)Activator.CreateInstance(App.GetType("Sims4TrayImporter.Dialogs.RequiredPacksForm2"), Any, null, new[] { dialog }, null))
            {
                var rows = (Array)form.GetType().GetMethod("LoadItems", Any).Invoke(form, null);
                return rows.Cast<object>().Select(r => (
                    (string)r.GetType().GetField("packId").GetValue(r),
                    r.GetType().GetField("state").GetValue(r).ToString(),
                    (uint[])r.GetType().GetField("mtxIds").GetValue(r))).ToList();
            }
        }
    }
}
