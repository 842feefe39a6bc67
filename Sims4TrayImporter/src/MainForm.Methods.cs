/*
 * Keeps the main window's item list in step with the tray folder, and drives the language menu and
 * a few gallery actions. LoadContent reads each .trayitem file in the tray folder into the shared
 * cache's loaded list and sorts it newest first. It then either shows that list as is or passes it
 * to UpdateDisplayedItemsCore, which filters by type, hidden or reported flags, search text and
 * author, and hands the result to the list-taking LoadContent overload. That overload swaps the
 * displayed list, sizes the current view and its classic or tile counterpart, and restores the
 * selection. The language methods save settings, rebuild or recheck the menu and reapply localized
 * resources through UpdateLocale.
 */
using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.IO;
using Sims4TrayImporter.Properties;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using Microsoft.Win32;
using Sims4.GameInfo;
using Sims4.UserData;
using Sims4TrayImporter.Dialogs;
using Sims4TrayImporter.Localization;
using Sims4TrayImporter.Standard;
using SeldaZa.IOShell;
using SeldaZa.Text;
using SeldaZa.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Diagnostics.Contracts;
using System.Security.Policy;
using System.Security.Principal;
using Microsoft.Web.WebView2.Core;
using System.Windows.Forms;
using System.Globalization;
using System.Security.AccessControl;
namespace Sims4TrayImporter
{
    partial class MainForm
    {
        /// <summary>
        /// Builds a new displayed list from the loaded cache under the given filter. It returns
        /// false only when the token is cancelled before the work ends, and true otherwise, whether
        /// or not the view changed. The view is reloaded only when lengthTest finds a count
        /// difference. For example, with 120 items loaded and 120 already shown, a filter that
        /// keeps all 120 changes nothing, while one that keeps 80 reloads the view. Without a
        /// token, LoadContent runs inline. With a token, it is queued to the UI thread.
        /// </summary>
        private bool UpdateDisplayedItemsCore(ContentFilterOptions filterOptions, CancellationToken? ct = null)
        {
            // A missing token becomes default(CancellationToken), which never signals, and
            // checkCancellation records whether polling is needed at all.
            bool checkCancellation = ct != null;
            CancellationToken cancellationToken = ct ?? default;
            if (checkCancellation && cancellationToken.IsCancellationRequested)
            {
                return false;
            }
            // The capacity of 50 is only a sizing hint. On the fast path this list is thrown away
            // and replaced by the loaded list itself.
            List<TrayItem> newList = new(50);
            ContentFilterOptions filter = filterOptions;
            Boolean hasSearchText = !string.IsNullOrWhiteSpace(filter.SearchText);
            Boolean hasAuthorOption = filter.UserNameOption != UserNameOption.None 
                                    && !string.IsNullOrWhiteSpace(filter.UserName);
            var showhhtype = filter.ShowHHType;
            var showbptype = filter.ShowBPType;
            var showrotype = filter.ShowROType;
            var allTypes = showhhtype && showbptype && showrotype;
            // The null-forgiving reads are only used after hasSearchText or hasAuthorOption has
            // shown the value is not blank.
            var SearchText = filter.SearchText!;
            var UserName = filter.UserName!;
            var userNameOption = filter.UserNameOption;
            bool lengthTest = false;
            // Hide-all implies both hide-hidden and hide-reported. The menu checks are read once
            // here, so the whole loop works with one consistent setting.
            bool hideAll = miHideContentsAll.Checked;
            bool hideHidden = hideAll || miHideContentsHidden.Checked;
            bool hideReported = hideAll || miHideContentsReported.Checked;
            bool hideReviewed = false;
            // Fast path: with no text or author filter, every type shown and no hidden/reported
            // items hidden, the loaded list is reused as the displayed list and nothing is copied.
            // hideReviewed is always false, so this path depends only on the hidden and reported options.
            if (!hasSearchText && !hasAuthorOption && allTypes && !hideHidden && !hideReported && !hideReviewed)
            {
                // The displayed list becomes the same instance as the loaded list. For that reason
                // later code compares the two by reference before clearing either one. A reload is
                // needed only when the current display holds a different count, for example 80
                // shown of 120 loaded.
                lengthTest = (mCommonCache.DisplayedItemsCache?.Count != mCommonCache.LoadedItemsCache?.Count);
                newList = mCommonCache.LoadedItemsCache!;
            }
            else
            {
                // The loop keeps the loaded order, which LoadContent sorts newest first. It checks
                // the token on every item, so a long list can be abandoned midway.
                foreach (TrayItem current in mCommonCache.LoadedItemsCache!)
                {
                    if (checkCancellation && cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }
                    TrayMetadata? metadata = current?.Metadata;
                    // An item with no inner metadata record skips the hidden, reported and
                    // reviewed checks entirely. Otherwise each active hide option drops items that
                    // carry its flag.
                    if (ReferenceEquals(metadata?.Metadata, null) ||
                        ((!hideHidden || !metadata!.Metadata.IsHidden) &&
                        (!hideReported || !metadata.Metadata.WasReported) &&
                        (!hideReviewed || !metadata.Metadata.WasReviewedAndCleared)))
                    {
                        // Both items (household and lot) pass only when all three type toggles are off, or when
                        // allTypes is true. Any other type passes when its own toggle is on. An
                        // item with null metadata passes only when allTypes is true.
                        if (allTypes ||
                            (metadata is not null) &&
                            (metadata.Type != ExchangeItemTypes.Both || !(showhhtype || showbptype || showrotype)) &&
                            (metadata.Type != ExchangeItemTypes.Household || showhhtype) &&
                            (metadata.Type != ExchangeItemTypes.Blueprint || showbptype) &&
                            (metadata.Type != ExchangeItemTypes.Room || showrotype))
                        {
                            // Text matching is a case-insensitive substring test against name,
                            // description, creator and modifier, in that order, and it stops at
                            // the first hit.
                            if (hasSearchText)
                            {
                                Boolean match = false;
                                if (metadata is not null)
                                {
                                    if (!match && metadata.Name != null && metadata.Name.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        match = true;
                                    }
                                    if (!match && metadata.Description != null && metadata.Description.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        match = true;
                                    }
                                    if (!match && metadata.CreatorName != null && metadata.CreatorName.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        match = true;
                                    }
                                    if (!match && metadata.ModifierName != null && metadata.ModifierName.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        match = true;
                                    }
                                }
                                // A search that starts with 0x is also tried against the start of
                                // the file name. For example, "0x1a" matches a file named
                                // "0x1A2B.trayitem" when no text field matched.
                                if (!match && (current?.FileName != null) &&
                                    SearchText.StartsWith("0x", StringComparison.OrdinalIgnoreCase) &&
                                    Path.GetFileName(current?.FileName)!.StartsWith(SearchText, StringComparison.OrdinalIgnoreCase))
                                {
                                    match = true;
                                }
                                if (!match)
                                {
                                    continue;
                                }
                            }
                            // With the Me option, an item is kept only if the user name equals its
                            // creator or modifier. With any other non-None option, such items are
                            // dropped and all others kept. The comparison is exact and
                            // case-sensitive. An item without metadata has null names, so it fails
                            // Me and passes the other options.
                            if (hasAuthorOption && 
                                ((((metadata?.CreatorName == UserName) || (metadata?.ModifierName == UserName)) && 
                                userNameOption != UserNameOption.Me) ||
                                ((metadata?.CreatorName != UserName) && (metadata?.ModifierName != UserName) &&
                                userNameOption == UserNameOption.Me)))
                            {
                                continue;
                            }
                            newList.Add(current!);
                        }
                    }
                }
                // When every loaded item was kept, a reload is still needed if the display shows a
                // different count, as after clearing a filter. For example, 120 loaded, 120 kept
                // and 80 shown gives true.
                lengthTest = (newList.Count != mCommonCache.LoadedItemsCache?.Count);
                if (!lengthTest)
                {
                    lengthTest = (mCommonCache.DisplayedItemsCache?.Count != mCommonCache.LoadedItemsCache?.Count);
                }
            }
            if (lengthTest)
            {
                // LoadContent touches controls, so in the token case it is queued with BeginInvoke
                // after one last cancellation check. Without a token it runs at once on the
                // caller's thread.
                if (checkCancellation)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }
                    BeginInvoke(new Action<List<TrayItem>, bool>(LoadContent), newList, true);
                }
                else
                {
                    LoadContent(newList, true);
                }
            }
            return true;
        }
        /// <summary>
        /// Runs the import dialog for the given files and adds the ids it installed to the recent
        /// list. When called from another thread, it re-posts itself with BeginInvoke and returns
        /// at once, so the import is not finished when the call returns. The cast to object passes
        /// the array as one argument rather than spreading it across the params parameter.
        /// </summary>
        private void OpenFiles(params string[] filenames)
        {
            if (InvokeRequired)
            {
                DelegateOpenFiles callback = OpenFiles;
                BeginInvoke(callback, (object)filenames);
                return;
            }
            // ShowDialog blocks until the dialog closes, so InstalledItems is complete by the time
            // it is read.
            ImportItemsDialog dialog = new ImportItemsDialog(filenames);
            dialog.ShowDialog(this);
            if (dialog.InstalledItems.Count > 0)
            {
                // Existing recent ids come first and new ones after. Distinct keeps each first
                // occurrence, so a re-imported id stays at its old position instead of moving to
                // the end.
                List<ulong> recentlist = new();
                if ((mCommonCache?.RecentItems.Count ?? 0) > 0)
                {
                    recentlist.AddRange(mCommonCache!.RecentItems);
                }
                recentlist.AddRange(dialog.InstalledItems);
                mCommonCache!.RecentItems = new List<ulong>(recentlist.Distinct());
            }
        }
        /// <summary>
        /// With testonly set, it shows or hides the three status-bar notice items according to
        /// whether the tray folder holds at least one valid archive. Otherwise it opens every such
        /// archive for import, then runs again in test mode so the notice reflects what is left.
        /// </summary>
        private void TestForArchiveInGallery(bool testonly)
        {
            if (!GameInstallation.IsInstalled)
            {
                return;
            }
            string tray = GameInstallation.UserDataTrayDir;
            if (!Directory.Exists(tray))
            {
                return;
            }
            System.Collections.Generic.IEnumerable<string> archives = FileSystem.EnumerateValidArchives(Directory.EnumerateFiles(tray));
            if (testonly)
            {
                // An empty sequence gives null from FirstOrDefault, so found is false and the
                // notice is hidden.
                bool found = (archives.FirstOrDefault() != null);
                statusNotifyIcon.Visible = found;
                statusNotifyText.Visible = found;
                statusNotifyLink.Visible = found;
            }
            else
            {
                string[] filenames = archives.ToArray();
                if (filenames.Length > 0)
                {
                    // OpenFiles may only queue the import when called off the UI thread, so the
                    // follow-up test can run before the import has happened.
                    OpenFiles(filenames);
                    TestForArchiveInGallery(true);
                }
            }
        }
        /// <summary>
        /// Reads the tray folder from disk into the loaded cache and sizes the views to match. With
        /// reload set, it first empties the caches, then reselects the previously selected item,
        /// first by file name and then by its old position. When the tray folder is missing, both
        /// views are emptied and all three cache fields are set to null. Every path ends by
        /// refreshing the selection state and the item count.
        /// </summary>
        private void LoadContent(Boolean reload = false)
        {
            if (!GameInstallation.IsInstalled)
            {
                return;
            }
            string tray = GameInstallation.UserDataTrayDir;
            CurrentView.BeginUpdate();
            // Without a tray folder, both virtual views are cut to zero rows and their row caches
            // are reset before the shared caches are dropped.
            if (!Directory.Exists(tray))
            {
                CurrentView.VirtualListSize = 0;
                CurrentView.ResetContentCache();
                if (CurrentView != libUIClassic)
                {
                    libUIClassic.VirtualListSize = 0;
                    libUIClassic.ResetContentCache();
                }
                else
                {
                    libUITile.VirtualListSize = 0;
                    libUITile.ResetContentCache();
                }
                CurrentView.EndUpdate();
                mCommonCache!.ItemImageCacheNew = null;
                mCommonCache.LoadedItemsCache = null;
                mCommonCache.DisplayedItemsCache = null;
            }
            else
            {
                // The selected file name and its index in the displayed list are captured before
                // anything is cleared, because the reload branch empties the lists they come from.
                string? File;
                int lastIndex = -1;
                if (generalView.SelectedItem != null)
                {
                    File = generalView.SelectedItem.FileName;
                    if (mCommonCache!.DisplayedItemsCache != null)
                    {
                        lastIndex = mCommonCache.DisplayedItemsCache.IndexOf(generalView.SelectedItem);
                    }
                }
                else
                {
                    File = null;
                }
                Boolean hideAll = miHideContentsAll.Checked;
                Boolean hideHidden = hideAll || miHideContentsHidden.Checked;
                Boolean hideReported = hideAll || miHideContentsReported.Checked;
                try
                {
                    if (reload)
                    {
                        CurrentView.VirtualListSize = 0;
                        // When the displayed and loaded lists are the same instance (the fast path
                        // of UpdateDisplayedItemsCore), clearing the loaded list also clears the
                        // displayed one. That is why the second Clear runs only when they differ.
                        mCommonCache!.LoadedItemsCache!.Clear();
                        if (CurrentView != libUIClassic)
                        {
                            libUIClassic.VirtualListSize = 0;
                            libUIClassic.ResetContentCache();
                        }
                        else
                        {
                            libUITile.VirtualListSize = 0;
                            libUITile.ResetContentCache();
                        }
                        if (mCommonCache.LoadedItemsCache != mCommonCache.DisplayedItemsCache) 
                        {
                            mCommonCache.DisplayedItemsCache!.Clear();
                        }
                        CurrentView.ResetContentCache();
                        mCommonCache.ItemImageCacheNew = null;
                    }
                    if (Directory.Exists(tray))
                    {
                        DateTime previousCheckValue = lastCheck;
                        lastCheck = Directory.GetLastWriteTimeUtc(tray);
                        // Only top-level .trayitem files are read. A file that TrayItem.Open
                        // cannot read is skipped silently, so one bad file does not stop the load.
                        foreach (string file in Directory.EnumerateFiles(tray, "*.trayitem", SearchOption.TopDirectoryOnly))
                        {
                            try
                            {
                                TrayItem item = TrayItem.Open(file);
                                (mCommonCache!.LoadedItemsCache!).Add(item);
                            }
                            catch
                            {
                            }
                        }
                        (mCommonCache!.LoadedItemsCache!).Sort(new TrayItemSorter(TrayItemSortMode.Date, ListSortDirection.Descending));
                        // On the first branch, the freshly sorted loaded list is shown as is and
                        // shared by instance. Otherwise UpdateDisplayedItemsCore applies the saved
                        // filter. Because it is called without a token, it runs inline and may
                        // already have called LoadContent(items) by the time it returns.
                        if (lastCheck.Ticks == 0 && (!miHideContentsAll.Checked && !miHideContentsHidden.Checked || !miHideContentsReported.Checked))
                        {
                            mCommonCache!.DisplayedItemsCache = 
                                mCommonCache.LoadedItemsCache;
                        }
                        else
                        {
                            UpdateDisplayedItemsCore(mCommonCache.FilterOptions);
                        }
                        // The displayed count is read again here, after any filtering, and copied
                        // to the other view so both views report the same number of rows.
                        CurrentView.VirtualListSize = mCommonCache!.DisplayedItemsCache!.Count;
                        if (CurrentView != libUIClassic)
                        {
                            libUIClassic.VirtualListSize = CurrentView.VirtualListSize;
                        }
                        else
                        {
                            libUITile.VirtualListSize = CurrentView.VirtualListSize;
                        }
                    }
                    if (reload)
                    {
                        var found = false;
                        if (File != null)
                        {
                            // The search falls back to the loaded list when nothing is displayed.
                            // File names are compared case-insensitively.
                            List<TrayItem> list = mCommonCache!.DisplayedItemsCache ?? mCommonCache.LoadedItemsCache!;
                            for (int i = list.Count, index = 0; index < i; index++)
                            {
                                if (list[index].FileName.Equals(File, StringComparison.OrdinalIgnoreCase))
                                {
                                    CurrentView.SelectedIndex = index;
                                    found = true;
                                    break;
                                }
                            }
                        }
                        // If the file is gone, the old position is kept but clamped to the last
                        // row. For example, old index 9 with 5 rows left selects index 4. With no
                        // earlier selection, the general view is cleared and redrawn.
                        if (!found)
                        {
                            if (lastIndex != -1)
                            {
                                CurrentView.SelectedIndex = Math.Min(lastIndex, mCommonCache!.DisplayedItemsCache!.Count - 1);
                            }
                            else
                            {
                                CurrentView.SelectedIndex = -1;
                                generalView.SelectedItem = null;
                                UpdateView();
                            }
                        }
                    }
                }
                finally
                {
                    // EndUpdate sits in finally so the view is unfrozen even when reading, sorting
                    // or filtering throws.
                    CurrentView.EndUpdate();
                }
            }
            InvalidateItemSelection();
            UpdateItemCount();
        }
        /// <summary>
        /// Installs an already built displayed list, usually from UpdateDisplayedItemsCore, and
        /// sizes both views to its count. With reload set, the old display is cleared first and the
        /// previous selection is looked up again in the new list, then scrolled into view.
        /// Scrolling is switched off while the row count changes and switched back on in finally,
        /// and EndUpdate is likewise guarded by its own finally.
        /// </summary>
        private void LoadContent(List<TrayItem> items, Boolean reload = false)
        {
            CurrentView.BeginUpdate();
            CurrentView.Scrollable = false;
            string? CurrentFilename = null;
            // The selected file name is read before the swap, because afterwards SelectedIndex
            // would point into the new list. All four checks together keep a stale index past the
            // old list's end from being used.
            if ((CurrentView.SelectedIndex != -1) && 
                (mCommonCache!.DisplayedItemsCache != null) && 
                (mCommonCache.DisplayedItemsCache.Count > 0) && 
                (CurrentView.SelectedIndex < mCommonCache.DisplayedItemsCache.Count))
            {
                CurrentFilename = mCommonCache.DisplayedItemsCache[CurrentView.SelectedIndex].FileName;
            }
            try
            {
                if (reload)
                {
                    CurrentView.VirtualListSize = 0;
                    if (CurrentView != libUIClassic)
                    {
                        libUIClassic.VirtualListSize = 0;
                        libUIClassic.ResetContentCache();
                    }
                    else
                    {
                        libUITile.VirtualListSize = 0;
                        libUITile.ResetContentCache();
                    }
                    // The old display is cleared only when it is a separate list. Clearing it when
                    // it is the loaded list would empty the source that the next filter run reads.
                    if (mCommonCache.DisplayedItemsCache != mCommonCache.LoadedItemsCache)
                    {
                        mCommonCache!.DisplayedItemsCache?.Clear();
                    }
                    CurrentView.ResetContentCache();
                }
                mCommonCache!.DisplayedItemsCache = items;
                CurrentView.VirtualListSize = items.Count;
                if (CurrentView != libUIClassic)
                {
                    libUIClassic.VirtualListSize = CurrentView.VirtualListSize;
                }
                else
                {
                    libUITile.VirtualListSize = CurrentView.VirtualListSize;
                }
            }
            finally
            {
                CurrentView.Scrollable = true;
            }
            try
            {
                if (reload)
                {
                    // Reselection prefers the captured file name. Failing that, the item shown in
                    // the general view is searched for by reference. An item that is absent leaves
                    // the selection unchanged.
                    if (CurrentFilename != null)
                    {
                        for (int index = 0; index < items.Count; index++)
                        {
                            if (items[index].FileName.Equals(CurrentFilename, StringComparison.OrdinalIgnoreCase))
                            {
                                CurrentView.SelectedIndex = index;
                                break;
                            }
                        }
                    }
                    else if (generalView.SelectedItem != null)
                    {
                        int index = items.IndexOf(generalView.SelectedItem);
                        if (index != -1)
                        {
                            CurrentView.SelectedIndex = index;
                        }
                    }
                    if (CurrentView.SelectedIndex != -1)
                    {
                        CurrentView.EnsureItemVisible(CurrentView.SelectedIndex);
                    }
                }
            }
            finally
            {
                CurrentView.EndUpdate();
            }
            InvalidateItemSelection();
            UpdateItemCount();
        }
        /// <summary>
        /// Chooses the plural format only for counts above one, so both zero and one use the
        /// singular text. The count comes from the cache's VisibleCount, or 0 when there is no
        /// cache.
        /// </summary>
        private void UpdateItemCount()
        {
            int count = mCommonCache?.VisibleCount ?? 0;
            statusItemCount.Text = string.Format((count > 1) ? StringsLocale.ItemsFound : StringsLocale.ItemFound, count);
        }
        /// <summary>
        /// Pushes the selected item to the detail area. In the debug section it goes to the dump
        /// view. In every other section the general view receives it, and that view is made visible
        /// unless the files or custom-content files section is showing. Nothing happens when no row
        /// is selected.
        /// </summary>
        private void ReadItem()
        {
            if (CurrentView.SelectedIndex != -1)
            {
                _ = CurrentView.SelectedIndex;
                TrayItem selectedItem = CurrentView.SelectedItem!;
                if (selectedViewSection != ViewSection.Debug)
                {
                    if (!generalView.Visible && selectedViewSection != ViewSection.Files && selectedViewSection != ViewSection.CCFiles)
                    {
                        generalView.Visible = true;
                    }
                    if (generalView.Visible)
                    {
                        // LockWindowUpdate suspends painting of the general view while its user
                        // name and item are replaced. The later call with null lifts the lock, so
                        // the two calls must stay paired under the same Visible test.
                        Standard.NativeMethods.User32.LockWindowUpdate(generalView);
                    }
                    generalView.UserName = mCommonCache!.FilterOptions.UserName;
                    generalView.SelectedItem = selectedItem;
                    if (generalView.Visible)
                    {
                        Standard.NativeMethods.User32.LockWindowUpdate(null);
                    }
                }
                else
                {
                    SetSelectedItem(dumpView1);
                }
            }
        }
        /// <summary>
        /// Copies the current view's selection, which may be null, to another item view.
        /// </summary>
        private void SetSelectedItem(ITrayItemView controlView)
        {
            controlView.SelectedItem = CurrentView.SelectedItem;
        }
        /// <summary>
        /// Offers to import tray items from an installed Demo product's tray folder into the main
        /// tray. It returns false when the game is not installed, or when a user data folder is set
        /// but has no Tray subfolder. With importoverride set, all demo files are opened without
        /// asking and the result stays false. Otherwise a dialog appears only if the setting allows
        /// it and a demo file is missing from the main tray. True is returned only when the user
        /// picks the first choice.
        /// </summary>
        private Boolean ImportFromDemo(Boolean importoverride)
        {
            if (!GameInstallation.IsInstalled || ((GameInstallation.UserDataDir != null) && !Directory.Exists(Path.Combine(GameInstallation.UserDataDir, "Tray"))))
            {
                return false;
            }
            Boolean retvalue = false;
            if (importoverride || Settings.Default.ShowDemoImportDlg)
            {
                ProductInfo? product = GameInstallation.GetInstalledProduct("Demo");
                if (product is not null)
                {
                    string tray = Path.Combine(product.GetUserDataDir(), "Tray");
                    if (Directory.Exists(tray))
                    {
                        System.Collections.Generic.IEnumerable<string> found = Directory.EnumerateFiles(tray, "*.trayitem", SearchOption.TopDirectoryOnly);
                        Boolean foundSkipped = false;
                        // The scan stops at the first demo file with no same-named file in the
                        // main tray, since one is enough to justify the prompt. Files are matched
                        // by name only, not by content.
                        foreach (string filename in found)
                        {
                            if (!File.Exists(Path.Combine(GameInstallation.UserDataDir!, "Tray", Path.GetFileName(filename))))
                            {
                                foundSkipped = true;
                                break;
                            }
                        }
                        // found is a lazy directory listing, so each ToArray lists the demo folder
                        // again at that moment.
                        if (importoverride)
                        {
                            OpenFiles(found.ToArray());
                        }
                        else if (foundSkipped)
                        {
                            using ChoiceDialog dlg = new ChoiceDialog { 
                                Title = StringsLocale.DlgDemoImp_Title, 
                                Instruction = string.Format(StringsLocale.DlgDemoImp_Instruction, product.DisplayName), 
                                Description = string.Format(StringsLocale.DlgDemoImp_Desc, product.DisplayName), 
                                ShowMoreOption = true, 
                                MoreOptionText = StringsLocale.DlgDemoImp_More 
                            };
                            dlg.Items.Add(StringsLocale.DlgDemoImp_Cmd1Text, StringsLocale.DlgDemoImp_Cmd1Desc);
                            dlg.Items.Add(StringsLocale.DlgDemoImp_Cmd2Text, "");
                            if (dlg.ShowDialog(this) == DialogResult.OK)
                            {
                                if (dlg.SelectedIndex == 0)
                                {
                                    OpenFiles(found.ToArray());
                                    return true;
                                }
                                else if (dlg.MoreOptionChecked)
                                {
                                    Settings.Default.ShowDemoImportDlg = false;
                                }
                            }
                        }
                    }
                }
            }
            return retvalue;
        }
        /// <summary>
        /// Switches the UI language to the one tagged on the clicked menu item. An already checked
        /// item returns at once with no prompt. In the message box, Cancel changes nothing. Yes
        /// saves the choice and restarts the application. No saves it, moves the radio check and
        /// applies the language in place.
        /// </summary>
        private void UpdateLanguage(System.Windows.Forms.MenuItem menuItem)
        {
            if (menuItem.Checked == true)
            {
                return;
            }
            DialogResult result = MessageBox.Show(this, StringsLocale.Msg_SetLng_Text, StringsLocale.Msg_SetLng_Caption, MessageBoxButtons.YesNoCancel);
            if (result == DialogResult.Cancel)
            {
                return;
            }
            if (result != DialogResult.Yes)
            {
                // Only the first checked radio sibling is unchecked before the loop stops. When
                // the automatic item is chosen, its siblings are not touched here. SetLanguageMenu
                // rechecks them once SetLanguage succeeds.
                if (menuItem != miLangAuto)
                {
                    miLangAuto.Checked = false;
                    foreach (System.Windows.Forms.MenuItem child in menuItem.Parent.MenuItems)
                    {
                        if (child != menuItem && child.RadioCheck)
                        {
                            if (child.Checked)
                            {
                                child.Checked = false;
                                break;
                            }
                        }
                    }
                }
                menuItem.Checked = true;
            }
            // A menu item without a string tag stores "default". The setting is saved before any
            // restart, so the new process starts with it.
            string lng = Settings.Default.Language = menuItem.Tag as string ?? "default";
            Settings.Default.Save();
            if (result != DialogResult.Yes)
            {
                if (LocaleManager.Default.SetLanguage(lng, false))
                {
                    if (menuItem == miLangAuto)
                    {
                        _ = this.SetLanguageMenu(LocaleManager.Default.Current, autoCheck: false);
                    }
                    UpdateLocale();
                    CheckLocale();
                }
            }
            else
            {
                AppReloader.Restart(true);
            }
        }
        /// <summary>
        /// Relabels the language items from index 2 on. Each label is the culture's native name, a
        /// tab, then its display name, each with the first letter upper-cased. For example, a tag
        /// of "de" gives "Deutsch", a tab and the display name of German. Items whose tag is not a
        /// known culture keep their text, because the exception is swallowed.
        /// </summary>
        private void UpdateLanguageList()
        {
            for (int i = 2; i < miLanguages.MenuItems.Count; i++)
            {
                string? name = miLanguages.MenuItems[i].Tag as string;
                if (!string.IsNullOrWhiteSpace(name))
                {
                    try
                    {
                        CultureInfo lang = CultureInfo.GetCultureInfo(name!);
                        miLanguages.MenuItems[i].Text = lang.NativeName.FirstLetterToUpper() + "\t" + lang.DisplayName.FirstLetterToUpper();
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Lets the user pick a locale file and imports it through LocaleManager. If that locale
        /// already exists, the user must confirm with Yes. After a successful import, every radio
        /// language item except the default is removed and the list is regenerated. The check is
        /// then set to the current locale and all texts are reapplied.
        /// </summary>
        private void AddLanguage()
        {
            OpenFileDialog fileBrowser = new OpenFileDialog()
            {
                RestoreDirectory = true,
                Multiselect = false,
                Filter = StringsLocale.FilterText,
            };
            if (!string.IsNullOrWhiteSpace(lastLocaleFile))
            {
                fileBrowser.InitialDirectory = Path.GetDirectoryName(lastLocaleFile)!;
                fileBrowser.FileName = Path.GetFileName(lastLocaleFile)!;
            }
            // The file dialog's owner is the first open form, or none when no form is open.
            System.Windows.Forms.Form? child = System.Windows.Forms.Application.OpenForms.Count > 0 ? System.Windows.Forms.Application.OpenForms[0] : null;
            if (fileBrowser.ShowDialog(child) == DialogResult.OK)
            {
                lastLocaleFile = fileBrowser.FileName;
                if (LocaleManager.Default.LocaleExists(lastLocaleFile) &&
                    MessageBox.Show(null, StringsLocale.Msg_LangAdd_Text, StringsLocale.Msg_LangAdd_Caption, MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
                if (LocaleManager.Default.ImportLocale(lastLocaleFile, out _))
                {
                    for (int i = 0; i < miLanguages.MenuItems.Count; i++)
                    {
                        if (miLanguages.MenuItems[i].RadioCheck && miLanguages.MenuItems[i] != miLanDefault)
                        {
                            // RemoveAt(i--) steps the index back, so the item that slides into the
                            // removed slot is examined on the next pass.
                            miLanguages.MenuItems.RemoveAt(i--);
                        }
                    }
                    // The menu is rebuilt from index 3, and the check then follows the current
                    // locale.
                    LocaleManager.Default.GenerateMenuItems(miLanguages, miLanDefault, 3, miLanguageX_Click);

                    var locale = LocaleManager.Default.Current;
                    _ = this.SetLanguageMenu(locale, true);

                    UpdateLocale();
                }
            }
        }
        /// <summary>
        /// Exports a new locale template built from the StringsLocale resources into a file the
        /// user chooses. The default name is locale_default.txt, in the folder of the last locale
        /// file when there is one. The export is stamped with the app version, today's date and the
        /// release date when known, both as yyyy-MM-dd, with en-US as the language argument and
        /// removeUnused set.
        /// </summary>
        private void NewLanguage()
        {
            SaveFileDialog fileBrowser = new SaveFileDialog
            {
                RestoreDirectory = true,
                Filter = StringsLocale.FilterText,
            };
            if (!string.IsNullOrWhiteSpace(lastLocaleFile))
            {
                fileBrowser.InitialDirectory = Path.GetDirectoryName(lastLocaleFile)!;
                fileBrowser.FileName = Path.GetFileName(lastLocaleFile ?? "locale_default.txt")!;
            }
            else
            {
                fileBrowser.FileName = "locale_default.txt";
            }
            System.Windows.Forms.Form? child = System.Windows.Forms.Application.OpenForms.Count > 0 ? System.Windows.Forms.Application.OpenForms[0] : null;
            if (fileBrowser.ShowDialog(child) == DialogResult.OK)
            {
                lastLocaleFile = fileBrowser.FileName;
                LocaleManager.Default.ExportNewLocale(
                    lastLocaleFile, typeof(StringsLocale), AppInfo.Version.ToString(), null, 
                    DateTime.Now.ToString("yyyy-MM-dd"), 
                    AppInfo.ReleaseDate.HasValue ? AppInfo.ReleaseDate.Value.ToString("yyyy-MM-dd") : null, "en-US", removeUnused: true
                );
            }
        }
        /// <summary>
        /// Starts the locale helper program from a Tools folder beside the executing assembly. Any
        /// failure, such as a missing file, is ignored. CodeBase is a URI, so it is turned into a
        /// local path before its folder is taken.
        /// </summary>
        private void OpenLanguageTool()
        {
            try
            {
                Uri codeBase = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                Process.Start(Path.Combine(Path.GetDirectoryName(codeBase.LocalPath)!, "Tools", "S4TI_LocaleAssistant.exe"));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Clears the StringsLocale culture override, then refreshes the form's texts and those of
        /// MCManagerInternal.
        /// </summary>
        private void ReloadLanguage()
        {
            StringsLocale.Culture = null;
            UpdateLocale();
            MCManagerInternal.ReloadLanguage();
        }
        /// <summary>
        /// Checks the radio menu item whose tag matches the resolved locale, unchecks the other
        /// radio items and returns the name that ended up checked. When no item matches, the
        /// default item is checked and "en" is returned. Any exception is swallowed and the locale
        /// that was passed in is returned unchanged.
        /// </summary>
        private string? SetLanguageMenu(string locale, bool autoCheck = false)
        {
            try
            {
                bool isAuto = LocaleManager.Default.IsAuto;
                if (autoCheck)
                {
                    miLangAuto.Checked = isAuto;
                }
                // In automatic mode the installed UI culture is resolved instead of the argument.
                // For example, with fr-FR installed, FindLocale is asked for "fr-FR", and the item
                // tagged with the found locale's name gets the check.
                var ld = LocaleManager.Default.FindLocale(isAuto ? CultureInfo.InstalledUICulture.Name : locale);
                string se = (ld is null) ? "en" : ld.Name;
                bool found = false;
                for (int i = 2; i < miLanguages.MenuItems.Count; i++)
                {
                    if (miLanguages.MenuItems[i].RadioCheck)
                    {
                        if (!found && string.Equals(miLanguages.MenuItems[i].Tag as string, ld!.Name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            miLanguages.MenuItems[i].Checked = true;
                            found = true;
                            continue;
                        }
                        miLanguages.MenuItems[i].Checked = false;
                    }
                }
                if (!found)
                {
                    miLanDefault.Checked = true;
                    se = "en";
                }
                return se;
            }
            catch
            {
            }
            return locale;
        }
        /// <summary>
        /// Reapplies localized designer resources to the form and its child views. ApplyResources
        /// can overwrite Visible, size and position, so each child's visibility is saved and put
        /// back, as are the window's bounds and state. The form is held in the Normal state while
        /// layout resumes, then the saved state and bounds are restored so resource values do not
        /// replace the user's window placement. Focus returns to the previously active control, and
        /// the remaining menu and control texts are refreshed inside a catch-all.
        /// </summary>
        private void UpdateLocale()
        {
            // The resource text stores the tab as a backslash followed by t. Replace turns it into
            // a real tab before the installed culture's native name is inserted.
            miLangAuto.Text = string.Format(StringsLocale.AutoLocale.Replace("\\t", "\t"), CultureInfo.InstalledUICulture.NativeName.FirstLetterToUpper());
            Control? active = ActiveControl;
            object[] savedWindow = new object[2] { Bounds, WindowState };
            object[] savedVisible = new object[3];
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            statusStrip1.SuspendLayout();
            SuspendLayout();
            savedVisible[0] = libUIClassic.Visible;
            resources.ApplyResources(libUIClassic, "libUIClassic");
            libUIClassic.Visible = (Boolean)savedVisible[0];
            libUIClassic.UpdateLocale();
            savedVisible[0] = libUITile.Visible;
            resources.ApplyResources(libUITile, "libUITile");
            libUITile.Visible = (Boolean)savedVisible[0];
            libUITile.UpdateLocale();
            savedVisible[0] = generalView.Visible;
            resources.ApplyResources(generalView, "generalView");
            generalView.Visible = (Boolean)savedVisible[0];
            generalView.UpdateLocale();
            savedVisible[0] = fileView.Visible;
            resources.ApplyResources(fileView, "fileView");
            fileView.Visible = (Boolean)savedVisible[0];
            fileView.UpdateLocale();
            savedVisible[0] = ccFileView.Visible;
            resources.ApplyResources(ccFileView, "ccFileView");
            ccFileView.Visible = (Boolean)savedVisible[0];
            ccFileView.UpdateLocale();
            resources.ApplyResources(openFileDialog1, "openFileDialog1");
            UpdateItemCount();
            // The "$this" key targets the form itself, which is why the window state and bounds
            // are restored only after this call.
            resources.ApplyResources(this, "$this");
            WindowState = FormWindowState.Normal;
            statusStrip1.ResumeLayout();
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
            WindowState = (FormWindowState)savedWindow[1];
            Bounds = (Rectangle)savedWindow[0];
            UpdateLocaleSidebar();
            if (active != null)
            {
                active.Select();
                active.Focus();
            }
            webLoader?.UpdateLocale();
            CurrentView.RefreshItems();
            _ = CurrentWebView.Visible;
            try
            {
                // The debug menu and the old-parser option are hidden on every locale refresh. The
                // catch-all keeps a failing text refresh from stopping the switch.
                miDebug.Visible = false;
                miUseOldParser.Visible = false;
                dumpView1.UpdateLocale();
                SetAppTitle();
                InitializeMenuText();
                InitializeControlText();
                UpdateLanguageList();
            }
            catch
            {
            }
        }
        /// <summary>
        /// The interface member does nothing. Form texts are refreshed through the private
        /// UpdateLocale.
        /// </summary>
        void IUpdateLocale.UpdateLocale()
        {
        }
        /// <summary>
        /// Warns that the active translation is outdated, at most once per day through this method.
        /// The message appears only when StringsLocale.IsOutdated holds and more than one full day
        /// has passed since the stored LastLaunch, which is then set to now. For example, a
        /// LastLaunch 30 hours ago shows the message, while one 20 hours ago does not. Errors while
        /// finding or formatting the locale are ignored.
        /// </summary>
        private void CheckLocale()
        {
            if (StringsLocale.IsOutdated)
            {
                DateTime value = Settings.Default.GetValueOrDefault("LastLaunch", default(DateTime));
                try
                {
                    TimeSpan? timeSpan = DateTime.Now - value;
                    if (timeSpan.GetValueOrDefault() > new TimeSpan(1, 0, 0, 0))
                    {
                        LocaleManager.LocaleDesc? desc = LocaleManager.Default.FindLocale(LocaleManager.Default.Current);
                        string text = string.Format(StringsLocale.TranslationOutdatedMsg, desc.FileName ?? "", desc.EnglishName ?? "", desc.Name ?? "");
                        Settings.Default.LastLaunch = DateTime.Now;
                        MessageBox.Show(this, text, StringsLocale.TranslationOutdated);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Runs the gallery command named by the action string. A blank action does nothing.
        /// OpenGallery and CopyGalleryUrl open or copy the passed item's gallery URL, but only when
        /// it has a remote id. The remaining actions read the currently selected item's creator or
        /// modifier, while modifieronly is decided from the passed item.
        /// </summary>
        private void GalleryShareActions(TrayItem trayitem, string action)
        {
            if (string.IsNullOrWhiteSpace(action))
            {
                return;
            }
            if (action == "OpenGallery" || action == "CopyGalleryUrl")
            {
                if (HasGalleryUrl(trayitem))
                {
                    string url = BuildGalleryUrl(trayitem);
                    if (action == "OpenGallery")
                    {
                        Browse.OpenUrl(url, Browse.HandleError.ReturnBool);
                    }
                    else
                    {
                        Clipboard.SetText(url);
                    }
                }
            }
            else
            {
                // An action containing "OCreator", such as "SearchOCreatorInGallery", uses the
                // modifier name and link when the passed item has a modifier gallery link.
                // "SearchCreatorInGallery" does not contain it and so uses the creator.
                bool modifieronly = action.IndexOf("OCreator") != -1 && HasCreatorGalleryUrl(trayitem, true);
                TrayItem selected = SelectedItem;
                string creatorName = modifieronly ? selected.Metadata.ModifierName : selected.Metadata.CreatorName;
                if (HasCreatorGalleryUrl(selected, modifieronly))
                {
                    if (action == "SearchCreatorInGallery" || action == "SearchOCreatorInGallery")
                    {
                        Browse.OpenUrl(BuildCreatorGalleryUrl(selected, modifieronly, false), Browse.HandleError.ReturnBool);
                    }
                    else if (action == "CopyCreatorGalleryUrl" || action == "CopyOCreatorGalleryUrl")
                    {
                        throw new NotSupportedException();
                    }
                    else if (action == "CopyCreatorName" || action == "CopyOCreatorName")
                    {
                        Clipboard.SetText(creatorName);
                    }
                }
            }
        }
        /// <summary>
        /// Reads the first 16 bytes of RemoteId as two 64-bit halves. It reports a gallery link
        /// only when the array is non-empty and at least one half is nonzero.
        /// </summary>
        private bool HasGalleryUrl(TrayItem trayitem)
        {
            if (trayitem.Metadata.RemoteId == null || trayitem.Metadata.RemoteId.Length == 0)
            {
                return false;
            }
            ulong low = BitConverter.ToUInt64(trayitem.Metadata.RemoteId, 0);
            ulong high = BitConverter.ToUInt64(trayitem.Metadata.RemoteId, 8);
            return low != 0 || high != 0;
        }
    }
}
