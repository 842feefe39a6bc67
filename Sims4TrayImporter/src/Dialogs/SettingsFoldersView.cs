/*
 * A settings page that keeps a list of custom search folders, reading and writing the
 * CustomSearchEnabled and CustomSearchFolders settings, where each stored entry is a path
 * optionally prefixed by a flag and '|'. LoadData and Cmd_AddItems_Click feed paths through
 * AddFolders, which parses them into FolderItem objects, keeps _folderItems sorted, runs
 * CheckConflicts to flag entries related to the game install or user mods folder or to another
 * entry, and only then creates the list rows. _folderItems and the rows of lvFolderList are kept
 * in step: each FolderItem holds its row in View and the row's Tag points back to it. The remove,
 * check box and conflict-cleanup handlers change both, mark the page dirty and call SaveData with
 * ParentView.AutoSaveEnabled, so ParentView must be set before any of them runs.
 */
namespace Sims4TrayImporter.Dialogs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Sims4.GameInfo;

    using Sims4TrayImporter.Helpers;
    using Sims4TrayImporter.Properties;

    using PathCompareHelpers                        = Sims4TrayImporter.Helpers.PathCompareHelpers;
    using Point                                     = System.Drawing.Point;
    using SelectFolderDialog                        = SeldaZa.Windows.Forms.SelectFolderDialog;

    [SettingsPage(SettingsPageId.Folders, 2)]
    internal class SettingsFoldersView : SettingsPageView
    {
        /// <summary>
        /// Installs a sorter on column 0 in ascending order, so every later lvFolderList.Sort()
        /// orders rows by their path text without regard to case.
        /// </summary>
        public SettingsFoldersView()
        {
            InitializeComponent();

            lvColumnSorter  = new(){ SortColumn = 0, Order = SortOrder.Ascending };

            lvFolderList.ListViewItemSorter = lvColumnSorter;
            lvFolderList.ContextMenu        = menuFolderItems;
        }

        /// <summary>
        /// Use this overload for a working page: the add, remove, check box and conflict handlers
        /// all read ParentView.AutoSaveEnabled.
        /// </summary>
        public SettingsFoldersView(SettingsForm parentView) : this()
        {
            ParentView = parentView;
        }

        #region Members

        #region Sorters

        /// <summary>
        /// This class is an implementation of the 'IComparer' interface.
        /// </summary>
        public class ListViewColumnSorter : IComparer
        {
            /// <summary>
            /// Specifies the column to be sorted
            /// </summary>
            private int              ColumnToSort;
            /// <summary>
            /// Specifies the order in which to sort (i.e. 'Ascending').
            /// </summary>
            private SortOrder        OrderOfSort;
            /// <summary>
            /// Case insensitive comparer object
            /// </summary>
            private CaseInsensitiveComparer         ObjectCompare;

            /// <summary>
            /// Class constructor.  Initializes various elements
            /// </summary>
            public ListViewColumnSorter()
            {
                // Initialize the column to be sorted.
                ColumnToSort    = 0;

                // Initialize the sort order.
                OrderOfSort     = SortOrder.None;

                // Initialize the CaseInsensitiveComparer object
                ObjectCompare   = new();
            }

            /// <summary>
            /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
            /// </summary>
            /// <param name="x">First object to be compared.</param>
            /// <param name="y">Second object to be compared.</param>
            /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'.</returns>
            public int Compare(object x, object y)
            {
                // Cast the objects to be compared to ListViewItem objects
                
                ListViewItem listviewX   = (ListViewItem)x;
                // Both casts throw InvalidCastException if anything other than a ListViewItem is
                // passed.
                ListViewItem listviewY   = (ListViewItem)y;

                // Compare the two items
                int compareResult       = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

                // Calculate the correct return value based on the object comparison
                if (OrderOfSort == SortOrder.Ascending)
                {
                    // Ascending sort is selected, return normal result of compare operation
                    return compareResult;
                }
                
                // Any other order, including the constructor's default of None, falls through and
                // reports every pair as equal.
                if (OrderOfSort == SortOrder.Descending)
                {
                    // Descending sort is selected, return negative result of compare operation
                    return (-compareResult);
                }
                
                {
                    // Return '0' to indicate they are equal
                    return 0;
                }
            }

            /// <summary>
            /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
            /// </summary>
            public int SortColumn
            {
                set
                {
                    // No range check is made; Compare uses the value directly as a SubItems index,
                    // so it must be below each item's subitem count.
                    ColumnToSort = value;
                }
                get
                {
                    return ColumnToSort;
                }
            }
            
            /// <summary>
            /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
            /// </summary>
            public SortOrder Order
            {
                set
                {
                    OrderOfSort = value;
                }
                get
                {
                    return OrderOfSort;
                }
            }
        }

        #endregion

        /// <summary>
        /// One configured folder entry, paired with an optional list row. Equality and ordering
        /// both use the path with ordinal case-insensitive comparison, so "C:\Mods" and "c:\mods"
        /// count as the same entry. Until CreateView runs, Enabled and Selected live only in
        /// fields; after it, their getters read the row, so check box clicks made in the list reach
        /// SaveData.
        /// </summary>
        private class FolderItem : IComparable<FolderItem>, IComparable, IDisposable
        {
            /// <summary>
            /// The getter copies the row's Checked into _enabled before returning it, and the
            /// setter writes both, so the field and the row agree after either call.
            /// </summary>
            public bool  Enabled
            {
                get
                {
                    if (View != null)
                    {
                        _enabled    = View.Checked;
                    }

                    return _enabled;
                }
                set
                {
                    _enabled        = value;

                    if (View != null)
                    {
                        View.Checked    = value;
                    }
                }
            }
            
            /// <summary>
            /// Works like Enabled, tracking the row's selection instead of its check box.
            /// </summary>
            public bool  Selected
            {
                get
                {
                    if (View != null)
                    {
                        _selected   = View.Selected;
                    }

                    return _selected;
                }
                set
                {
                    _selected       = value;

                    if (View != null)
                    {
                        View.Selected   = value;
                    }
                }
            }

            public string  Path
            {
                get { return _path; }
            }

            /// <summary>
            /// Only a real change touches the row. ResetStyle first clears any earlier colour, so
            /// going from Game back to None restores the default text colour; a non-zero state then
            /// gets its colour from GetColor. The check box is left as it is.
            /// </summary>
            public FolderItemState  State
            {
                get
                {
                    return _state;
                }
                set
                {
                    if (value != _state)
                    {
                        _state          = value;

                        if (_view != null)
                        {
                            _view.SubItems[0].ResetStyle();

                            if (_state > FolderItemState.None)
                            {
                                _view.ForeColor = GetColor(_state);
                            }

                            _view.IndentCount = _indent * 14;
                        }
                    }
                }
            }
            
            /// <summary>
            /// A row is indented 14 units per level, so Indent 2 gives an IndentCount of 28. The
            /// row is updated only when the value changes.
            /// </summary>
            public int  Indent
            {
                get
                {
                    return _indent;
                }
                set
                {
                    if (value != _indent)
                    {
                        _indent         = value;

                        if (_view != null)
                        {
                            _view.IndentCount = _indent * 14;
                        }
                    }
                }
            }

            /// <summary>
            /// Null until CreateView is called, and again after Dispose.
            /// </summary>
            public ListViewItem View
            {
                get { return _view; }
            }



            /// <summary>
            /// _enabled and _selected hold the values while no row exists; once a row exists the
            /// getters overwrite them from it.
            /// </summary>
            private bool                    _enabled;
            private bool                    _selected;
            private readonly string         _path;
            private FolderItemState         _state;
            private ListViewItem            _view;
            private int                     _indent;



            /// <summary>
            /// Enabled is set through its property, but with no row yet only the field changes;
            /// State starts at None and Indent at 0.
            /// </summary>
            public FolderItem(bool enabled, string path)
            {
                Enabled     = enabled;
                _path       = path;
            }

            /// <summary>
            /// Game is tested first, so an entry flagged both Game and Item is shown red; Item
            /// alone gives grey text, and None gives the default colour.
            /// </summary>
            private static Color GetColor(FolderItemState state)
            {
                if ((state & FolderItemState.Game) == FolderItemState.Game)
                {
                    return Color.Red;
                }
                else if ((state & FolderItemState.Item) == FolderItemState.Item)
                {
                    return SystemColors.GrayText;
                }
                else
                {
                    return Control.DefaultForeColor;
                }
            }

            /// <summary>
            /// Name holds the path for Cmd_OpenItems_Click, and Tag lets removal find the entry
            /// from its row. A flagged entry is created unchecked even if enabled, and because
            /// Enabled then reads the row, it reports false from then on.
            /// </summary>
            public ListViewItem CreateView()
            {
                _view   = new(_path)
                {
                    Name        = _path,
                    Checked     = _enabled && _state == FolderItemState.None,
                    Selected    = _selected,
                    IndentCount = _indent * 14,
                    Tag         = this,
                };

                if (_state > FolderItemState.None)
                {
                    _view.ForeColor = GetColor(_state);
                }
                
                return _view;
            }

            /// <summary>
            /// A non-FolderItem argument becomes null and sorts before this item.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo(obj as FolderItem);
            }

            /// <summary>
            /// A null item sorts first (this item compares as greater); otherwise paths compare by
            /// ordinal value ignoring case.
            /// </summary>
            public int CompareTo(FolderItem other)
            {
                if (other == null)
                {
                    return 1;
                }

                return StringComparer.OrdinalIgnoreCase.Compare(_path, other._path);
            }

            public override bool Equals(object obj)
            {
                var item    = obj as FolderItem;

                return item != null && StringComparer.OrdinalIgnoreCase.Equals(_path, item._path);
            }

            public override int GetHashCode()
            {
                return unchecked((Path ?? string.Empty).GetHashCode());
            }

            /// <summary>
            /// Only drops the reference to the row; the row stays in whatever list view holds it.
            /// </summary>
            public void Dispose()
            {
                if (_view != null)
                {
                    _view       = null;
                }
            }

            /// <summary>
            /// An enabled "C:\Mods" gives "1|C:\Mods"; AddFolders accepts this form as well as the
            /// bare path SaveData writes.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0}|{1}", _enabled ? "1" : "0", _path ?? "");
            }
        }

        /// <summary>
        /// Game marks an entry that ComparePathRelation relates to the game install root or user
        /// mods folder; Item marks an entry related to an earlier entry in the sorted list. Both
        /// flags can be set at once.
        /// </summary>
        [Flags]
        private enum FolderItemState
        {
            None            = 0,

            Game            = 0x01,
            Item            = 0x02,
        }


        private ListViewColumnSorter            lvColumnSorter;
        /// <summary>
        /// Null when the list is empty; AddFolders re-sorts it after every addition, and
        /// CheckConflicts relies on that order.
        /// </summary>
        private List<FolderItem>                _folderItems;

        /// <summary>
        /// Created on the first add and reused, so its SelectedPaths from the last pick carry over
        /// to the next.
        /// </summary>
        private SelectFolderDialog              dlg;

        #endregion

        #region Private Methods

        /// <summary>
        /// Update texts in controls
        /// </summary>
        private void UpdateLocale()
        {
            // Replaces the designer's fixed texts with localized strings; runs from OnLoad.
            lbDesc.Text                     = StringsLocale.Settings_Folders_Desc;
            ckAllowCustoms.Text             = StringsLocale.Settings_Folders_Enabled;
            lkConflicts.Text                = StringsLocale.Cmd_RemoveConflicts;

            btnAdd.Text                     = StringsLocale.Cmd_Add;
            btnRemove.Text                  = StringsLocale.Cmd_Remove;

            columnHeader1.Text              = StringsLocale.Column_FilePath;

            miFolderAdd.Text                = StringsLocale.Cmd_Add;
            miFolderRemove.Text             = StringsLocale.Cmd_Remove;
            miFolderOpen.Text               = StringsLocale.Cmd_OpenFolder;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// SizeChanged is hooked here, and StretchColumn runs once at once so the column fits
        /// before any resize.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            UpdateLocale();

            lvFolderList.SizeChanged    += new EventHandler(LvFolderList_SizeChanged);

            StretchColumn();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns at once if the page is already Loaded. Missing settings default to enabled and
        /// no folders. clearItems is true, so the row the designer adds is always removed, and any
        /// existing list is replaced.
        /// </summary>
        public override void LoadData(bool runPlaceholder = false)
        {
            if ((States & SettingsPageViewState.Loaded) != 0)
            {
                return;
            }

            _ = Settings.Default.TryGetValue("CustomSearchEnabled", out bool isEnabled, true);
            _ = Settings.Default.TryGetValue("CustomSearchFolders", out StringCollection customSearchFolders, null);

            ckAllowCustoms.Checked          = isEnabled;

            AddFolders(customSearchFolders?.OfType<string>()?.ToArray(), false, true);
        }

        /// <summary>
        /// Does nothing unless the caller allows saving, the page is dirty and no save is in
        /// progress. Enabled entries are stored as the bare path and disabled ones with a "0|"
        /// prefix, so a disabled "C:\Mods" is stored as "0|C:\Mods".
        /// </summary>
        public override void SaveData(bool allowSave = false)
        {
            if (!allowSave || !IsDirty || (States & SettingsPageViewState.Saving) != 0)
            {
                return;
            }

            States                             |= SettingsPageViewState.Saving;

            // save

            var folders                     = _folderItems?.Select(k => (!k.Enabled ? "0|" : "") + k.Path);

            // With no entries, the enable flag is stored as false whatever the check box shows,
            // and the folder list as null.
            if (folders != null && folders.Any())
            {
                Settings.Default.CustomSearchEnabled    = ckAllowCustoms.Checked;

                var collection                          = new StringCollection();
                                                          collection.AddRange(folders.ToArray());

                Settings.Default.CustomSearchFolders    = collection;
            }
            else
            {
                Settings.Default.CustomSearchEnabled    = false;
                Settings.Default.CustomSearchFolders    = null;
            }

            // Saving is cleared before Saved is set, so a later call is not blocked by the guard
            // above.
            States                             &= ~SettingsPageViewState.Saving;
            States                             |= SettingsPageViewState.Saved;

            IsDirty                             = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Expects folders sorted by path, so entries related to a parent directly follow it. The
        /// first pass resets every entry and flags those related to the game or user mods folder;
        /// the second flags and indents entries related to an earlier one. With resetChecked,
        /// flagged entries are unchecked. Returns true when any entry was flagged in either pass.
        /// </summary>
        private bool CheckConflicts(IList<FolderItem> folders, bool resetChecked = true)
        {
            bool            found               = false;


            var game                            = GameInstallation.InstallDirRoot;
            var user                            = GameInstallation.UserDataModsDir;
            var items                           = new List<FolderItem>(folders);

            /* First update rows that check current game and user data folder. */

            for (var i = 0; i < items.Count; i++)
            {
                // Going through the State and Indent setters also clears colour and indent on rows
                // that already exist.
                var folder                      = items[i];
                          folder.State          = FolderItemState.None;
                          folder.Indent         = 0;

                // A blank game or user path is skipped, so when neither is known only the second
                // pass can flag entries.
                if ((!string.IsNullOrWhiteSpace(game) && PathCompareHelpers.ComparePathRelation(game, folder.Path, out _)) ||
                    (!string.IsNullOrWhiteSpace(user) && PathCompareHelpers.ComparePathRelation(user, folder.Path, out _)))
                {
                    folder.State               |= FolderItemState.Game;

                    if (resetChecked)
                    {
                        folder.Enabled          = false;
                    }
                    
                    found                       = true;
                }
            }

            /* Then update rows that relates to previous rows. */

            for (var i = 0; i < items.Count; i++)
            {
                var parent                      = items[i];

                for (var k = (i      + 1); k < items.Count; k++)
                {
                    var child                   = items[k];

                    // FolderItem overrides Equals but not ==, so this is reference equality and
                    // skips only the same object listed twice.
                    if (child            == parent)
                    {
                        continue;
                    }

                    // The parent path goes first. Scanning for this parent stops at the first
                    // unrelated entry. Example: with sorted P, Q, R, S where Q and R relate to P,
                    // R relates to Q and S relates to nothing, i=0 sets Q and R to indent 1 and
                    // stops at S, and i=1 raises R to indent 2.
                    if (!PathCompareHelpers.ComparePathRelation(parent.Path, child.Path, out _))
                    {
                        break;
                    }

                    child.State                |= FolderItemState.Item;

                    // An entry under a Game-flagged parent keeps its check here; it is still
                    // marked Item and indented.
                    if (resetChecked && (parent.State & FolderItemState.Game) == 0)
                    {
                        child.Enabled           = false;
                    }

                    child.Indent                = parent.Indent + 1;
                    
                    found                       = true;
                }
            }
            
            return found;
        }

        /// <summary>
        /// Each entry is "path" or "flag|path", split at the first '|' only. An entry is enabled
        /// when it has no bar or its flag is exactly "1", so "0|C:\A" and "x|C:\A" are both
        /// disabled. Returns true only if at least one new entry was added.
        /// </summary>
        private bool AddFolders(IList<string> folders, bool select = false, bool clearItems = false)
        {
            lvFolderList.BeginUpdate();

            var count       = 0;

            if (clearItems)
            {
                // With clearItems set, a non-empty list is dropped here and rebuilt below only if
                // there are folders to add.
                if (_folderItems != null && _folderItems.Count > 0)
                {
                    _folderItems    = null;
                }

                lvFolderList.Items.Clear();
            }

            if (folders != null && folders.Count > 0)
            {
                // Clears the old selection, so only entries named in this call end up selected.
                lvFolderList.SelectedIndices.Clear();

                if (_folderItems == null) { _folderItems    = new(folders.Count); }

                var newItems                = new List<FolderItem>(folders.Count);

                foreach (var folderPath in folders)
                {
                    var strings     = folderPath.Split(new[] { '|' }, 2);
                    var length      = strings.Length; if (length > 2) { length = 2; }

                    // Entries whose path part is blank, such as "1|", are skipped. Trailing
                    // slashes are trimmed, so "C:\A\" matches an existing "C:\A".
                    if ((length      > 0) && !string.IsNullOrWhiteSpace(strings[length - 1]))
                    {
                        var item    = new FolderItem(length == 1 || strings[0] == "1", strings[length - 1].TrimEnd('\\', '/')) { Selected = select };

                        if (!_folderItems.Contains(item))
                        {
                            newItems.Add(item);
                        }
                        else if (select)
                        {
                            // A path already in the list is not added again, but with select set
                            // its existing row is selected.
                            _ = _folderItems.Find(k => k.Equals(item)).Selected    = select;
                        }
                    }
                }

                if (newItems.Count > 0)
                {
                    // CheckConflicts runs on the re-sorted list before CreateView, so new rows
                    // start with their state, colour, indent and check already set.
                    newItems.Sort();

                    _folderItems.AddRange(newItems);
                    _folderItems.Sort();

                    panelConflicts.Visible  = CheckConflicts(_folderItems);

                    lvFolderList.Items.AddRange(newItems.Select(item => item.CreateView()).ToArray());
                    // Rows are sorted for display; removal finds each entry through the row's Tag.
                    lvFolderList.Sort();
                }

                count       = newItems.Count;
            }

            lvFolderList.EndUpdate();

            return count > 0;
        }

        /// <summary>
        /// The column width is the list width minus the vertical scroll bar and a border allowance.
        /// Example: a 464-pixel Fixed3D list with a 17-pixel scroll bar gives 464 - 17 - 5 = 442.
        /// </summary>
        private void StretchColumn()
        {
            var space   = 0;

            if (lvFolderList.BorderStyle == BorderStyle.FixedSingle)
            {
                space   = 2;
            }
            else if (lvFolderList.BorderStyle == BorderStyle.Fixed3D)
            {
                space   = 5;
            }

            columnHeader1.Width = (lvFolderList.Width - SystemInformation.VerticalScrollBarWidth - space);
        }

        #endregion

        #region Event Handlers

        private void LvFolderList_SizeChanged(object sender, EventArgs e)
        {
            StretchColumn();
        }

        /// <summary>
        /// Ignored while the page is loading; otherwise Remove is enabled only while a row is
        /// selected.
        /// </summary>
        private void LvFolderList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((States & SettingsPageViewState.Loading) == 0)
            {
                btnRemove.Enabled   = lvFolderList.SelectedIndices.Count > 0;
            }
        }

        /// <summary>
        /// Only marks the page dirty; unlike the other handlers it does not call SaveData.
        /// </summary>
        private void LvFolderList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if ((States & SettingsPageViewState.Loading) == 0)
            {
                IsDirty     = true;
            }
        }

        /// <summary>
        /// Shared by the Add button and the Add menu item. After a pick of several paths, the next
        /// browse starts in the parent folder of SelectedPath. The page is marked dirty and saved
        /// only when at least one new folder was added.
        /// </summary>
        private void Cmd_AddItems_Click(object sender, EventArgs e)
        {
            dlg ??= new()
            {
                Multiselect = true,
            };

            if (dlg.SelectedPaths.Length                 > 1)
            {
                dlg.InitialDirectory    = System.IO.Path.GetDirectoryName(dlg.SelectedPath);
            }

            if (dlg.ShowDialog(this)     == DialogResult.OK && AddFolders(dlg.SelectedPaths, true))
            {
                IsDirty     = true;

                SaveData(ParentView.AutoSaveEnabled);
            }

            // The start folder is cleared after each use, so it applies only to the one browse
            // that follows a multi-path pick.
            if (!string.IsNullOrWhiteSpace(dlg.InitialDirectory))
            {
                dlg.InitialDirectory    = "";
            }
        }

        private void Cmd_RemoveItems_Click(object sender, EventArgs e)
        {
            if (lvFolderList.Items.Count > 0)
            {
                lvFolderList.BeginUpdate();

                // When every row is selected, the whole list and the conflicts panel are cleared
                // in one step.
                if (lvFolderList.Items.Count == lvFolderList.SelectedIndices.Count)
                {
                    _folderItems   = null;
                    lvFolderList.Items.Clear();
                    panelConflicts.Visible  = false;
                }
                else
                {
                    var sc              = lvFolderList.SelectedIndices.Count;

                    // Selected indices are walked from last to first, so each removal leaves the
                    // indices still to be removed unchanged.
                    while (sc-- > 0)
                    {
                        var index       = lvFolderList.SelectedIndices[sc];
                        var item        = (FolderItem)lvFolderList.Items[index].Tag;

                        // Removes the row from the list view, and the entry from _folderItems by
                        // case-insensitive path equality.
                        item.View.Remove();
                        _folderItems.Remove(item);
                    }
                }

                lvFolderList.EndUpdate();
                
                IsDirty     = true;

                SaveData(ParentView.AutoSaveEnabled);
            }
        }

        /// <summary>
        /// Passes the Name of each selected row, which CreateView set to its path, to FileBrowser.
        /// </summary>
        private void Cmd_OpenItems_Click(object sender, EventArgs e)
        {
            new FileBrowser(lvFolderList.SelectedItems.OfType<ListViewItem>().Select(k => k.Name)?.ToArray()).BrowseFolders(true);
        }

        /// <summary>
        /// Add is always available; Remove, the separator and Open appear only when at least one
        /// row is selected.
        /// </summary>
        private void MenuFolderItems_Popup(object sender, EventArgs e)
        {
            var hasItems    = (lvFolderList.SelectedIndices.Count > 0);

            miFolderRemove.Enabled = hasItems;
            miSeparator.Visible    = hasItems;
            miFolderOpen.Enabled   =
            miFolderOpen.Visible   = hasItems;
        }

        /// <summary>
        /// Ignored while loading; otherwise a change marks the page dirty and saves when auto-save
        /// is on.
        /// </summary>
        private void CkAllowCustoms_CheckedChanged(object sender, EventArgs e)
        {
            if ((States & SettingsPageViewState.Loading) == SettingsPageViewState.Loading) { return; }

            IsDirty     = true;

            SaveData(ParentView.AutoSaveEnabled);
        }

        /// <summary>
        /// Two backward removal passes. The first drops every Game-flagged entry; if any went, the
        /// flags are recomputed without unchecking. The second drops every entry still flagged.
        /// Example: with G (Game), H (Game and Item), X (None) and Y (Item, related to X), the
        /// first pass removes G and H, the recheck still flags Y, and the second pass removes it,
        /// leaving X.
        /// </summary>
        private void LkConflicts_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lvFolderList.BeginUpdate();

            // Needs a non-null list. The link can only be clicked while panelConflicts is shown,
            // which CheckConflicts allows only for a populated list.
            var lastCount   = _folderItems.Count;
            var counter     = _folderItems.Count;

            while (counter-- > 0)
            {
                if ((_folderItems[counter].State & FolderItemState.Game) != 0)
                {
                    // View is null for an entry that never got a row, so the row removal is
                    // skipped for it.
                    _folderItems[counter].View?.Remove();
                    _folderItems.RemoveAt(counter);
                }
            }

            if (lastCount   != _folderItems.Count)
            {
                _ = CheckConflicts(_folderItems, false);
            }

            counter         = _folderItems.Count;

            while (counter-- > 0)
            {
                if (_folderItems[counter].State != FolderItemState.None)
                {
                    _folderItems[counter].View?.Remove();
                    _folderItems.RemoveAt(counter);
                }
            }

            panelConflicts.Visible = CheckConflicts(_folderItems, false);

            lvFolderList.EndUpdate();

            IsDirty     = true;
            
            SaveData(ParentView.AutoSaveEnabled);
        }

        #endregion

        #region Generated Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components                 = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Dummy Folder (C:\\The Sims 4)");
            this.lvFolderList               = new SeldaZa.Windows.Forms.ListViewAeroNew();
            this.columnHeader1              = new System.Windows.Forms.ColumnHeader();
            this.itemSizeHelper             = new System.Windows.Forms.ImageList(this.components);
            this.flowLayout1                = new System.Windows.Forms.FlowLayoutPanel();
            this.lbDesc                     = new System.Windows.Forms.Label();
            this.btnAdd                     = new System.Windows.Forms.Button();
            this.btnRemove                  = new System.Windows.Forms.Button();
            this.ckAllowCustoms             = new System.Windows.Forms.CheckBox();
            this.flowLayout2                = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1          = new System.Windows.Forms.TableLayoutPanel();
            this.panelConflicts             = new System.Windows.Forms.FlowLayoutPanel();
            this.iconConflicts              = new SeldaZa.Windows.Forms.ImageBox();
            this.lkConflicts                = new System.Windows.Forms.LinkLabelv3();
            this.menuFolderItems            = new System.Windows.Forms.ContextMenu();
            this.miFolderAdd                = new System.Windows.Forms.MenuItem();
            this.miFolderRemove             = new System.Windows.Forms.MenuItem();
            this.miSeparator                = new System.Windows.Forms.MenuItem();
            this.miFolderOpen               = new System.Windows.Forms.MenuItem();
            this.panel1                     = new System.Windows.Forms.Panel();
            this.flowLayout1.SuspendLayout();
            this.flowLayout2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelConflicts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconConflicts)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvFolderList
            // 
            this.lvFolderList.CheckBoxes                                        = true;
            this.lvFolderList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvFolderList.Dock                                              = System.Windows.Forms.DockStyle.Fill;
            this.lvFolderList.HeaderStyle                                       = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFolderList.HideHorizontalScrollBar                           = true;
            listViewItem2.Checked                                               = true;
            listViewItem2.StateImageIndex                                       = 1;
            this.lvFolderList.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem2});
            this.lvFolderList.LabelWrap                                         = false;
            this.lvFolderList.Location                                          = new System.Drawing.Point(6, 0);
            this.lvFolderList.Margin                                            = new System.Windows.Forms.Padding(0);
            this.lvFolderList.Name                                              = "lvFolderList";
            this.lvFolderList.Size                                              = new System.Drawing.Size(464, 278);
            this.lvFolderList.SmallImageList                                    = this.itemSizeHelper;
            this.lvFolderList.TabIndex                                          = 1;
            this.lvFolderList.View                                              = System.Windows.Forms.View.Details;
            this.lvFolderList.ItemChecked                                       += new System.Windows.Forms.ItemCheckedEventHandler(this.LvFolderList_ItemChecked);
            this.lvFolderList.SelectedIndexChanged                              += new System.EventHandler(this.LvFolderList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text                         = "Location";
            this.columnHeader1.Width                        = 455;
            // 
            // itemSizeHelper
            // 
            this.itemSizeHelper.ColorDepth                  = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.itemSizeHelper.ImageSize                   = new System.Drawing.Size(1, 21);
            this.itemSizeHelper.TransparentColor            = System.Drawing.Color.Transparent;
            // 
            // flowLayout1
            // 
            this.flowLayout1.AutoSize                       = true;
            this.flowLayout1.AutoSizeMode                   = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayout1.Controls.Add(this.lbDesc);
            this.flowLayout1.Dock                           = System.Windows.Forms.DockStyle.Top;
            this.flowLayout1.FlowDirection                  = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayout1.Location                       = new System.Drawing.Point(0, 0);
            this.flowLayout1.Name                           = "flowLayout1";
            this.flowLayout1.Padding                        = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.flowLayout1.Size                           = new System.Drawing.Size(476, 25);
            this.flowLayout1.TabIndex                       = 2;
            this.flowLayout1.WrapContents                   = false;
            // 
            // lbDesc
            // 
            this.lbDesc.AutoSize                            = true;
            this.lbDesc.ForeColor                           = System.Drawing.SystemColors.GrayText;
            this.lbDesc.Location                            = new System.Drawing.Point(3, 3);
            this.lbDesc.Margin                              = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lbDesc.Name                                = "lbDesc";
            this.lbDesc.Padding                             = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.lbDesc.Size                                = new System.Drawing.Size(441, 19);
            this.lbDesc.TabIndex                            = 1;
            this.lbDesc.Text                                = "Custom folders can be used to track back original files that were merged in your Mods folder.";
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor                              = System.Windows.Forms.AnchorStyles.Left;
            this.btnAdd.Location                            = new System.Drawing.Point(6, 6);
            this.btnAdd.Margin                              = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.btnAdd.Name                                = "btnAdd";
            this.btnAdd.Size                                = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex                            = 0;
            this.btnAdd.Text                                = "Add";
            this.btnAdd.UseVisualStyleBackColor             = true;
            this.btnAdd.Click                               += new System.EventHandler(this.Cmd_AddItems_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor                           = System.Windows.Forms.AnchorStyles.Left;
            this.btnRemove.Enabled                          = false;
            this.btnRemove.Location                         = new System.Drawing.Point(84, 6);
            this.btnRemove.Margin                           = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnRemove.Name                             = "btnRemove";
            this.btnRemove.Size                             = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex                         = 1;
            this.btnRemove.Text                             = "Remove";
            this.btnRemove.UseVisualStyleBackColor          = true;
            this.btnRemove.Click                            += new System.EventHandler(this.Cmd_RemoveItems_Click);
            // 
            // ckAllowCustoms
            // 
            this.ckAllowCustoms.AutoSize                    = true;
            this.ckAllowCustoms.Checked                     = true;
            this.ckAllowCustoms.CheckState                  = System.Windows.Forms.CheckState.Checked;
            this.ckAllowCustoms.Location                    = new System.Drawing.Point(6, 3);
            this.ckAllowCustoms.Margin                      = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.ckAllowCustoms.Name                        = "ckAllowCustoms";
            this.ckAllowCustoms.Size                        = new System.Drawing.Size(274, 17);
            this.ckAllowCustoms.TabIndex                    = 0;
            this.ckAllowCustoms.Text                        = "Allow custom folders while tracking custom contents.";
            this.ckAllowCustoms.UseVisualStyleBackColor     = true;
            this.ckAllowCustoms.CheckedChanged              += new System.EventHandler(this.CkAllowCustoms_CheckedChanged);
            // 
            // flowLayout2
            // 
            this.flowLayout2.AutoSize                       = true;
            this.flowLayout2.AutoSizeMode                   = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayout2.Controls.Add(this.ckAllowCustoms);
            this.flowLayout2.Dock                           = System.Windows.Forms.DockStyle.Top;
            this.flowLayout2.FlowDirection                  = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayout2.Location                       = new System.Drawing.Point(0, 25);
            this.flowLayout2.Name                           = "flowLayout2";
            this.flowLayout2.Padding                        = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.flowLayout2.Size                           = new System.Drawing.Size(476, 26);
            this.flowLayout2.TabIndex                       = 3;
            this.flowLayout2.WrapContents                   = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize                 = true;
            this.tableLayoutPanel1.AutoSizeMode             = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount              = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.btnRemove, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnAdd, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelConflicts, 2, 0);
            this.tableLayoutPanel1.Dock                     = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location                 = new System.Drawing.Point(0, 51);
            this.tableLayoutPanel1.Name                     = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding                  = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.tableLayoutPanel1.RowCount                 = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size                     = new System.Drawing.Size(476, 35);
            this.tableLayoutPanel1.TabIndex                 = 4;
            // 
            // panelConflicts
            // 
            this.panelConflicts.Anchor                      = System.Windows.Forms.AnchorStyles.Left;
            this.panelConflicts.AutoSize                    = true;
            this.panelConflicts.AutoSizeMode                = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelConflicts.Controls.Add(this.iconConflicts);
            this.panelConflicts.Controls.Add(this.lkConflicts);
            this.panelConflicts.Location                    = new System.Drawing.Point(162, 10);
            this.panelConflicts.Margin                      = new System.Windows.Forms.Padding(0);
            this.panelConflicts.Name                        = "panelConflicts";
            this.panelConflicts.Padding                     = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panelConflicts.Size                        = new System.Drawing.Size(152, 15);
            this.panelConflicts.TabIndex                    = 4;
            this.panelConflicts.Visible                     = false;
            this.panelConflicts.WrapContents                = false;
            // 
            // iconConflicts
            // 
            this.iconConflicts.Anchor                       = System.Windows.Forms.AnchorStyles.Left;
            this.iconConflicts.Image                        = global::Sims4TrayImporter.Properties.Resources.exclamation4;
            this.iconConflicts.Location                     = new System.Drawing.Point(3, 0);
            this.iconConflicts.Margin                       = new System.Windows.Forms.Padding(0);
            this.iconConflicts.Name                         = "iconConflicts";
            this.iconConflicts.RenderQuality.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
            this.iconConflicts.RenderQuality.GlobalQuality  = SeldaZa.Windows.Forms.ImageBoxRenderOptionsQuality.HighSpeedPixelOffset;
            this.iconConflicts.RenderQuality.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            this.iconConflicts.RenderQuality.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
            this.iconConflicts.Size                         = new System.Drawing.Size(15, 15);
            // 
            // lkConflicts
            // 
            this.lkConflicts.Anchor                         = System.Windows.Forms.AnchorStyles.Left;
            this.lkConflicts.AutoSize                       = true;
            this.lkConflicts.LinkBehavior                   = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lkConflicts.Location                       = new System.Drawing.Point(18, 1);
            this.lkConflicts.Margin                         = new System.Windows.Forms.Padding(0);
            this.lkConflicts.Name                           = "lkConflicts";
            this.lkConflicts.Size                           = new System.Drawing.Size(134, 13);
            this.lkConflicts.TabIndex                       = 3;
            this.lkConflicts.TabStop                        = true;
            this.lkConflicts.Text                           = "Remove conflictling entries";
            this.lkConflicts.UseMnemonic                    = false;
            this.lkConflicts.LinkClicked                    += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LkConflicts_LinkClicked);
            // 
            // menuFolderItems
            // 
            this.menuFolderItems.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miFolderAdd,
            this.miFolderRemove,
            this.miSeparator,
            this.miFolderOpen});
            this.menuFolderItems.Popup                      += new System.EventHandler(this.MenuFolderItems_Popup);
            // 
            // miFolderAdd
            // 
            this.miFolderAdd.Index                          = 0;
            this.miFolderAdd.ShowShortcut                   = false;
            this.miFolderAdd.Text                           = "Add";
            this.miFolderAdd.Click                          += new System.EventHandler(this.Cmd_AddItems_Click);
            // 
            // miFolderRemove
            // 
            this.miFolderRemove.Index                       = 1;
            this.miFolderRemove.ShowShortcut                = false;
            this.miFolderRemove.Text                        = "Remove";
            this.miFolderRemove.Click                       += new System.EventHandler(this.Cmd_RemoveItems_Click);
            // 
            // miSeparator
            // 
            this.miSeparator.Index                          = 2;
            this.miSeparator.ShowShortcut                   = false;
            this.miSeparator.Text                           = "-";
            this.miSeparator.Visible                        = false;
            // 
            // miFolderOpen
            // 
            this.miFolderOpen.Index                         = 3;
            this.miFolderOpen.ShowShortcut                  = false;
            this.miFolderOpen.Text                          = "Open";
            this.miFolderOpen.Visible                       = false;
            this.miFolderOpen.Click                         += new System.EventHandler(this.Cmd_OpenItems_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lvFolderList);
            this.panel1.Dock                                = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location                            = new System.Drawing.Point(0, 86);
            this.panel1.Name                                = "panel1";
            this.panel1.Padding                             = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.panel1.Size                                = new System.Drawing.Size(476, 278);
            this.panel1.TabIndex                            = 1;
            // 
            // SettingsFoldersView
            // 
            this.AutoScaleDimensions                        = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode                              = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.flowLayout2);
            this.Controls.Add(this.flowLayout1);
            this.Name                                       = "SettingsFoldersView";
            this.Size                                       = new System.Drawing.Size(476, 364);
            this.flowLayout1.ResumeLayout(false);
            this.flowLayout1.PerformLayout();
            this.flowLayout2.ResumeLayout(false);
            this.flowLayout2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelConflicts.ResumeLayout(false);
            this.panelConflicts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconConflicts)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Check box list of folder rows. Each row's Tag holds its FolderItem and its Name holds
        /// the path.
        /// </summary>
        private SeldaZa.Windows.Forms.ListViewAeroNew lvFolderList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.FlowLayoutPanel flowLayout1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.CheckBox ckAllowCustoms;
        private System.Windows.Forms.FlowLayoutPanel flowLayout2;
        private System.Windows.Forms.Label lbDesc;
        /// <summary>
        /// Its 1-by-21 images are used as the list's SmallImageList, which makes each row at least
        /// 21 pixels tall.
        /// </summary>
        private System.Windows.Forms.ImageList itemSizeHelper;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private SeldaZa.Windows.Forms.ImageBox iconConflicts;
        private System.Windows.Forms.LinkLabelv3 lkConflicts;
        /// <summary>
        /// Visible only when the last CheckConflicts call found a flagged entry; holds the link
        /// that removes conflicting entries.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel panelConflicts;
        /// <summary>
        /// Attached to the list in the constructor; its Popup handler sets which items show.
        /// </summary>
        private System.Windows.Forms.ContextMenu menuFolderItems;
        private System.Windows.Forms.MenuItem miFolderAdd;
        private System.Windows.Forms.MenuItem miFolderRemove;
        /// <summary>
        /// Shown only when a selection makes the Open item visible.
        /// </summary>
        private System.Windows.Forms.MenuItem miSeparator;
        private System.Windows.Forms.MenuItem miFolderOpen;
        private System.Windows.Forms.Panel panel1;

        #endregion
    }
}
