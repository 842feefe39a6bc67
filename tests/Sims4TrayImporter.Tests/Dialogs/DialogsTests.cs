/*
 * Drives the app's dialogs by reflection on a sample game and a loopback update server. The
 * dialogs covered are update checking, importing zipped and loose households, replacing tray
 * thumbnails with a backup, the size and quality options for adding images, the app report, the
 * progress dialog, custom CC folders and game folder settings. Tests that change application
 * settings reset them in finally so values do not carry into later tests. Dispose restores the
 * synchronization context, re-detects GameInstallation and deletes the sample root. Helpers build
 * framed protobuf tray files and encoded thumbnails, pump messages until a condition holds, and
 * dismiss blocking message boxes.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using DRASANEX.Sims4.Network.Sims;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using SeldaZa.Web;
using Sims4.GameInfo;
using Sims4.UserData;
using Sims4TrayImporter.Stubs;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    using SimData = DRASANEX.Sims4.Persistence.FileSerialization.SimData;

    /// <summary>
    /// The app's dialogs (internal types of the app, reached by name) on a sample
    /// game, with the loopback update server of stubs/UpdateServer standing in for the maker's site.
    /// </summary>
    [Collection("GameInstallation")]
    public class DialogsTests : IDisposable
    {
        static readonly Assembly App = Assembly.Load("Sims4TrayImporter");
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        readonly SynchronizationContext previousContext = SynchronizationContext.Current;
        readonly HelperSampleGame game = new HelperSampleGame();

        public DialogsTests()
        {
            // Async continuations in the dialogs resume on this thread only while it pumps
            // messages, which Pump and the modal loops do.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(previousContext);
            // Reset and then Update re-detect the installation, so paths set up by one test do not
            // leak into the next.
            GameInstallation.Reset();
            GameInstallation.Update();
            try { Directory.Delete(game.Root, true); } catch { }
        }

        /// <summary>
        /// throwOnError is true, so a misspelled name fails at once with a TypeLoadException rather
        /// than as a null.
        /// </summary>
        static Type AppType(string name) => App.GetType("Sims4TrayImporter." + name, true);

        /// <summary>
        /// Binds a public or non-public constructor whose parameters fit the runtime types of args.
        /// </summary>
        static object New(string type, params object[] args) => Activator.CreateInstance(AppType(type), All, null, args, null);

        /// <summary>
        /// A missing field gives a null FieldInfo and so a NullReferenceException here.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, All).GetValue(o);

        static object Prop(object o, string name) => o.GetType().GetProperty(name, All).GetValue(o);

        static void SetProp(object o, string name, object value) => o.GetType().GetProperty(name, All).SetValue(o, value);

        /// <summary>
        /// Picks the first method with that name and argument count; overloads with the same count
        /// are not told apart.
        /// </summary>
        static object Call(object o, string name, params object[] args) => o.GetType().GetMethods(All).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

        /// <summary>
        /// Returns the Default instance of the generated settings class, which lives for the whole
        /// process; this is why tests that change settings call Reset.
        /// </summary>
        static ApplicationSettingsBase Settings(string name) => (ApplicationSettingsBase)AppType("Properties." + name).GetProperty("Default").GetValue(null);

        static void Pump(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            // The loop gives up after 20 seconds without throwing, leaving any failure to the
            // caller's assertions.
            while (!done() && sw.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Closes any message box the code under test shows, so its modal loop returns; the timer's Tag keeps the last one.</summary>
        static System.Windows.Forms.Timer CloseMessageBoxes(Form main)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Closing the modal form ends its modal loop, so the blocked call in the test
                // returns; Tag records that at least one form was closed.
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != main && f.Modal).ToList()) { timer.Tag = f; f.Close(); }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Prefixes the body with a zero uint and its length, both in BitConverter byte order; a
        /// 5-byte body on a little-endian machine becomes 00 00 00 00 05 00 00 00 followed by the
        /// body.
        /// </summary>
        static byte[] Framed(byte[] body) => BitConverter.GetBytes(0u).Concat(BitConverter.GetBytes((uint)body.Length)).Concat(body).ToArray();

        /// <summary>
        /// The cast assumes that CreateStream returns a MemoryStream.
        /// </summary>
        static byte[] Proto(IProtoSupportSerialization message) => ((MemoryStream)ProtoFactory.CreateStream(message)).ToArray();

        /// <summary>
        /// For example, ("00000001", 0xb1, "trayitem") gives
        /// 0x00000001!0x00000000000000b1.trayitem.
        /// </summary>
        static string TrayName(string type, ulong id, string ext) => $"0x{type}!0x{id:x16}.{ext}";

        static byte[] Thumbnail(Color color, int width, int height)
        {
            using (var bm = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (var png = new MemoryStream())
            using (var hhi = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bm)) g.Clear(color);
                // Encodes the solid-color bitmap as PNG and rewinds the stream, so
                // WriteImageFromStream reads it from the start and returns it in the tray image
                // format.
                bm.Save(png, ImageFormat.Png);
                png.Position = 0;
                TrayImageUtility.WriteImageFromStream(hhi, png);
                return hhi.ToArray();
            }
        }

        void CheckUpdate(UpdateServer server, string version, Action<Form> check)
        {
            // The update settings are reset before the page address is pointed at this server, so
            // flags from a previous check do not affect this one.
            Settings("UpdateSettings").Reset();
            Settings("UpdateSettings")["UpdatePageUri"] = server.Url;
            using (var form = (Form)New("Dialogs.CheckUpdateForm"))
            {
                form.Show();
                Call(form, "LoadPage");
                // Waits up to 20 seconds for the async load to show the expected version; check
                // then runs while the form is still open, and the form is disposed afterwards.
                Pump(() => ((Label)Field(form, "lbLatestVersionValue")).Text == version);
                check(form);
            }
        }

        [Fact]
        public void UpdateCheckReportsANewerVersionWithItsChangeLogAndAnOlderOneAsUpToDate()
        {
            var settings = Settings("UpdateSettings");
            const string newer = "9.1.0"; // the app is 1.0.0.0
            try
            {
                using (var server = new UpdateServer(newer, new DateTime(2024, 5, 1), new[] { "Fixed the importer", "Added Steam" }))
                {
                    CheckUpdate(server, newer, form =>
                    {
                        Assert.Equal(newer, ((Label)Field(form, "lbLatestVersionValue")).Text);
                        Assert.Equal(server.Url + "download/", ((Control)Field(form, "lbLatestUriValue")).Text);
                        Assert.True((bool)settings["UpdateAvailable"]);
                        // Only the UTC date is compared, not the time of day.
                        Assert.Equal(new DateTime(2024, 5, 1), ((DateTime)settings["UpdateDate"]).ToUniversalTime().Date);
                        Assert.True(((Button)Field(form, "btnUpdateNow")).Enabled);

                        // The page is fetched again independently, so CheckVersionNewSite2 can be
                        // called directly and its change log inspected; each entry is prefixed
                        // with "- " and ended with a newline.
                        var page = new BasicHtmlDocument { Text = new WebClient().DownloadString(server.Url) };
                        var info = New("Dialogs.CheckUpdateForm+UpdateInfo");
                        Assert.True((bool)Call(form, "CheckVersionNewSite2", page, info));
                        Assert.Equal("- Fixed the importer" + Environment.NewLine + "- Added Steam" + Environment.NewLine, Field(info, "ChangeLog"));
                    });
                }
                // A server reporting the app's own version must count as no update.
                using (var server = new UpdateServer("1.0.0", new DateTime(2020, 1, 2), new[] { "Old" }))
                {
                    CheckUpdate(server, "1.0.0", form =>
                    {
                        Assert.Equal("1.0.0", ((Label)Field(form, "lbLatestVersionValue")).Text);
                        Assert.False((bool)settings["UpdateAvailable"]);
                        Assert.False(((Button)Field(form, "btnUpdateNow")).Enabled);
                    });
                }
            }
            finally
            {
                settings.Reset();
            }
        }

        [Fact]
        public void UpdateCheckThatFindsNoNewerVersionLeavesTheCheckButtonUsable()
        {
            try
            {
                using (var server = new UpdateServer("1.0.0", new DateTime(2020, 1, 2), new[] { "Old" }))
                {
                    CheckUpdate(server, "1.0.0", form => Assert.True(((Button)Field(form, "btnCheckUpdate")).Enabled));
                }
            }
            finally
            {
                Settings("UpdateSettings").Reset();
            }
        }

        [Fact]
        public void ImportInstallsAZippedHouseholdWithItsModAndALooseOneAndSkipsADamagedArchive()
        {
            game.Setup();
            // Update after Setup makes GameInstallation's tray and Mods paths point at the sample.
            GameInstallation.Update();
            string tray = GameInstallation.UserDataTrayDir, mods = GameInstallation.UserDataModsDir;
            Directory.CreateDirectory(tray);
            const ulong id = 0xb1;

            string zip = Path.Combine(game.Root, "household.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                void Add(string name, byte[] data)
                {
                    using (var s = archive.CreateEntry(name).Open()) s.Write(data, 0, data.Length);
                }
                Add("Tray/" + TrayName("00000001", id, "trayitem"), Framed(Proto(new TrayMetadata { Id = id, Type = ExchangeItemTypes.Household, Name = "Zipped" })));
                Add("Tray/" + TrayName("00000000", id, "householdbinary"), Framed(Proto(new FamilyData { FamilyAccount = new AccountFamilyData {
                    AccountId = 1, FamilyId = id, FamilyName = "Zipped", Sims = new[] { new SimData { SimId = id + 1, HouseholdId = id, FirstName = "A", LastName = "Zipped" } } } })));
                // A few bytes starting with the package signature text are enough for the test,
                // which only checks that the file arrives in Mods.
                Add("Mods/zipped.package", new byte[] { (byte)'D', (byte)'B', (byte)'P', (byte)'F', 2, 0, 0, 0 });
            }
            const ulong looseId = 0xc1;
            string loose = Path.Combine(game.Root, "loose");
            Directory.CreateDirectory(loose);
            File.WriteAllBytes(Path.Combine(loose, TrayName("00000001", looseId, "trayitem")), Framed(Proto(new TrayMetadata { Id = looseId, Type = ExchangeItemTypes.Household, Name = "Loose" })));
            File.WriteAllBytes(Path.Combine(loose, TrayName("00000000", looseId, "householdbinary")), Framed(Proto(new FamilyData { FamilyAccount = new AccountFamilyData {
                AccountId = 1, FamilyId = looseId, FamilyName = "Loose", Sims = new[] { new SimData { SimId = looseId + 1, HouseholdId = looseId, FirstName = "B", LastName = "Loose" } } } })));
            string broken = Path.Combine(game.Root, "broken.zip");
            // 512 bytes of (i*7) truncated to a byte, for example i = 37 gives 259 and then 3;
            // this is not a zip archive.
            File.WriteAllBytes(broken, Enumerable.Range(0, 512).Select(i => (byte)(i * 7)).ToArray());

            // The cast to object passes the string array as one constructor argument instead of
            // spreading it as params.
            var dialog = New("Dialogs.ImportItemsDialog", (object)new[] { broken, zip, Path.Combine(loose, TrayName("00000001", looseId, "trayitem")) });
            var console = new StringWriter();
            var stdout = Console.Out;
            using (var form = (Form)New("Dialogs.ImportItemsForm", dialog))
            {
                // Output is captured only around Show, and the finally block restores the real
                // console even if Show throws.
                Console.SetOut(console);
                try { form.Show(); }
                finally { Console.SetOut(stdout); }
                Assert.NotEqual("", console.ToString().Trim());
                // Two entries are listed, the zipped and the loose household, and the damaged
                // archive adds none.
                Assert.Equal(2, ((ListView)Field(form, "lvContentList")).VirtualListSize);

                // With skipping turned off, the zipped mod is installed along with its household.
                SetProp(form, "SkipModsActivated", false);
                // Any message box the install shows is closed so the click handler returns;
                // disposing the timer stops it.
                using (CloseMessageBoxes(form))
                {
                    Call(form, "btnInstall_Click", null, EventArgs.Empty);
                }
            }

            Assert.True(File.Exists(Path.Combine(tray, TrayName("00000001", id, "trayitem"))));
            Assert.True(File.Exists(Path.Combine(tray, TrayName("00000000", id, "householdbinary"))));
            Assert.True(File.Exists(Path.Combine(mods, "zipped.package")));
            Assert.True(File.Exists(Path.Combine(tray, TrayName("00000001", looseId, "trayitem"))));
            Assert.True(File.Exists(Path.Combine(tray, TrayName("00000000", looseId, "householdbinary"))));
            // Sorting makes the comparison independent of install order.
            Assert.Equal(new[] { id, looseId }, ((IEnumerable)Prop(dialog, "InstalledItems")).Cast<ulong>().OrderBy(k => k));
            // Exactly the four tray files of the two households, and nothing from the damaged
            // archive.
            Assert.Equal(4, Directory.GetFiles(tray).Length);
        }

        [Theory]
        [InlineData(PixelFormat.Format32bppArgb)]
        [InlineData(PixelFormat.Format24bppRgb)] // no alpha: an empty mask is inserted
        public void ApplyingAReplacedImageWritesTheNewThumbnailAndKeepsABackup(PixelFormat format)
        {
            string dir = Path.Combine(game.Root, "tray");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, TrayName("00000003", 0xa1, "hhi"));
            byte[] old = Thumbnail(Color.SteelBlue, 591, 394);
            File.WriteAllBytes(file, old);

            var collectionType = AppType("Dialogs.TrayImageCollectionType");
            var image = New("Dialogs.TrayImage", Enum.Parse(collectionType, "Household"), file);
            // At 591 by 394 the file is classified as Large.
            Assert.Equal("Large", Prop(image, "Size").ToString());
            var collection = New("Dialogs.TrayImageCollection", Enum.Parse(collectionType, "Household"), 0xa1UL, 0);
            SetProp(image, "Collection", collection);
            ((IList)Prop(collection, "Images")).Add(image);
            var dialog = New("Dialogs.AddImageDialog");
            ((IList)Prop(dialog, "Images")).Add(collection);

            using (var form = (Form)New("Dialogs.AddImageForm", dialog))
            using (var picture = new Bitmap(591, 394, format))
            {
                using (var g = Graphics.FromImage(picture)) g.Clear(Color.OrangeRed);
                // What btnReplaceImage_Click leaves behind for the picture the user opened.
                ((IDictionary)Field(form, "_applyImageCache"))[image] = picture;
                ((IDictionary)Field(form, "_applyImageSettings"))[image] = New("Dialogs.AddImageForm+ImageSettings");
                // Both the image and its collection are marked dirty so that apply treats them as
                // changed.
                SetProp(image, "IsDirty", true);
                SetProp(collection, "IsDirty", true);

                Call(form, "btnApply_Click", null, EventArgs.Empty);
            }

            // The original bytes must survive unchanged in the .bak file beside the new thumbnail.
            Assert.Equal(old, File.ReadAllBytes(file + ".bak"));
            using (var written = Sims4.UserData.Utility.LoadImageWithAlpha(file))
            {
                Assert.Equal(new Size(591, 394), written.Size);
                var pixel = ((Bitmap)written).GetPixel(300, 200);
                // Checked with bounds rather than exact values, since the written image need not
                // keep exact colors; OrangeRed is high in red and low in blue.
                Assert.True(pixel.R > 200 && pixel.B < 80, pixel.ToString());
            }
        }

        /// <summary>Adds to the add-image dialog a household collection of <paramref name="index"/>, one thumbnail per type field.</summary>
        object HouseholdImages(object dialog, int index, params (string field, int width, int height)[] thumbnails)
        {
            string dir = Path.Combine(game.Root, "tray");
            Directory.CreateDirectory(dir);
            var household = Enum.Parse(AppType("Dialogs.TrayImageCollectionType"), "Household");
            var collection = New("Dialogs.TrayImageCollection", household, 0xa1UL, index);
            foreach (var (field, width, height) in thumbnails)
            {
                // Every thumbnail shares id 0xa1, and only the type field in its name differs.
                string file = Path.Combine(dir, TrayName(field, 0xa1, "hhi"));
                File.WriteAllBytes(file, Thumbnail(Color.SteelBlue, width, height));
                var image = New("Dialogs.TrayImage", household, file);
                SetProp(image, "Collection", collection);
                ((IList)Prop(collection, "Images")).Add(image);
            }
            ((IList)Prop(dialog, "Images")).Add(collection);
            return collection;
        }

        [Fact]
        public void ApplyThatCannotWriteAnImageSaysSo()
        {
            var dialog = New("Dialogs.AddImageDialog");
            var collection = HouseholdImages(dialog, 0, ("00000003", 591, 394));
            var image = ((IList)Prop(collection, "Images"))[0];
            // A folder where the backup goes makes moving the old file aside fail.
            Directory.CreateDirectory(Prop(image, "Filename") + ".bak");

            using (var form = (Form)New("Dialogs.AddImageForm", dialog))
            using (var picture = new Bitmap(591, 394))
            using (var closer = CloseMessageBoxes(form))
            {
                ((IDictionary)Field(form, "_applyImageCache"))[image] = picture;
                SetProp(image, "IsDirty", true);
                SetProp(collection, "IsDirty", true);

                Call(form, "btnApply_Click", null, EventArgs.Empty);
                // A non-null Tag shows that a modal window, the error message, was shown and then
                // closed.
                Assert.NotNull(closer.Tag);
            }
        }

        [Fact]
        public void AddImageOffersTheSimSizesOfASimCollection()
        {
            var dialog = New("Dialogs.AddImageDialog");
            // Collection index 1 with two sim-sized thumbnails; the test expects both sim size
            // options to be enabled.
            HouseholdImages(dialog, 1, ("00000112", 256, 256), ("00000113", 640, 640));
            SetProp(dialog, "SelectedSize", Enum.Parse(AppType("Dialogs.TrayImageSize"), "SimMedium"));
            using (var form = (Form)New("Dialogs.AddImageForm", dialog))
            {
                form.Show();
                Application.DoEvents();
                Assert.True(((RadioButton)Field(form, "rbSize13")).Enabled);
                Assert.True(((RadioButton)Field(form, "rbSize14")).Enabled);
            }
        }

        [Fact]
        public void AddImageKeepsTheQualityOfAReplacedImageWhenAnotherSizeIsSelected()
        {
            var dialog = New("Dialogs.AddImageDialog");
            // Index 0 is the 300 by 200 image and index 1 the 591 by 394 one, so large is the
            // second image.
            var collection = HouseholdImages(dialog, 0, ("00000002", 300, 200), ("00000003", 591, 394));
            var large = ((IList)Prop(collection, "Images"))[1];
            SetProp(dialog, "SelectedSize", Enum.Parse(AppType("Dialogs.TrayImageSize"), "Large"));
            using (var form = (Form)New("Dialogs.AddImageForm", dialog))
            using (var picture = new Bitmap(591, 394))
            {
                form.Show();
                Application.DoEvents();
                // What btnReplaceImage_Click leaves behind for the picture the user opened.
                ((IDictionary)Field(form, "_applyImageCache"))[large] = picture;
                ((IDictionary)Field(form, "_applyImageSettings"))[large] = New("Dialogs.AddImageForm+ImageSettings");
                // LoadImage runs after the cache is filled, so it picks up the replaced picture
                // for the selected Large size.
                Call(form, "LoadImage");
                var quality = (NumericUpDown)Field(form, "qualityValue");
                quality.Value = 95;

                ((RadioButton)Field(form, "rbSize3")).Checked = true;
                // Waits for the size change to be handled: selecting rbSize3 moves to index 2,
                // whose quality shows as 90, and going back to rbSize4, index 3, must restore the
                // 95 set for the replaced image.
                Pump(() => (int)Field(form, "_selectedSizeIndex") == 2);
                Assert.Equal(90, quality.Value);
                ((RadioButton)Field(form, "rbSize4")).Checked = true;
                Pump(() => (int)Field(form, "_selectedSizeIndex") == 3);
                Assert.Equal(95, quality.Value);
            }
        }

        [Fact]
        public void AppReportListsTheGameFoldersOfTheSample()
        {
            game.Setup();
            GameInstallation.Update();
            using (var form = (Form)New("Dialogs.AppReportsForm"))
            {
                form.Show();
                Application.DoEvents();
                string report = ((RichTextBox)Field(form, "richTextBox1")).Text;
                // The report pads each label to a fixed width before the colon.
                Assert.Contains("InstallDir       : " + GameInstallation.InstallDir, report);
                Assert.Contains("TrayDir          : " + GameInstallation.UserDataTrayDir, report);
                Assert.Contains("ModsDir          : " + GameInstallation.UserDataModsDir, report);
            }
        }

        [Fact]
        public void ProgressDialogRunsTheJobUntilTheWindowIsClosedAndThenCloses()
        {
            var progress = New("ProgressTest.ProgressDialog");
            SetProp(progress, "CanCancel", true);
            SetProp(progress, "Maximum", 1000);
            int steps = 0;
            bool cancelled = false;
            SetProp(progress, "ActionToRunAsync", (Func<Task>)(async () =>
            {
                // The cancel flag is checked before every step, and cancelled keeps the last value
                // read.
                while (!(cancelled = (bool)Prop(progress, "IsCancellationRequested")) && steps < 1000)
                {
                    SetProp(progress, "Value", ++steps);
                    // A full run of 1000 steps at 10 ms each takes at least 10 seconds, so the
                    // 1.5-second timer closes the window long before that; the step range below
                    // confirms the early stop.
                    await Task.Delay(10);
                }
            }));
            // ActionDone closes the dialog, which ends the ShowDialog call below.
            SetProp(progress, "ActionDone", (Action)(() => Call(progress, "Close")));
            using (var timer = new System.Windows.Forms.Timer { Interval = 1500 })
            {
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    // Single also checks that exactly one progress window is open.
                    Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "ProgressForm").Close();
                };
                timer.Start();
                Call(progress, "ShowDialog", (IWin32Window)null);
            }
            Assert.True(cancelled);
            Assert.InRange(steps, 1, 999);
            Assert.Equal(steps, Prop(progress, "Value"));
        }

        [Fact]
        public void ExportWithCCSearchesOnlyTheEnabledCustomFolders()
        {
            var settings = Settings("Settings");
            try
            {
                settings["CustomSearchEnabled"] = true;
                var folders = new System.Collections.Specialized.StringCollection();
                // Entries without a prefix and those marked "1|" are enabled, while "0|" marks a
                // disabled one; the expected result has the disabled folder dropped, the prefix
                // stripped and the rest in alphabetical rather than input order.
                folders.AddRange(new[] { "/cc/on", "0|/cc/off", "1|/cc/again" });
                settings["CustomSearchFolders"] = folders;
                Assert.Equal(new[] { "/cc/again", "/cc/on" }, AppType("Dialogs.ExportWithCCForm").GetMethod("GetCustomFolders", All).Invoke(null, null));
            }
            finally
            {
                settings.Reset();
            }
        }

        [Fact]
        public void GamePageSettingsAreUsedByTheNextGameSetup()
        {
            var settings = Settings("GameSettings");
            string saves = Path.Combine(game.Root, "saves");
            Directory.CreateDirectory(saves);
            try
            {
                // With auto-detect off, SetupGame has to use the folders saved just below.
                settings["AutoDetect"] = false;
                var data = New("Dialogs.SettingsGameView+GameSettingData");
                SetProp(data, "GameFolder", game.Game);
                SetProp(data, "DocsFolder", game.Docs);
                SetProp(data, "SaveFolder", saves);
                // Save reports success as a bool.
                Assert.True((bool)Call(data, "Save"));

                AppType("Program").GetMethod("SetupGame", All).Invoke(null, null);
                GameInstallation.Update();
                Assert.True(GameInstallation.IsInstalled);
                // Full paths are compared with trailing slashes trimmed, so a trailing separator
                // in either path does not matter.
                Assert.Equal(Path.GetFullPath(game.Game).TrimEnd('/'), Path.GetFullPath(GameInstallation.InstallDir).TrimEnd('/'));
                Assert.Equal(saves, GameInstallation.UserDataDir);
            }
            finally
            {
                settings.Reset();
            }
        }
    }
}
