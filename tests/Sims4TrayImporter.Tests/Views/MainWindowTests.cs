/*
 * Drives the app's main form through reflection: each test loads the library with LoadContent,
 * then changes a filter control or option and reads the names in the shared cache's
 * DisplayedItemsCache. Some filter changes land later on the message loop, so PumpUntil pumps
 * Windows messages until the expected count appears or 20 seconds pass. The constructor prepares
 * the sample folder before creating the form and forces its handle. Dispose disposes the form
 * before it resets GameInstallation and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sims4.GameInfo;
using Sims4.UserData;
using static Sims4.GameInfo.GameInstallation;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    /// <summary>
    /// The main window (internal, reached by name) on the sample game: the library lists its
    /// household, lot and room, the filters narrow the list and the tile view shows the same items.
    /// </summary>
    [Collection("Views")]
    public class MainWindowTests : IDisposable
    {
        static readonly Assembly App = Assembly.Load("Sims4TrayImporter");
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        readonly string root = Path.Combine(Path.GetTempPath(), "s4ti-main-" + Path.GetRandomFileName());
        readonly Form form;

        public MainWindowTests()
        {
            SampleSetup.Use(root);
            form = (Form)Activator.CreateInstance(App.GetType("Sims4TrayImporter.MainForm", true), true);
            // Reading Handle creates the window now, before any test calls into the form.
            Assert.NotEqual(IntPtr.Zero, form.Handle);
        }

        public void Dispose()
        {
            form.Dispose();
            GameInstallation.Reset();
            try { Directory.Delete(root, true); } catch { }
        }

        /// <summary>
        /// A field is tried first, then a property of the same name; a name matching neither makes
        /// GetProperty return null, and GetValue then throws NullReferenceException.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, All)?.GetValue(o) ?? o.GetType().GetProperty(name, All).GetValue(o);

        /// <summary>
        /// Takes the first method with that name and argument count whose first parameter type
        /// equals the first argument's runtime type, so overloads are told apart only by their
        /// first argument; for example SwitchViewModeLite(1, false, false) needs an int first
        /// parameter.
        /// </summary>
        static object Call(object o, string name, params object[] args) => o.GetType().GetMethods(All)
            .First(m => m.Name == name && m.GetParameters().Length == args.Length && (args.Length == 0 || m.GetParameters()[0].ParameterType == args[0].GetType())).Invoke(o, args);

        /// <summary>
        /// The names come out in the order the cache holds them, and the list and tile views size
        /// themselves from that same cache.
        /// </summary>
        List<string> Shown() => ((List<TrayItem>)Field(Field(form, "mCommonCache"), "DisplayedItemsCache")).Select(k => k.Metadata.Name).ToList();

        void PumpUntil(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            // On timeout the loop just ends, and the next assertion is the one that fails.
            while (!done() && sw.ElapsedMilliseconds < 20000)
            {
                // DoEvents runs queued messages and timer ticks on this thread between checks.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void LibraryListsTheSamplesHouseholdLotAndRoomInListAndTileViews()
        {
            Call(form, "LoadContent", false);
            // A subset check, so extra items in the sample don't break the test.
            Assert.Subset(new HashSet<string>(Shown()), new HashSet<string> { "Sample Family", "Sample Lot", "Sample Bedroom" });
            var list = Field(form, "libUIClassic");
            // The virtual list's row count must equal the number of displayed items.
            Assert.Equal(Shown().Count, (int)list.GetType().GetProperty("VirtualListSize").GetValue(list));

            // The next two asserts show that mode 1 makes the tile view the current one.
            Call(form, "SwitchViewModeLite", 1, false, false);
            var tile = Field(form, "libUITile");
            Assert.Same(tile, Field(form, "CurrentView"));
            Assert.Equal(Shown().Count, (int)tile.GetType().GetProperty("VirtualListSize").GetValue(tile));
        }

        [Fact]
        public void TypeSearchAndUserNameFiltersNarrowTheList()
        {
            Call(form, "LoadContent", false);
            var list = Field(form, "libUIClassic");
            int all = Shown().Count;

            // Households off: the lot (a blueprint) and the room stay.
            ((CheckBox)Field(list, "cbShowHH")).Checked = false;
            // The wait ends as soon as the count drops; the box is then turned back on, and the
            // test waits for the full count again so the search starts from every item.
            PumpUntil(() => Shown().Count < all);
            Assert.Contains("Sample Lot", Shown());
            Assert.Contains("Sample Bedroom", Shown());
            Assert.DoesNotContain("Sample Family", Shown());
            ((CheckBox)Field(list, "cbShowHH")).Checked = true;
            PumpUntil(() => Shown().Count == all);

            ((Control)Field(list, "searchTextBox")).Text = "bed";
            // The update is asked for right after the text is set, and the pump then waits until
            // exactly one match is shown.
            Call(list, "UpdateDisplayedItems");
            PumpUntil(() => Shown().Count == 1);
            Assert.Equal(new[] { "Sample Bedroom" }, Shown());
            ((Control)Field(list, "searchTextBox")).Text = "";

            // "Me" with the sample's creator keeps its three items, not the damaged one.
            var options = Field(Field(form, "mCommonCache"), "FilterOptions");
            // UserName must be set before the creator menu item is clicked, so the filter has the
            // sample's creator to compare against.
            options.GetType().GetProperty("UserName").SetValue(options, "SampleMaker");
            ((MenuItem)Field(list, "creatorChoice2")).PerformClick();
            PumpUntil(() => Shown().Count == 3);
            // The names are sorted before comparing, because display order isn't part of what is
            // checked.
            Assert.Equal(new[] { "Sample Bedroom", "Sample Family", "Sample Lot" }, Shown().OrderBy(k => k));
        }

        [Fact]
        public void TypeFiltersReloadedAfterAToggleStayAsSaved()
        {
            Call(form, "LoadContent", false);
            var list = Field(form, "libUIClassic");
            var hh = (CheckBox)Field(list, "cbShowHH");
            // Turning the box off and on again leaves it checked, so the reload below is what must
            // bring it back to false.
            hh.Checked = false;
            hh.Checked = true;

            // Saved by the other view with households off: the ALL button goes up and nothing else changes.
            var options = Field(Field(form, "mCommonCache"), "FilterOptions");
            options.GetType().GetProperty("ShowHHType").SetValue(options, false);
            // ReloadFilterOptions has to copy the saved false onto the checkbox and leave the
            // saved value as it is.
            Call(list, "ReloadFilterOptions", false);
            Assert.False((bool)options.GetType().GetProperty("ShowHHType").GetValue(options));
            Assert.False(hh.Checked);
        }

        [Fact]
        public void HideContentsAllLeavesOutAHiddenItem()
        {
            Call(form, "LoadContent", false);
            var cache = Field(form, "mCommonCache");
            ((List<TrayItem>)Field(cache, "LoadedItemsCache")).First(k => k.Metadata?.Name == "Sample Lot").Metadata.Metadata.IsHidden = true;
            Assert.True(((MenuItem)Field(form, "miHideContentsAll")).Checked);

            // The core update gets the current options and null as its second argument, and no
            // pumping follows, so its result must be in the cache when it returns.
            Call(form, "UpdateDisplayedItemsCore", Field(cache, "FilterOptions"), null);
            Assert.Contains("Sample Family", Shown());
            Assert.DoesNotContain("Sample Lot", Shown());
        }
    }
}
