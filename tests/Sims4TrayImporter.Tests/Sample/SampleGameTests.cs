/*
 * Generates the sample game and user folders in a temporary root, points GameInstallation at them
 * and opens the sample's tray items through the ordinary readers. It then writes a content index
 * beside the application and checks the pack lookup for the family's ids. Whatever the asserts
 * did, the finally block clears the loaded catalogs, deletes the index files, resets the
 * installation settings and removes the folder, in that order.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRASANEX.Sims4.Network.Consts;
using Sims4.GameInfo;
using Sims4.UserData;
using Sims4TrayImporter.Helpers;
using Xunit;
using static Sims4.GameInfo.GameInstallation;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so tests in this collection that
    /// change GameInstallation's shared settings never overlap.
    /// </summary>
    [Collection("GameInstallation")]
    public class SampleGameTests
    {
        [Fact]
        public void SampleOpensThroughTheReaders()
        {
            string root = Path.Combine(Path.GetTempPath(), "s4ti-sample-" + Path.GetRandomFileName());
            try
            {
                SampleSetup.Use(root);
                GameInstallation.Update();
                Assert.True(GameInstallation.IsInstalled);

                // Sorting by metadata id pins which sample item sits at each index for the asserts
                // below.
                var items = Directory.GetFiles(GameInstallation.UserDataTrayDir, "*.trayitem").Select(TrayItem.Open).OrderBy(i => i.Metadata.Id).ToArray();
                Assert.Equal(new[] { ("Sample Family", ExchangeItemTypes.Household), ("Sample Lot", ExchangeItemTypes.Blueprint),
                    ("Sample Bedroom", ExchangeItemTypes.Room), ("[BROKEN]", ExchangeItemTypes.Blueprint) },
                    items.Select(i => (i.Metadata.Name, i.Metadata.Type)));
                Assert.True(items[3].StateFlags.HasFlag(TrayItemStates.BrokenFixed));
                items[0].GetFiles(null, out bool errors, out _);
                Assert.False(errors);
                Assert.Equal(new[] { "Alex", "Sam" }, TrayContentFileAll.FromTrayItem(items[0]).HhContent.HhMetadata.FamilyAccount.Sims.Select(s => s.FirstName));

                // start.sh's content index beside the app: Can I Run This (CatalogHelper.GetOrDefault) answers for the family.
                SampleGame.Program.WriteIndex(root, Application.StartupPath);
                var catalog = (MtxCatalog)typeof(MtxCatalog).Assembly.GetType("Sims4TrayImporter.Helpers.CatalogHelper").GetMethod("GetOrDefault").Invoke(null, new object[] { false });
                var packs = new MtxCatalogCollector().CollectPackInfosEx(catalog, items[0].Metadata.MtxIds, out _);
                // Each pack renders as its name, a colon and its ids in upper-case hex; for
                // example "Base:A101" is pack Base with id 0xA101. The strings are sorted, so the
                // order the collector returns does not matter.
                Assert.Equal(new[] { "Base:A101", "EP01:E101" }, packs.Select(p => $"{p.Key.Name}:{string.Join(",", p.Value.Select(id => id.ToString("X")))}").OrderBy(p => p));
            }
            finally
            {
                MtxCatalogLoader.Catalog = MtxCatalogLoader.CatalogLite = null;
                foreach (var name in new[] { "ContentIndex.txt", "ContentIndex-lite.txt" })
                    File.Delete(Path.Combine(Application.StartupPath, name));
                GameInstallation.Reset();
                GameInstallation.Update();
                Directory.Delete(root, true);
            }
        }
    }
}
