/*
 * Drives the CC tab view and the CC info store of the app assembly through reflection, on a sample
 * game copied into a temporary folder. The constructor installs a Windows Forms synchronization
 * context, sets up the sample and redirects XDG_DATA_HOME under the same root so the store file
 * lands there; Dispose restores both and refreshes GameInstallation. ShowFamily opens the view on
 * Sample Family and pumps messages until its CC search ends; the tests then read controls, call
 * handlers and reopen the store through Get and Call, which reach non-public members by name.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sims4.GameInfo;
using Sims4.UserData;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// The CC tab's sim filter and info editor (CCFileView.miEditCCInfo_Click, internal, reached by name) on the sample game; the
    /// store (ccinfo_store.xml in the app's data folder) is kept in a temporary XDG_DATA_HOME.
    /// </summary>
    [Collection("Views")]
    public class CCInfoTests : IDisposable
    {
        /// <summary>
        /// Loaded by name so that internal types can be looked up by their full names with
        /// App.GetType.
        /// </summary>
        static readonly Assembly App = Assembly.Load("Sims4TrayImporter");
        /// <summary>
        /// Covers public and non-public, instance and static members, so private handlers and
        /// fields are found too.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// A random name gives each test instance its own folder; xUnit builds a new instance per
        /// test, so no test sees another's files.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "s4ti-ccinfo-" + Path.GetRandomFileName());
        /// <summary>
        /// Read before the constructor changes it, so Dispose can put back the previous value, null
        /// included.
        /// </summary>
        readonly string oldXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        /// <summary>
        /// Captured at field initialisation, before the constructor replaces it.
        /// </summary>
        readonly SynchronizationContext previousContext = SynchronizationContext.Current;

        public CCInfoTests()
        {
            // The search's continuation then runs on this thread, as in the program, and not beside the test.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            SampleSetup.Use(root);
            // The data folder sits under root, so the single delete in Dispose also removes the
            // store written by the editor test.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
        }

        public void Dispose()
        {
            // Restored before the sample is torn down, the reverse of the constructor's order.
            SynchronizationContext.SetSynchronizationContext(previousContext);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldXdg);
            GameInstallation.Reset();
            GameInstallation.Update();
            // Delete failures are swallowed so a file still held open does not fail a test whose
            // assertions already passed.
            try { Directory.Delete(root, true); } catch { }
        }

        /// <summary>The CC tab on a form, with Sample Family's CC found.</summary>
        static Control ShowFamily(Form form)
        {
            // First throws if no tray item is named Sample Family; items with null Metadata are
            // skipped by the null-conditional.
            var family = Directory.GetFiles(GameInstallation.UserDataTrayDir, "*.trayitem").Select(TrayItem.Open).First(i => i.Metadata?.Name == "Sample Family");
            // The true argument lets Activator use a non-public constructor.
            var view = (Control)Activator.CreateInstance(App.GetType("Sims4TrayImporter.Controls.CCFileView"), true);
            form.Controls.Add(view);
            form.Show();
            // Setting SelectedItem starts the CC search whose running flag the loop below polls.
            view.GetType().GetProperty("SelectedItem").SetValue(view, family);
            var sw = Stopwatch.StartNew();
            // DoEvents lets the search's continuation run on this thread; after 20 s the loop
            // gives up and returns the view anyway, so the assertions report the failure.
            while ((bool)Get(view, "STATE_isFindCCRunning") && sw.ElapsedMilliseconds < 20000) { Application.DoEvents(); Thread.Sleep(10); }
            return view;
        }

        [Fact]
        public void SimFilter_NarrowsTheCCListToThatSimsParts()
        {
            using (var form = new Form())
            {
                var view = ShowFamily(form);
                // Reads the list anew on each call, so later calls see it after the filter
                // changes.
                Func<string[]> names = () => ((ListView)Get(view, "lvFileList")).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                Assert.Contains("SampleHair", names());
                // The sim chooser is taken by position, so this depends on the strip's item order.
                var sims = (ToolStripComboBox)((ToolStrip)Get(view, "filterStrip")).Items[1];
                Assert.True(sims.Enabled);
                sims.SelectedIndex = 2; // the second sim wears only the top
                Application.DoEvents();
                Assert.Contains("SampleTop", names());
                Assert.DoesNotContain("SampleHair", names());
            }
        }

        [Fact]
        public void EditCCInfo_SavesTheObjectName_WithAnEmptyCreator()
        {
            // Declared outside the using block so the key outlives the form and the store can be
            // checked after it is disposed.
            object keyRef;
            using (var form = new Form())
            {
                var view = ShowFamily(form);
                Call(view, "linkLabel1_LinkClicked", null, null); // shows the CC info list
                // The hair's row that carries its resource key (the handler's item.ReferenceOLD ?? item.Parent?.ReferenceOLD).
                Func<ListViewItem, object> reference = i => Get(i.Tag, "ReferenceOLD") ?? (Get(i.Tag, "Parent") is object p ? Get(p, "ReferenceOLD") : null);
                // Rows named SampleHair without a key are skipped; First throws if none has one.
                var row = ((ListView)Get(view, "lvCCInfoList")).Items.Cast<ListViewItem>().First(i => i.Text == "SampleHair" && reference(i) != null);
                row.Selected = true;
                keyRef = reference(row);

                // Snapshot of open forms so the timer can tell the editor, the only new modal
                // form, from the test form.
                var open = Application.OpenForms.Cast<Form>().ToArray();
                // miEditCCInfo_Click blocks in the editor's modal loop; this Forms timer ticks
                // inside that loop every 200 ms until the editor appears, fills it once and clicks
                // OK, which lets the call return.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !open.Contains(f));
                    if (editor == null) return;
                    timer.Stop();
                    ((TextBox)Get(editor, "tbObjectName")).Text = "Sample Hair Object";
                    ((ComboBox)Get(editor, "cbCreator")).Text = "";
                    ((Button)Get(editor, "btnOk")).PerformClick();
                };
                timer.Start();
                Call(view, "miEditCCInfo_Click", view, EventArgs.Empty);
            }

            var storeType = App.GetType("Sims4TrayImporter.CCXmlStore");
            // The store is reloaded from its file under the temporary XDG_DATA_HOME, so the check
            // sees what the editor saved, not the view's state.
            var store = storeType.GetMethod("Load", new[] { typeof(string), typeof(string) }).Invoke(null, new object[] { storeType.GetMethod("GetStorePath").Invoke(null, null), "store" });
            // ReadStoreItems takes an array of the key's own type, so a one-element array of
            // keyRef's runtime type is built.
            var keys = Array.CreateInstance(keyRef.GetType(), 1);
            keys.SetValue(keyRef, 0);
            var read = ((Hashtable)storeType.GetMethod("ReadStoreItems").Invoke(store, new object[] { keys }))[keyRef];
            Assert.Equal("Sample Hair Object", Get(read, "ObjectName"));
            // An empty creator box is stored as no creator and read back as null.
            Assert.Null(Get(read, "Creator"));
        }

        [Fact]
        public void Store_ReadsBackAnItemOfTypeFFFFFFFF()
        {
            var storeType = App.GetType("Sims4TrayImporter.CCXmlStore");
            // A separate store file under root, so this test needs no view.
            var store = storeType.GetMethod("Load", new[] { typeof(string), typeof(string) }).Invoke(null, new object[] { Path.Combine(root, "store.xml"), "store" });
            var keys = Array.CreateInstance(App.GetType("Sims4TrayImporter.CCTracking.ResourceKeyRef"), 1);
            // Unsigned literals matter: Activator picks the constructor by argument types, and
            // 0xFFFFFFFFu is the all-ones type the test name refers to.
            keys.SetValue(Activator.CreateInstance(keys.GetType().GetElementType(), 0xFFFFFFFFu, 0u, 0x1234UL, "Odd.package"), 0);
            var info = Activator.CreateInstance(App.GetType("Sims4TrayImporter.CCItemInfo"), true);
            info.GetType().GetProperty("Key").SetValue(info, keys.GetValue(0));
            info.GetType().GetProperty("Name").SetValue(info, "Odd Item");
            storeType.GetMethod("UpdateStore").Invoke(store, new[] { info });
            // The result is a Hashtable indexed by the very key object just written.
            var read = ((Hashtable)storeType.GetMethod("ReadStoreItems").Invoke(store, new object[] { keys }))[keys.GetValue(0)];
            Assert.NotNull(read);
            Assert.Equal("Odd Item", Get(read, "Name"));
        }

        static object Get(object o, string name)
        {
            var p = o.GetType().GetProperty(name, All);
            // Falls back to a field when no property has the name; a name that is neither throws,
            // since GetField then returns null.
            return p != null ? p.GetValue(o) : o.GetType().GetField(name, All).GetValue(o);
        }

        /// <summary>
        /// Matches by name and parameter count only; among overloads with equal counts the first
        /// found is used.
        /// </summary>
        static object Call(object o, string name, params object[] args) => o.GetType().GetMethods(All).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
    }
}
