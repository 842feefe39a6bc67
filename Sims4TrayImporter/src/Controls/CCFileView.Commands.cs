/*
 * Runs the tray item's CC search, shows its result in a grouped file list and a CC info list, and
 * provides the localized texts, tab strip command, context menus, column sorting, state dots and
 * detail panel around them. LoadContentFilesAsyncOLD searches on a worker task, then back on the
 * UI thread SortContentFilesOLD builds cc_list, made of CCGroup and CCItem objects that each carry
 * their ListViewItem; a column click sorts each group's file items and ReloadFileRows adds the
 * same rows again in the new order. Each context menu mirrors a ContextPopup of ContextCommand
 * models: the popup step refreshes the models and copies their state into the MenuItems, and a
 * MenuItem click finds its command again by name. Selection, preview and search state live in
 * fields shared across these methods, such as _trayitem, STATE_canceler, prevSelectedItem and
 * prevItemPreviewData.
 */
using Sims4.GameInfo;
using Sims4.UserData;
using Sims4TrayImporter.CCTracking;
using Sims4TrayImporter.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldaZa.Windows.Forms;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// The members the other pieces of CCFileView call: locale, tab strip, context menus, list
    /// building, item preview and the designer's handlers.
    /// </summary>
    internal partial class CCFileView
    {
        #region Locale

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // As FileView does: the texts are set once the control is loaded.
            UpdateLocale();
        }

        /// <summary>
        /// Sets every visible text from StringsLocale; it only assigns properties, so calling it
        /// again re-localizes the control in place.
        /// </summary>
        public void UpdateLocale()
        {
            // Paired with ResumeLayout(true) below so the many text changes end in one layout pass
            // instead of one per change.
            SuspendLayout();

            btnXFolder.ToolTipText = StringsLocale.Cmd_OpenFolder;
            FormatLink();

            // BeginUpdate and EndUpdate keep the list from repainting after each header change.
            lvFileList.BeginUpdate();
            colFileName.Text = StringsLocale.Column_FileName;
            colFileLocation.Text = StringsLocale.FileCCView_Column2;
            colFileType.Text = StringsLocale.Column_Type;
            colFileInstance.Text = StringsLocale.FileCCView_Column4;
            colFileSize.Text = StringsLocale.Column_FileSize;
            colFileAuthor.Text = StringsLocale.DlgEdit_CreatedBy;
            colFileUrl.Text = StringsLocale.Column_Homepage;
            lvFileList.EndUpdate();

            lvCCInfoList.BeginUpdate();
            colInfoName.Text = StringsLocale.Column_FileName;
            colInfoType.Text = StringsLocale.Column_Type;
            colInfoAuthor.Text = StringsLocale.DlgEdit_CreatedBy;
            colInfoUrl.Text = StringsLocale.Column_Homepage;
            lvCCInfoList.EndUpdate();

            lbPreview.Text = StringsLocale.FileView_Preview;
            lbFileTypeTitle.Text = StringsLocale.FileView_FileTypeTitle;
            // The link names the view a click switches to: while the info list is shown it offers
            // CC folders, otherwise CC infos, matching linkLabel1_LinkClicked.
            linkDetails.Text = lvCCInfoList.Visible ? StringsLocale.CCFolders : StringsLocale.CCInfos;
            CreateSummary();

            ResumeLayout(true);

            // _tabStripCommands stays null until CreateTabStripCommands runs; its single item is
            // the open-Mods-folder command.
            if (_tabStripCommands != null)
                _tabStripCommands[0].Text = StringsLocale.OpenModsFolder;

            if (_contextPopups != null)
            {
                foreach (ContextPopup popup in _contextPopups)
                {
                    // GetCommandText returns null for unknown names, so those commands keep their
                    // current text.
                    foreach (ContextCommand cmd in popup.Items)
                        cmd.Text = GetCommandText(cmd.Name) ?? cmd.Text;
                    popup.Text = StringsLocale.Cmd_ContextEx;
                }
            }
        }

        /// <summary>
        /// The header button names the Mods folder, and is enabled while an item is shown.
        /// </summary>
        private void FormatLink(bool dolayout = false)
        {
            string mods = GameInstallation.UserDataModsDir;
            // TrimEnd drops a trailing separator, without which GetFileName would return an empty
            // string; for example "D:\Games\Mods\" gives " Mods\". An empty or null Mods setting
            // falls back to " Mods\".
            btnXFolder.Text = " " + (string.IsNullOrEmpty(mods) ? "Mods" : Path.GetFileName(mods.TrimEnd('\\', '/'))) + "\\";
            // Enabled only while a tray item is loaded, the same rule the Browse command uses.
            btnXFolder.Enabled = _trayitem != null;
            // The header strip is laid out again only on request; UpdateLocale calls this with the
            // default false.
            if (dolayout)
                headerToolStrip.PerformLayout();
        }

        private void CreateSummary()
        {
            hintTitleLabel.Text = StringsLocale.Hint_Title;
            hintMessageLabel.Text = " " + StringsLocale.Hint_Message1;
        }

        #endregion Locale

        #region TabStripCommands

        public TabStripController Controller
        {
            get => _controller;
            set => _controller = value;
        }

        /// <summary>
        /// Register and Unregister hand back the same method, and delegates compare by target and
        /// method, so a handler removed with -= matches the one added with +=.
        /// </summary>
        public EventHandler RegisterOverflowDropDown(TabStripController controller)
        {
            return OverflowButton_DropDownOpening;
        }

        public EventHandler UnregisterOverflowDropDown(TabStripController controller)
        {
            return OverflowButton_DropDownOpening;
        }

        void OverflowButton_DropDownOpening(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Built once and cached, so every call returns the same ToolStripItem instances and
        /// UpdateLocale can re-localize them later.
        /// </summary>
        public ToolStripItem[] CreateTabStripCommands()
        {
            if (_tabStripCommands == null)
            {
                _tabStripCommands = new ToolStripItem[] {
                    new ToolStripMenuItem(StringsLocale.OpenModsFolder, null, (s, e) => BrowseFiles(true))
                };
            }
            return _tabStripCommands;
        }

        #endregion TabStripCommands

        #region ContextMenu

        private static class CCContextMenu
        {
            /// <summary>
            /// The values double as indexes into the two-element _contextPopups and _contextMenus
            /// arrays.
            /// </summary>
            public enum ListPreset
            {
                Files = 0,
                Info = 1,
            }
        }

        /// <summary>
        /// The popup of the list on show: the file list or the info list.
        /// </summary>
        public ContextPopup ContextPopup => _contextPopups?[lvCCInfoList.Visible ? 1 : 0];

        /// <summary>
        /// Builds, once per preset, a ContextPopup model and a WinForms ContextMenu mirroring it;
        /// later calls return the cached menu.
        /// </summary>
        private ContextMenu CreateContextMenu(CCContextMenu.ListPreset preset)
        {
            // Both arrays are allocated together, so a non-null _contextPopups means _contextMenus
            // exists too.
            if (_contextPopups == null)
            {
                _contextPopups = new ContextPopup[2];
                _contextMenus = new ContextMenu[2];
            }
            int index = (int)preset;
            if (_contextMenus[index] == null)
            {
                // Each Name must match a GetCommandText case and becomes the MenuItem name that
                // ContextMenu_Popup and ContextMenuItem_Click look up; ActionName picks the branch
                // in ContextCommand_ClickAction.
                var commands = new List<ContextCommand> {
                    new ContextCommand() { Name = "miBrowseFiles", ActionName = "Browse" },
                    new ContextCommand() { Name = "miCopyPath", ActionName = "CopyPath" },
                    new ContextCommand() { Name = "miCopyKey", ActionName = "CopyKey" },
                };
                // Only the info list gets the edit command, so on the file list popup the edit
                // lookup returns no item and the code checks for that.
                if (preset == CCContextMenu.ListPreset.Info)
                    commands.Add(new ContextCommand() { Name = "miEditCCInfo", ActionName = "Edit" });
                foreach (ContextCommand cmd in commands)
                {
                    cmd.Text = GetCommandText(cmd.Name);
                    cmd.ClickAction = ContextCommand_ClickAction;
                }

                var popup = new ContextPopup() { Name = "ContextMenu", Text = StringsLocale.Cmd_ContextEx, PopupAction = ContextPopup_PopupAction };
                popup.Items.AddRange(commands);
                _contextPopups[index] = popup;

                var contextMenu = new ContextMenu();
                // Each MenuItem's Tag holds the popup so a click can find its command model by
                // name.
                contextMenu.MenuItems.AddRange(commands.Select(k => new MenuItem(k.Text, ContextMenuItem_Click) { Name = k.Name, Tag = popup }).ToArray());
                contextMenu.Popup += ContextMenu_Popup;
                contextMenu.Tag = popup;
                _contextMenus[index] = contextMenu;
            }
            return _contextMenus[index];
        }

        /// <summary>
        /// Maps a command name to its localized text, or null for any name not listed.
        /// </summary>
        private static string GetCommandText(string name)
        {
            switch (name)
            {
                case "miBrowseFiles": return StringsLocale.Cmd_OpenContainingFolder;
                case "miCopyPath": return StringsLocale.Cmd_CopyPath;
                case "miCopyKey": return StringsLocale.Menu_CopyKey;
                case "miEditCCInfo": return StringsLocale.DlgEdit_Details;
            }
            return null;
        }

        /// <summary>
        /// Whichever list is visible; selection, commands and the popup all act on it.
        /// </summary>
        private ListView ActiveList => lvCCInfoList.Visible ? (ListView)lvCCInfoList : lvFileList;

        private CCItem[] GetSelectedCCItems()
        {
            // Rows whose Tag is not a CCItem are dropped, so the result holds no nulls.
            return ActiveList.SelectedItems.OfType<ListViewItem>().Select(k => k.Tag as CCItem).Where(k => k != null).ToArray();
        }

        /// <summary>
        /// Browse needs a loaded tray item, copy path a selected row with file info, copy key a row
        /// with a resource reference; edit needs exactly one selected row whose own or parent's
        /// reference is set.
        /// </summary>
        private void ContextPopup_PopupAction(ContextPopup contextPopup)
        {
            CCItem[] items = GetSelectedCCItems();
            bool hasFile = items.Any(k => k.FileInfo != null);
            contextPopup.FindItem("miBrowseFiles", false).IsEnabled = _trayitem != null;
            contextPopup.FindItem("miCopyPath", false).IsEnabled = hasFile;
            contextPopup.FindItem("miCopyKey", false).IsEnabled = items.Any(k => k.ReferenceOLD != null);
            var edit = contextPopup.FindItem("miEditCCInfo", false);
            if (edit != null)
                edit.IsEnabled = items.Length == 1 && (items[0].ReferenceOLD ?? items[0].Parent?.ReferenceOLD) != null;
        }

        /// <summary>
        /// Dispatches on ActionName, not on the command Name used for lookup.
        /// </summary>
        private void ContextCommand_ClickAction(ContextCommand contextCommand)
        {
            CCItem[] items = GetSelectedCCItems();
            switch (contextCommand.ActionName)
            {
                case "Browse":
                    // With nothing selected Browse opens the Mods folder; otherwise BrowseFiles
                    // tries the selected files first.
                    BrowseFiles(items.Length == 0);
                    break;
                case "CopyPath":
                    // Distinct collapses rows naming the same file; the length check guards
                    // Clipboard.SetText, which rejects an empty string.
                    string paths = string.Join(Environment.NewLine, items.Select(k => k.FileInfo?.Name).Where(k => k != null).Distinct());
                    if (paths.Length > 0)
                        Clipboard.SetText(paths);
                    break;
                case "CopyKey":
                    // Copies one resource key per line, in selection order, skipping rows without
                    // a reference.
                    string keys = string.Join(Environment.NewLine, items.Where(k => k.ReferenceOLD != null).Select(k => k.ReferenceOLD.Key.ToString()));
                    if (keys.Length > 0)
                        Clipboard.SetText(keys);
                    break;
                case "Edit":
                    // Reuses the menu handler so both paths edit the same way.
                    miEditCCInfo_Click(this, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// Runs before WinForms shows the menu: PopupAction and PopupHandler update the command
        /// models first, then each MenuItem copies text, enabled and visible state from its model,
        /// so the menu never shows stale state.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            var menu = (ContextMenu)sender;
            var popup = (ContextPopup)menu.Tag;
            popup.PopupAction?.Invoke(popup);
            popup.PopupHandler?.Invoke(popup, EventArgs.Empty);
            foreach (ContextCommand cmd in popup.Items)
            {
                // Searches only the top-level items of this menu.
                MenuItem[] found = menu.MenuItems.Find(cmd.Name, false);
                if (found.Length > 0)
                {
                    found[0].Text = cmd.Text;
                    found[0].Enabled = cmd.IsEnabled;
                    found[0].Visible = cmd.IsVisible;
                }
            }
        }

        /// <summary>
        /// Finds the command model by the MenuItem name in the popup from its Tag, then runs its
        /// action and its handler.
        /// </summary>
        private void ContextMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (MenuItem)sender;
            var item = ((ContextPopup)menuItem.Tag).FindItem(menuItem.Name, false);
            if (item != null)
            {
                item.ClickAction?.Invoke(item);
                item.ClickHandler?.Invoke(item, EventArgs.Empty);
            }
        }

        #endregion ContextMenu

        #region Files

        /// <summary>
        /// Opens the Mods folder, or, unless all is asked for, the folder of the selected rows with
        /// their files selected.
        /// </summary>
        private void BrowseFiles(bool all)
        {
            if (!all)
            {
                // Keeps only selected files that still exist on disk; for example two rows from
                // different folders open the folder of the first file, with the whole list passed
                // for selection.
                string[] files = GetSelectedCCItems().Select(k => k.FileInfo?.Name).Where(k => k != null && File.Exists(k)).Distinct().ToArray();
                if (files.Length > 0)
                {
                    SeldaZa.IOShell.Browse.OpenFolderAndSelectFiles(Path.GetDirectoryName(files[0]), files);
                    return;
                }
            }
            // Reached when all is true or none of the selected files exists.
            SeldaZa.IOShell.Browse.OpenFolder(GameInstallation.UserDataModsDir);
        }

        /// <summary>
        /// Every item of the tree once: each item is followed by its sub items, at any depth.
        /// </summary>
        private static IEnumerable<CCItem> GetAllItems(IEnumerable<CCItem> items)
        {
            // Identity comparison means repeated or cyclic references are yielded once and the
            // walk ends even on a cycle.
            var seen = new HashSet<CCItem>(ReferenceEqualityComparer.Default);
            // Pushed in reverse so the first root is popped first.
            var stack = new Stack<CCItem>(items.Reverse());
            while (stack.Count > 0)
            {
                CCItem item = stack.Pop();
                // Null entries and items already seen are skipped without visiting their children.
                if (item == null || !seen.Add(item))
                    continue;
                yield return item;
                // Children are pushed last to first, so they come out in order: roots A and B,
                // with A holding a1 and a2, give A, a1, a2, B.
                if (item.Items != null)
                    for (int i = item.Items.Count - 1; i >= 0; i--)
                        stack.Push(item.Items[i]);
            }
        }

        /// <summary>
        /// Uses object identity and RuntimeHelpers.GetHashCode, so any Equals or GetHashCode
        /// override on CCItem is ignored.
        /// </summary>
        private sealed class ReferenceEqualityComparer : IEqualityComparer<CCItem>
        {
            public static readonly ReferenceEqualityComparer Default = new ReferenceEqualityComparer();
            public bool Equals(CCItem x, CCItem y) => ReferenceEquals(x, y);
            public int GetHashCode(CCItem obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }

        /// <summary>
        /// Finds the item's CC in the background; a later item or an external cancel drops the
        /// result. The list, the filters and the info columns are then rebuilt on the UI thread.
        /// </summary>
        private async void LoadContentFilesAsyncOLD(TrayItem trayItem)
        {
            FindCCRunningCheck(out _);

            // Each call owns a new token source; STATE_canceler points to the newest, which lets a
            // run finishing late detect it is stale.
            var canceler = new CancellationTokenSource();
            STATE_canceler = canceler;
            STATE_isFindCCRunning = true;
            STATE_isCancelledByExternalSource = false;

            // The old rows, filters and info rows are cleared and the filter strip disabled while
            // the marquee bar runs.
            lvFileList.BeginUpdate();
            lvFileList.Items.Clear();
            lvFileList.Groups.Clear();
            lvFileList.EndUpdate();
            lvCCInfoList.Items.Clear();
            filter.KeyRefList = null;
            filterStrip.Enabled = false;
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.Visible = true;
            progressBar1.BringToFront();

            // Folders are read on the UI thread before the worker starts; custom search is enabled
            // only when there is at least one folder.
            string[] folders = GetCustomFolders();
            List<ResourceKeyRef> files = null;
            try
            {
                // Body types and the tracker are created inside Task.Run so the search runs off
                // the UI thread; a token cancelled before the task starts makes the await throw
                // OperationCanceledException, caught below.
                files = await Task.Run(() =>
                {
                    ReadBodyTypes(trayItem);
                    var cctracker = new CCTracker4(true, true);
                    cctracker.AllowCustomSearch = folders.Length > 0;
                    cctracker.CustomSearchFolders = folders;
                    return cctracker.FindCCAsync(trayItem, canceler.Token);
                }, canceler.Token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Only the newest run clears the shared flags and hides the bar; an older run
                // finishing later leaves a newer run's state untouched.
                if (STATE_canceler == canceler)
                {
                    STATE_canceler = null;
                    STATE_isFindCCRunning = false;
                    progressBar1.Visible = false;
                }
            }

            // The result is dropped when the search gave none, was cancelled, another item is now
            // shown, or the control was disposed during the await.
            if (files == null || canceler.IsCancellationRequested || trayItem != _trayitem || IsDisposed)
                return;

            // The filter gets its key refs before the rows and filter view are built; the info
            // list is reloaded now only when visible, otherwise the link click loads it when
            // STATE_isInfoListLoaded is not set.
            filter.KeyRefList = new CCFilterKeyRefs(files);
            SortContentFilesOLD(trayItem, files);
            BuildFilterView();
            AppendCCInfos();
            if (lvCCInfoList.Visible)
                LoadCCInfos();

            // Removing before adding keeps repeated loads from attaching a handler twice; removing
            // one not attached does nothing.
            lvFileList.ColumnClick -= LvFileList_ColumnClick;
            lvFileList.ColumnClick += LvFileList_ColumnClick;
            imageBox1.Click -= ImageBox1_Click;
            imageBox1.Click += ImageBox1_Click;
        }

        /// <summary>
        /// Builds cc_list and the file list: a ListView group per CC group, a row per package file
        /// and an indented row per resource the item uses from it.
        /// </summary>
        private void SortContentFilesOLD(TrayItem trayItem, List<ResourceKeyRef> files)
        {
            // A null result is treated as an empty list, leaving _hasFiles false.
            cc_items = files ?? new List<ResourceKeyRef>();
            _hasFiles = cc_items.Count > 0;
            // pool maps a group name to its locations, each a file path with the resource refs
            // found in it.
            var pool = GroupItemsOLD(cc_items);

            lvFileList.BeginUpdate();
            lvFileList.Items.Clear();
            lvFileList.Groups.Clear();
            lvFileList.ShowGroups = true;

            cc_list = new CCList() { View = lvFileList };
            // The default groups are inserted before Internals, so Internals is always last.
            var groups = new List<CCGroup> { new CCGroup(CCGroupCategory.Internals) };
            groups.InsertRange(0, CCList.CreateDefaultGroups());
            int index = 0;
            foreach (CCGroup group in groups)
            {
                // Groups with no locations get no ListView header at all.
                if (!pool.TryGetValue(group.Name, out var locations) || locations.Count == 0)
                    continue;

                group.View = lvFileList.Groups.Add(group.Name, group.DisplayName);
                cc_list.Groups.Add(group);
                // Counts resource rows only, not file rows, for the group header.
                int count = 0;
                foreach (var location in locations)
                {
                    // A blank location means the file was not found: the row shows
                    // stringFILENOTFOUND and Exists is false.
                    string path = string.IsNullOrWhiteSpace(location.Key) ? null : location.Key;
                    // index runs across all groups, so OriginalIndex records the global build
                    // order of file and resource rows alike.
                    var fileItem = new CCItem(group)
                    {
                        Name = location.Key,
                        DisplayName = path == null ? stringFILENOTFOUND : Path.GetFileNameWithoutExtension(path),
                        IsFile = true,
                        Exists = path != null,
                        OriginalIndex = index++,
                        Items = new List<CCItem>(location.Value.Count),
                    };
                    ListViewItem lvFile = CreateView(fileItem, GetFileInfos(path, fileItem));
                    fileItem.View = lvFile;
                    group.Items.Add(fileItem);
                    lvFileList.Items.Add(lvFile);
                    // A row without file info adds 0 to the group size.
                    group.TotalSize += fileItem.FileInfo?.Length ?? 0;

                    foreach (ResourceKeyRef keyRef in location.Value)
                    {
                        // The type column shows the body type when ReadBodyTypes found one for
                        // this instance, otherwise it stays empty.
                        string type = bodyTypes != null && bodyTypes.TryGetValue(keyRef.Key.Instance, out var bodyType) ? bodyType.ToString() : "";
                        // X16 pads to 16 hex digits, so instance 0x1A shows as
                        // "0x000000000000001A".
                        string name = "0x" + keyRef.Key.Instance.ToString("X16");
                        var content = new CCItem(group, fileItem)
                        {
                            Name = keyRef.Key.ToString(),
                            DisplayName = name,
                            ReferenceOLD = keyRef,
                            IsContent = true,
                            Exists = keyRef.Location != null,
                            OriginalIndex = index++,
                            Items = new List<CCItem>(),
                        };
                        ListViewItem lvi = CreateView(content, name, "", type, keyRef.Key.ToString(), "", "", "");
                        content.View = lvi;
                        SetItemColorsOLD(lvi, keyRef, lvFile);
                        fileItem.Items.Add(content);
                        lvFileList.Items.Add(lvi);
                        count++;
                    }
                }
                group.View.Header = group.GetDisplayName(count, group.TotalSize);
            }

            // Called after all rows exist so every group just added becomes collapsible.
            lvFileList.ListViewGroup_SetGroupCollapsible();
            lvFileList.EndUpdate();
        }

        /// <summary>
        /// Re-adds the rows of cc_list in its current order.
        /// </summary>
        private void ReloadFileRows()
        {
            // Re-adds the same ListViewItem instances, each file row followed by its resource
            // rows, so sorting moves a file together with its children.
            lvFileList.BeginUpdate();
            lvFileList.Items.Clear();
            foreach (CCGroup group in cc_list.Groups)
                foreach (CCItem item in group.Items)
                {
                    lvFileList.Items.Add(item.View);
                    foreach (CCItem child in item.Items)
                        lvFileList.Items.Add(child.View);
                }
            lvFileList.EndUpdate();
        }

        /// <summary>
        /// Sorts only the file items within each group; group order and child order are kept.
        /// </summary>
        private void SortFileRows(CCList.SortItemOrder order, bool descending)
        {
            if (cc_list == null)
                return;
            foreach (CCGroup group in cc_list.Groups)
                group.Items.Sort(order, descending);
            ReloadFileRows();
        }

        /// <summary>
        /// Columns 0 to 3 map to their sort orders; any other column uses the default order.
        /// </summary>
        private void LvFileList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            CCList.SortItemOrder order;
            switch (e.Column)
            {
                case 0: order = CCList.SortItemOrder.Name; break;
                case 1: order = CCList.SortItemOrder.Path; break;
                case 2: order = CCList.SortItemOrder.ResourceType; break;
                case 3: order = CCList.SortItemOrder.Id; break;
                default: order = CCList.SortItemOrder.Default; break;
            }
            // First click on column 2 sorts it ascending with arrow 1, a second click descending
            // with arrow -1, a third ascending again.
            if (sortedColumns == null)
                sortedColumns = new Dictionary<int, ListSortDirection>();

            // A second click on the sorted column reverses it; a click on another column sorts
            // it ascending.
            var direction = sortedColumn == e.Column && sortedColumns.TryGetValue(e.Column, out var last) && last == ListSortDirection.Ascending
                ? ListSortDirection.Descending : ListSortDirection.Ascending;
            // A negative sortedColumn means no column was sorted yet, so no old arrow is cleared.
            if (sortedColumn >= 0 && sortedColumn != e.Column)
                lvFileList.SetColumnSortArrow(lvFileList.Columns[sortedColumn], 0);
            sortedColumns[e.Column] = direction;
            sortedColumn = e.Column;
            sortOrder = order;
            lvFileList.SetColumnSortArrow(lvFileList.Columns[e.Column], direction == ListSortDirection.Ascending ? 1 : -1);

            SortFileRows(order, direction == ListSortDirection.Descending);
        }

        private void lvFileList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // The preview panel docks to the right only while the file columns fit beside it.
            OnSizeChanged(EventArgs.Empty);
        }

        private void lvFileList_FontChanged(object sender, EventArgs e)
        {
            // The info list follows the file list's font so both views match.
            lvCCInfoList.Font = lvFileList.Font;
        }

        #endregion Files

        #region State images

        /// <summary>
        /// Draws the state dots of imDots: none, default, red, orange, yellow, green, blue, purple
        /// and gray, at the indexes of the State* fields.
        /// </summary>
        private void CreateStateImages()
        {
            // Indexes 0 and 1 are both empty and stay transparent bitmaps; Gold stands for the
            // yellow dot.
            Color[] colors = {
                Color.Empty, Color.Empty, Color.Red, Color.Orange, Color.Gold, Color.LimeGreen,
                Color.DodgerBlue, Color.MediumPurple, Color.DarkGray
            };
            Size size = imDots.ImageSize;
            stateImages = new Image[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                // A new Bitmap starts fully transparent, so skipped colors leave a blank image.
                var bmp = new Bitmap(size.Width, size.Height);
                if (!colors[i].IsEmpty)
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    using (var brush = new SolidBrush(colors[i]))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        // The dot is half the shorter side, centered: a 16 by 16 image gives d =
                        // 8, drawn at 4,4.
                        int d = Math.Min(size.Width, size.Height) / 2;
                        g.FillEllipse(brush, (size.Width - d) / 2f, (size.Height - d) / 2f, d, d);
                    }
                }
                stateImages[i] = bmp;
            }
            // Clearing first keeps a repeated call from appending a second set of dots.
            imDots.Images.Clear();
            imDots.Images.AddRange(stateImages);
            lvCCInfoList.StateImageList = imDots;
            STATE_isStateImageListSet = true;
        }

        #endregion State images

        #region Item info

        private void lvCCInfoListDelaySelection_SelectionChanged(object sender, EventArgs e)
        {
            // Loads the first selected row; with no CCItem row selected, prevSelectedItem is
            // cleared so selecting the same row again reloads it.
            if (lvCCInfoList.SelectedIndices.Count > 0 && lvCCInfoList.SelectedItems[0].Tag is CCItem item)
            {
                LoadItemInfo(item, true);
                return;
            }
            prevSelectedItem = null;
            ResetItemInfo();
        }

        /// <summary>
        /// Shows the name, type and description of a row: from the CC info store when it knows the
        /// resource, else from the row itself.
        /// </summary>
        private void LoadItemInfo(CCItem item, bool fromCache)
        {
            // Selecting the row already shown does nothing.
            if (item == prevSelectedItem)
                return;
            prevSelectedItem = item;

            // Resource rows use their own reference; file rows fall back to their parent's.
            ResourceKeyRef keyRef = item.ReferenceOLD ?? item.Parent?.ReferenceOLD;
            // A store entry that is not a CCItemInfo leaves store_item null, and the row's own
            // names are used.
            store_item = keyRef != null ? store_itemsNEW?[keyRef] as CCItemInfo : null;

            var preview = new ItemPreview(item, item.IsContent ? ItemPreviewType.CAS : ItemPreviewType.None)
            {
                StoreItem = store_item,
                Name = store_item?.Name ?? item.DisplayName ?? item.Name,
                Title = store_item?.ObjectName,
                Desc = item.FileInfo?.Name ?? stringFILENOTFOUND,
                IsImageEmpty = true,
            };
            prevItemPreviewData = preview;

            tbName.Text = preview.Name;
            tbDesc.Text = preview.Desc;
            // File rows show the extension in capitals, for example "hair.package" gives
            // "PACKAGE"; resource rows show the type as eight hex digits, such as "0x00001234".
            lbFileType.Text = item.IsFile
                ? Path.GetExtension(item.FileInfo?.Name ?? "").Trim('.').ToUpperInvariant()
                : keyRef != null ? "0x" + keyRef.Key.Type.ToString("X8") : "";
            // lbPrice is filled with the creator name from the store, or stays empty.
            lbPrice.Text = store_item?.Creator?.Name ?? "";
            imageBox1.Image = null;
            STATE_hasPreviewImage = false;
            layoutPreview.Visible = true;
        }

        private void ResetItemInfo()
        {
            store_item = null;
            prevItemPreviewData = null;
            STATE_hasPreviewImage = false;
            tbName.Text = "";
            tbDesc.Text = "";
            lbFileType.Text = "";
            lbPrice.Text = "";
            imageBox1.Image = null;
            swatchImageBox1.Invalidate();
        }

        private void swatchImageBox_Paint(object sender, PaintEventArgs e)
        {
            ItemPreview preview = prevItemPreviewData;
            // Paints only for a Colors swatch with a set color: the client area is shrunk by 2
            // pixels per side, filled, then outlined.
            if (preview != null && preview.SwatchImageType == ItemPreviewImageType.Colors && !preview.SwatchColor.IsEmpty)
            {
                var rect = ((Control)sender).ClientRectangle;
                rect.Inflate(-2, -2);
                using (var brush = new SolidBrush(preview.SwatchColor))
                    e.Graphics.FillRectangle(brush, rect);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
            }
        }

        /// <summary>
        /// Toggles between the file list and the CC info list, loading the info list on first show.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The info list is loaded on its first show only, while STATE_isInfoListLoaded is
            // unset.
            bool showInfo = !lvCCInfoList.Visible;
            if (showInfo && !STATE_isInfoListLoaded)
                LoadCCInfos();
            lvCCInfoList.Visible = showInfo;
            lvFileList.Visible = !showInfo;
            if (showInfo)
                lvCCInfoList.BringToFront();
            else
                lvFileList.BringToFront();
            linkDetails.Text = showInfo ? StringsLocale.CCFolders : StringsLocale.CCInfos;
        }

        private void btnXFolder_Click(object sender, EventArgs e)
        {
            BrowseFiles(true);
        }

        /// <summary>
        /// Edits the CC info store entry of the selected info row, then shows the new values.
        /// </summary>
        private void miEditCCInfo_Click(object sender, EventArgs e)
        {
            // Only the first selected row is edited.
            CCItem item = GetSelectedCCItems().FirstOrDefault();
            ResourceKeyRef keyRef = item?.ReferenceOLD ?? item?.Parent?.ReferenceOLD;
            if (keyRef == null)
                return;

            // An existing store entry is edited in place; otherwise a new one keyed by this
            // reference is made.
            CCItemInfo info = store_itemsNEW?[keyRef] as CCItemInfo ?? new CCItemInfo() { Key = keyRef };
            var dialog = new CCInfoEditorDialog()
            {
                Key = keyRef.Key,
                FileName = keyRef.Location,
                Name = info.Name,
                ObjectName = info.ObjectName,
                ObjectCategory = info.ObjectCategory,
                ObjectType = info.ObjectType,
                CollectionName = info.CollectionName,
                CreatorName = info.CreatorName,
                Creator = info.Creator,
                Urls = info.Homepages,
            };
            // Any result but OK leaves the entry unchanged.
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            info.Name = dialog.Name;
            info.ObjectName = dialog.ObjectName;
            info.ObjectCategory = dialog.ObjectCategory;
            info.ObjectType = dialog.ObjectType;
            info.CollectionName = dialog.CollectionName;
            info.Creator = dialog.Creator;
            info.Homepages = dialog.Urls;
            // The store is updated and saved before both info lists are rebuilt, so they show the
            // new values.
            CCXmlStore.Default.UpdateStore(info);
            CCXmlStore.Default.Save();

            AppendCCInfos();
            LoadCCInfos();
        }

        #endregion Item info
    }
}
