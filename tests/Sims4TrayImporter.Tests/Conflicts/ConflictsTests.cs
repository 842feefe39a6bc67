/*
 * Drives three internal dialogs of the app by reflection against the sample game, which is set up
 * under a random temp root: the conflict scan with its type filters and CSV export, the per-mod
 * package usage list, and saving a mod's creator info to an XML store. The constructor installs a
 * WinForms synchronization context, sets up the sample, drops an invalid package into Mods and
 * clears the tracker's static cache. Dispose undoes all of this. Get and Set reach private members
 * by name. Run calls a handler and pumps messages until the form's _stateRun flag clears. Timer
 * acts on the next modal window from inside that window's own loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DRASANEX.Sims4.Network.ResourceKeys;
using Sims4.GameInfo;
using Sims4.UserData;
using Xunit;
using static Sims4.GameInfo.GameInstallation;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// Find Conflicts, Package Usages and the CC info editor (internal types of the app, reached by
    /// name) on the sample game, plus a broken package in its Mods folder.
    /// </summary>
    [Collection("Views")]
    public class ConflictsTests : IDisposable
    {
        /// <summary>
        /// Only the app assembly is loaded here, and its types are looked up by name; GetType
        /// without throwOnError returns null for a wrong name, which surfaces later as a
        /// NullReferenceException.
        /// </summary>
        static readonly Assembly App = Assembly.Load("Sims4TrayImporter");
        /// <summary>
        /// One flag set that covers instance and static, public and non-public members, so private
        /// handlers and fields are found.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// The resource type the tests treat as a CAS part; it is used both to locate the
        /// overridden key and as a filter value.
        /// </summary>
        const uint Casp = 0x034AEECB;
        /// <summary>
        /// Paired with Casp to match the one CAS part key of the hair that the recolor overrides.
        /// </summary>
        const ulong ModHair = 0x5A3F00000000C001;
        /// <summary>
        /// A random folder name per test instance keeps runs from sharing files; Dispose deletes
        /// it.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "s4ti-cf-" + Path.GetRandomFileName());
        /// <summary>
        /// Assigned after SampleSetup.Use, so it names the Mods folder of the sample under root.
        /// </summary>
        readonly string mods;
        /// <summary>
        /// Captured before the constructor replaces the current context, so Dispose can put back
        /// whatever the runner had.
        /// </summary>
        readonly SynchronizationContext previousContext = SynchronizationContext.Current;

        public ConflictsTests()
        {
            // The scan's continuation then runs on this thread, as in the program, and not beside the test.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            SampleSetup.Use(root);
            mods = GameInstallation.UserDataModsDir;
            // The bytes begin with the package signature text but hold nothing valid, so the scan
            // must report the file as broken rather than drop it.
            File.WriteAllBytes(Path.Combine(mods, "Broken.package"), Encoding.ASCII.GetBytes("DBPF but not really a package"));
            // ResetCache is static and takes no parameters, hence the null target and arguments;
            // clearing it stops results cached by an earlier test from reaching this scan.
            App.GetType("Sims4TrayImporter.CCTracking.CCTracker4").GetMethod("ResetCache", All, null, Type.EmptyTypes, null).Invoke(null, null);
        }

        public void Dispose()
        {
            // Restored first, so later tests on this thread do not inherit the WinForms context.
            SynchronizationContext.SetSynchronizationContext(previousContext);
            // ToArray snapshots the collection, because disposing a form removes it from OpenForms
            // during enumeration.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
            // Any deletion error is swallowed so that cleanup never fails a test.
            try { Directory.Delete(root, true); } catch { }
        }

        [Fact]
        public void FindConflicts_ReportsOverrideAndBrokenPackage_FiltersByType_ExportsCsv()
        {
            // Passing true lets Activator use a non-public parameterless constructor.
            var form = (Form)Activator.CreateInstance(App.GetType("Sims4TrayImporter.Dialogs.Controls.FindConflictsForm"), true);
            form.Show();
            // No type filters remembered from an earlier form of this process.
            Set(form, "_scanFilters", Activator.CreateInstance(form.GetType().GetNestedType("ScanFilters", All)));
            ((CheckBox)Get(form, "folderGameToggle")).Checked = false;
            ((CheckBox)Get(form, "folderModsToggle")).Checked = true;
            // Run keeps pumping until the async scan clears _stateRun, so _items is filled by the
            // time the next line reads it.
            Run(form, "btnFind_Click", null, EventArgs.Empty);

            // Flatten yields each node before its children, so file rows and the conflict rows
            // nested under them are all in the list.
            var nodes = Flatten(Get(form, "_items")).ToList();
            // Single also asserts that exactly one node is marked broken.
            var broken = nodes.Single(n => (bool)Get(n, "IsBroken"));
            Assert.EndsWith("Broken.package", (string)Get(broken, "Name"));
            // The recolor (first in load order) overrides the hair's CAS part: the part's row under
            // the recolor lists the overridden file.
            var overriding = nodes.Single(n => (bool)Get(n, "IsFile") && Get(n, "Level").Equals(1) && ((string)Get(n, "Name")).EndsWith("SampleHair_Recolor.package"));
            // The part row carries its ResourceKey in Tag; type and instance together pick the
            // hair part out of the recolor's other resources.
            var part = Flatten(Get(overriding, "Children")).First(n => Get(n, "Tag") is ResourceKey k && k.Type == Casp && k.Instance == ModHair);
            // Only file names are compared, so the random temp root does not affect the expected
            // value.
            Assert.Equal(new[] { "SampleHair.package" }, Flatten(Get(part, "Children")).Select(n => Path.GetFileName((string)Get(n, "Name"))));

            // CSV: one line per file, under its group.
            var csv = Path.Combine(root, "conflicts.csv");
            // Armed before the export handler runs, because the handler blocks in the modal save
            // dialog until the timer answers it.
            AnswerFileDialog(csv);
            // Called directly rather than through Run, and the CSV is read as soon as the handler
            // returns.
            App.GetType("Sims4TrayImporter.Dialogs.Controls.FindConflictsForm").GetMethod("btnExport_Click", All).Invoke(form, new object[] { null, EventArgs.Empty });
            var text = File.ReadAllText(csv);
            Assert.Contains("SampleHair_Recolor.package", text);
            Assert.Contains("Broken.package", text);

            // Ignoring the CAS part type leaves no conflict, only the broken package.
            var filters = Get(form, "_scanFilters");
            // Get returns the field's value, and the next line writes it back, so the change takes
            // effect even if ScanFilters is a value type whose box is a copy.
            filters.GetType().GetField("IgnoreResTypes").SetValue(filters, new[] { Casp });
            Set(form, "_scanFilters", filters);
            Run(form, "ApplyFilters");
            nodes = Flatten(Get(form, "_items")).ToList();
            Assert.DoesNotContain(nodes, n => Get(n, "Tag") is ResourceKey k && k.Type == Casp);
            // Assert.Single with a predicate checks that exactly one node matches it.
            Assert.Single(nodes, n => (bool)Get(n, "IsBroken"));

            // Only CAS parts hides the hair's package (it also holds a texture); clearing the filters
            // shows it again without a rescan.
            filters.GetType().GetField("IgnoreResTypes").SetValue(filters, new uint[0]);
            // The first pass requires a CAS part and the second clears that requirement, without
            // scanning again in between.
            foreach (var onlyWith in new[] { new[] { Casp }, new uint[0] })
            {
                filters.GetType().GetField("OnlyWithResTypes").SetValue(filters, onlyWith);
                Set(form, "_scanFilters", filters);
                Run(form, "ApplyFilters");
                // With onlyWith = { Casp } the length is 1, so the expected value is false and the
                // hair's package must be hidden; with the empty array it must be shown.
                Assert.Equal(onlyWith.Length == 0, Flatten(Get(form, "_items")).Any(n => ((string)Get(n, "Name")).EndsWith("SampleHair.package")));
            }
        }

        [Fact]
        public void PackageUsages_ListsItemsPerModAndTheUnusedMod()
        {
            var tray = GameInstallation.UserDataTrayDir;
            // Items whose Id is 0 are dropped; an item with null Metadata gives null != 0, which
            // is true, so it is kept.
            var items = Directory.GetFiles(tray, "*.trayitem").Select(TrayItem.Open).Where(i => i.Metadata?.Id != 0).ToList();
            var cache = Activator.CreateInstance(App.GetType("Sims4TrayImporter.Controls.ContentListCommonCache"), true);
            // The cache's loaded list stands in for the items the main view would have loaded.
            Set(cache, "LoadedItemsCache", items);
            var dlg = Activator.CreateInstance(App.GetType("Sims4TrayImporter.Dialogs.PackageUsagesDialog"), true);
            Set(dlg, "TrayItems", cache);
            Set(dlg, "SelectedItemGetter", (Func<TrayItem>)(() => items[0]));
            Set(dlg, "SelectedItemsGetter", (Func<TrayItem[]>)(() => items.ToArray()));
            // The form's non-public constructor takes the dialog object as its only argument.
            var form = (Form)Activator.CreateInstance(App.GetType("Sims4TrayImporter.Dialogs.Controls.PackageUsagesForm"), All, null, new[] { dlg }, null);
            form.Show();
            ((ComboBox)Get(form, "cbSourceTrayMode")).SelectedIndex = 2; // All
            // Run waits on _stateRun when the form has that field; otherwise it pumps once.
            Run(form, "btnScan_Click", null, EventArgs.Empty);

            // Maps each mod's file name to the sorted, distinct names of the tray items that own
            // any of its contents. Null Contents or Owners count as none, so an unused mod maps to
            // an empty array, and ToDictionary throws on duplicate file names.
            var usages = ((IEnumerable)Get(Get(form, "_lastScan"), "Usages")).Cast<object>()
                .ToDictionary(u => Path.GetFileName((string)Get(u, "Name")), u => ((IEnumerable)Get(u, "Contents") ?? new object[0]).Cast<object>()
                    .SelectMany(c => ((IEnumerable<TrayItem>)Get(c, "Owners")) ?? new TrayItem[0]).Select(t => t.Metadata.Name).Distinct().OrderBy(n => n).ToArray());
            Assert.Equal(new[] { "Sample Family" }, usages["SampleTop.package"]);
            Assert.Equal(new[] { "Sample Bedroom", "Sample Lot" }, usages["SampleChair.package"]);
            Assert.Empty(usages["UnusedDress.package"]);
        }

        [Fact]
        public void CCInfoEditor_SavesCreatorAndUrlOfAMod()
        {
            var path = Path.Combine(mods, "Sample CAS", "SampleHair.package");
            // The non-public constructor takes the key and the file path.
            var keyRef = Activator.CreateInstance(App.GetType("Sims4TrayImporter.CCTracking.ResourceKeyRef"), All, null, new object[] { new ResourceKey(Casp, 0, ModHair), path }, null);
            var dlg = Activator.CreateInstance(App.GetType("Sims4TrayImporter.Dialogs.CCInfoEditorDialog"), true);
            Set(dlg, "Key", Get(keyRef, "Key"));
            Set(dlg, "FileName", path);
            Set(dlg, "Name", "Sample Bob");
            // Armed before ShowDialog, because ShowDialog blocks until the callback clicks OK.
            Timer(form =>
            {
                var controls = Descendants(form).ToList();
                // The first combo box holds the creator, and the only multiline text box holds the
                // URLs.
                controls.OfType<ComboBox>().First().Text = "SampleMaker";
                controls.OfType<TextBox>().Single(t => t.Multiline).Text = "https://example.com/samplemaker";
                controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            });
            // ShowDialog is found by name and given a null owner as its one argument.
            Assert.Equal(DialogResult.OK, dlg.GetType().GetMethod("ShowDialog").Invoke(dlg, new object[] { null }));

            // Saved as the CC tab's handler does it (Controls/CCFileView.4.cs, miEditCCInfo_Click).
            var infoType = App.GetType("Sims4TrayImporter.CCItemInfo");
            var info = Activator.CreateInstance(infoType, true);
            Set(info, "Key", keyRef);
            Set(info, "Name", Get(dlg, "Name"));
            Set(info, "CreatorName", Get(dlg, "CreatorName"));
            Set(info, "Homepages", Get(dlg, "Urls"));
            var storeType = App.GetType("Sims4TrayImporter.CCXmlStore");
            var file = Path.Combine(root, "ccinfo_store.xml");
            // Loads or creates the store at file with the root element name "store", then writes
            // the info into it through UpdateStore.
            storeType.GetMethod("UpdateStore").Invoke(storeType.GetMethod("Load", new[] { typeof(string), typeof(string) }).Invoke(null, new object[] { file, "store" }), new[] { info });

            // A second Load reads the file again, so the assertions check what was saved and not
            // the in-memory store.
            var fresh = storeType.GetMethod("Load", new[] { typeof(string), typeof(string) }).Invoke(null, new object[] { file, "store" });
            // ReadStoreItems needs an array of the ResourceKeyRef type itself, so the array is
            // built with Array.CreateInstance and filled inline through Also.
            var table = (Hashtable)storeType.GetMethod("ReadStoreItems").Invoke(fresh, new object[] { Array.CreateInstance(keyRef.GetType(), 1).Also(a => a.SetValue(keyRef, 0)) });
            // The lookup uses the same keyRef instance that was saved under.
            var read = table[keyRef];
            Assert.Equal("SampleMaker", Get(Get(read, "Creator"), "Name"));
            Assert.Equal("https://example.com/samplemaker", Get(read, "FirstHomepage"));
            Assert.Equal("Sample Bob", Get(read, "Name"));
        }

        // ---- reflection and UI helpers ----

        static object Get(object o, string name)
        {
            // Walks the runtime type and each base type with DeclaredOnly, so private members
            // declared on a base class are found as well. A property wins over a field of the same
            // name at the same level, and a name found at no level throws MissingMemberException.
            var t = o.GetType();
            for (var b = t; b != null; b = b.BaseType)
            {
                var p = b.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null) return p.GetValue(o);
                var f = b.GetField(name, All | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingMemberException(t.Name, name);
        }

        static void Set(object o, string name, object value)
        {
            // Unlike Get, this searches only the runtime type; a private member declared on a base
            // class is missed, and the field lookup then returns null and throws
            // NullReferenceException.
            var p = o.GetType().GetProperty(name, All);
            if (p != null) p.SetValue(o, value);
            else o.GetType().GetField(name, All).SetValue(o, value);
        }

        /// <summary>Calls an (async void) handler and pumps messages until its run flag falls.</summary>
        static void Run(Form form, string method, params object[] args)
        {
            // An async void handler returns at its first await, and its continuation runs only
            // when this thread pumps messages through the WinForms context.
            form.GetType().GetMethod(method, All).Invoke(form, args);
            // A 60-second cap stops a stuck job from hanging the run; on timeout the loop simply
            // ends and the assertions that follow fail.
            var end = DateTime.UtcNow.AddSeconds(60);
            var running = form.GetType().GetField("_stateRun", All);
            // The do-while pumps at least once, even for forms without _stateRun.
            do Application.DoEvents(); while (running != null && (bool)running.GetValue(form) && DateTime.UtcNow < end);
        }

        static IEnumerable<object> Flatten(object items)
        {
            // A null collection, such as a leaf whose Children is null, yields nothing.
            foreach (var n in (IEnumerable)items ?? new object[0])
            {
                yield return n;
                // Children is read through Get, so a node type without that member throws
                // MissingMemberException.
                foreach (var c in Flatten(Get(n, "Children"))) yield return c;
            }
        }

        static IEnumerable<Control> Descendants(Control c)
        {
            // Pre-order over the child controls at every depth; c itself is not yielded.
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (var y in Descendants(x)) yield return y;
            }
        }

        /// <summary>Acts on the next modal window that opens (a timer ticks inside its modal loop).</summary>
        static void Timer(Action<Form> act)
        {
            // Windows that are already open are excluded, so an earlier modal is not mistaken for
            // the new one.
            var open = Application.OpenForms.Cast<Form>().ToArray();
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Until a new modal window appears, each tick returns and the timer keeps ticking.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !open.Contains(f));
                if (form == null) return;
                // Stopped before act, so a slow act, or a modal window that act opens, is not
                // handled a second time.
                timer.Stop();
                act(form);
            };
            timer.Start();
        }

        /// <summary>Types a file name into the next file dialog (Mono's managed one) and saves.</summary>
        static void AnswerFileDialog(string path) => Timer(form =>
        {
            var controls = Descendants(form).ToList();
            // Takes the first editable combo box as the file-name field and the button whose text
            // without mnemonic ampersands is "Save".
            controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
        });
    }

    static class ConflictsTestsExtensions
    {
        /// <summary>
        /// Runs act on the value and returns that same value, so an array can be filled inside an
        /// argument expression.
        /// </summary>
        public static T Also<T>(this T value, Action<T> act) { act(value); return value; }
    }
}
