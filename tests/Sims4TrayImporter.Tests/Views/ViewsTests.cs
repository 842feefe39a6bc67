/*
 * Builds a Tray folder with two households through HelperSampleGame, then tests three of the app's
 * controls by reflection: the file view's listing and thumbnail preview, the custom-content view's
 * reload when a new item is selected, and the event delayer's thread. Each household is written as
 * a framed protobuf tray item, a framed protobuf household file and two copies of a PNG thumbnail
 * in the tray image format. The constructor installs a Windows Forms synchronization context
 * before anything starts asynchronous work, and Dispose restores the earlier context and deletes
 * the game root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using DRASANEX.Sims4.Network.Sims;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using Sims4.GameInfo;
using Sims4.UserData;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    using SimData = DRASANEX.Sims4.Persistence.FileSerialization.SimData;

    /// <summary>
    /// The selected item's views (internal types of the app, reached by name) on a sample Tray
    /// folder with two households, each with its tray item, household file and two thumbnails.
    /// </summary>
    [Collection("Views")]
    public class ViewsTests : IDisposable
    {
        static readonly Assembly App = Assembly.Load("Sims4TrayImporter");
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        readonly HelperSampleGame game = new HelperSampleGame();
        readonly string tray;
        /// <summary>
        /// Captured when the instance is created, so Dispose can put back whatever context the test
        /// runner had.
        /// </summary>
        readonly SynchronizationContext previousContext = SynchronizationContext.Current;

        public ViewsTests()
        {
            // The CC search's continuation then runs on this thread, as in the program, and not beside the test.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            game.Setup();
            tray = GameInstallation.UserDataTrayDir;
            Directory.CreateDirectory(tray);
            WriteHousehold(0xa1, "Goth");
            WriteHousehold(0xa2, "Pancakes");
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(previousContext);
            try { Directory.Delete(game.Root, true); } catch { }
        }

        string Name(string type, ulong id, string ext) => Path.Combine(tray, $"0x{type}!0x{id:x16}.{ext}");

        /// <summary>
        /// Prefixes the body with a 4-byte zero and a 4-byte length, both in machine byte order; on
        /// a little-endian machine a 10-byte body becomes 00 00 00 00 0A 00 00 00 followed by the
        /// body.
        /// </summary>
        static byte[] Framed(byte[] body) => BitConverter.GetBytes(0u).Concat(BitConverter.GetBytes((uint)body.Length)).Concat(body).ToArray();

        /// <summary>
        /// The factory's stream is cast to MemoryStream, and ToArray returns its whole content
        /// whatever its position.
        /// </summary>
        static byte[] Proto(IProtoSupportSerialization message) => ((MemoryStream)ProtoFactory.CreateStream(message)).ToArray();

        void WriteHousehold(ulong id, string name)
        {
            File.WriteAllBytes(Name("00000001", id, "trayitem"), Framed(Proto(new TrayMetadata { Id = id, Type = ExchangeItemTypes.Household, Name = name })));
            // The one sim's id is the household id plus one (0xa2 for household 0xa1), and its
            // HouseholdId points back to the family.
            File.WriteAllBytes(Name("00000000", id, "householdbinary"), Framed(Proto(new FamilyData { FamilyAccount = new AccountFamilyData {
                AccountId = 1, FamilyId = id, FamilyName = name, Sims = new[] { new SimData { SimId = id + 1, HouseholdId = id, FirstName = "A", LastName = name } } } })));
            using (var bm = new Bitmap(64, 48, PixelFormat.Format32bppArgb))
            using (var png = new MemoryStream())
            using (var hhi = File.Create(Name("00000002", id, "hhi")))
            {
                // A plain 64x48 image; the file view test checks for exactly this size on the
                // preview.
                using (var g = Graphics.FromImage(bm)) g.Clear(Color.SteelBlue);
                bm.Save(png, ImageFormat.Png);
                // The stream is rewound so the writer reads the PNG from its first byte.
                png.Position = 0;
                TrayImageUtility.WriteImageFromStream(hhi, png);
            }
            // The copy under type 00000003 gives each household two hhi files, which the file view
            // test counts.
            File.Copy(Name("00000002", id, "hhi"), Name("00000003", id, "hhi"));
        }

        TrayItem Item(ulong id) => TrayItem.Open(Name("00000001", id, "trayitem"));

        static object Create(string type) => Activator.CreateInstance(App.GetType("Sims4TrayImporter.Controls." + type, true), true);

        static object Field(object o, string name) => o.GetType().GetField(name, All).GetValue(o);

        static object Call(object o, string name, params object[] args) => o.GetType().GetMethods(All).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

        static void Pump(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void FileViewListsTheItemsFilesAndPreviewsAThumbnail()
        {
            using (var form = new Form())
            {
                var view = (Control)Create("FileView");
                form.Controls.Add(view);
                form.Show();
                // The view is already on a shown form when the item is set.
                view.GetType().GetProperty("SelectedItem").SetValue(view, Item(0xa1));

                var names = ((IEnumerable<string>)view.GetType().GetProperty("FileNames").GetValue(view)).ToList();
                Assert.Contains(names, k => k.EndsWith(".trayitem"));
                Assert.Equal(2, names.Count(k => k.EndsWith(".hhi")));

                var list = (ListView)Field(view, "lvFileList");
                Assert.Equal(names.Count, list.Items.Count);
                // Selecting a thumbnail row and then calling LoadPreview directly puts that image
                // in the HQ picture box.
                list.Items.Cast<ListViewItem>().First(k => k.Name.EndsWith(".hhi")).Selected = true;
                Call(view, "LoadPreview");
                var preview = (PictureBox)Field(view, "pictureBoxHQ1");
                Assert.NotNull(preview.Image);
                Assert.Equal(new Size(64, 48), preview.Image.Size);
            }
        }

        [Fact]
        public void CCViewReloadsWhenAnotherItemIsSelected()
        {
            using (var form = new Form())
            {
                var view = (Control)Create("CCFileView");
                form.Controls.Add(view);
                var selected = view.GetType().GetProperty("SelectedItem");
                // The view counts as idle once its CC-search-running flag is false.
                Func<bool> idle = () => !(bool)Field(view, "STATE_isFindCCRunning");

                selected.SetValue(view, Item(0xa1));
                Pump(idle);
                object first = Field(view, "cc_list");
                // A non-null list shows the first search finished.
                Assert.NotNull(first);

                var second = Item(0xa2);
                selected.SetValue(view, second);
                Pump(idle);
                // A different list instance shows the search ran again, and the new item must
                // reach both the view and its filter.
                Assert.NotSame(first, Field(view, "cc_list"));
                Assert.Same(second, Field(view, "_trayitem"));
                Assert.Same(second, Field(Field(view, "filter"), "trayItem"));
            }
        }

        [Fact]
        public void EventDelayerRunsTheActionOnTheCallersThread()
        {
            using (var form = new Form())
            {
                // Forces the form's window to exist on this thread before the delayer is used.
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                var delayer = (IDisposable)Create("EventDelayer");
                int ranOn = -1;
                // Asks for a delay of 20 with an action that records the id of the thread it runs
                // on; the last argument is null.
                Call(delayer, "DelayEvent", 20, (MethodInvoker)(() => ranOn = Thread.CurrentThread.ManagedThreadId), null);
                Pump(() => ranOn != -1);
                // The action must have run on the test's own thread.
                Assert.Equal(Thread.CurrentThread.ManagedThreadId, ranOn);
                delayer.Dispose();
            }
        }
    }
}
