/*
 * Finds package files in the game, Mods and user-chosen folders that share resource keys, and
 * shows them in a ListView drawn as an expandable tree grouped into broken files, clones, modified
 * copies, overrides and conflicts. btnFind_Click awaits ScanDuplicatesAsync, which runs
 * ScanDuplicates on a worker thread: CCTracker4 supplies the duplicate references,
 * ScanDuplicates_PART2 filters them, builds TreeGridItemEx nodes and compares files by header and
 * index bytes and by key sets, and the finished collection goes back through Invoke to
 * RefreshView. The ScanResult kept in _scanResult lets filter changes rebuild the tree through
 * ApplyFilters without a rescan, while _prevItems carries expansion state from one tree to the
 * next. Rows are inserted and removed as their Checked state, which stands for expanded, changes,
 * and _checkedEventDisabledCount mutes changes made by code. Dialog size, column widths, folder
 * choices and favourite resource types are read from and written to application settings.
 */
using Sims4.GameData.PackageHelper;
using Sims4.GameInfo;
using Sims4.GameData;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.Properties;
using System;
using System.IO;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Sims4TrayImporter.CCTracking;
using SeldaZa.Drawing;
using SeldaZa.IO;
using SeldaZa.Windows.Forms;
using ResourceKey = DRASANEX.Sims4.Network.ResourceKeys.ResourceKey;

namespace Sims4TrayImporter.Dialogs.Controls
{
    internal partial class FindConflictsForm : Form
    {
        #region Members

        #region Context Menu
        /// <summary>
        /// Created and wired in CreateContextMenu. Commands_Click tells these items apart by
        /// reference, while ExpandCommands_Click switches on the Name given to each.
        /// </summary>
        private ContextMenu contextMenu;
        private MenuItem commandExpandAll;
        private MenuItem commandCollapseAll;
        private MenuItem separator1;
        private MenuItem commandExpandAllExcept;
        private MenuItem commandCollapseAllExcept;
        private MenuItem separator2;
        private MenuItem commandBrowse;
        private MenuItem commandOpen;
        private MenuItem separator3;
        private MenuItem commandCopyName;
        private MenuItem commandCopyPath;
        private MenuItem separator4;
        private MenuItem commandMoveFilesTo;
        private MenuItem commandDelete;
        /// <summary>
        /// Filled on the first popup with the four expand and collapse commands and their two
        /// separators, so ContextMenu_Popup can hide the disabled ones in a single loop.
        /// </summary>
        private MenuItem[] expandMenuItems;
        #endregion

        private const int MAX_PATH = 259;

        /// <summary>
        /// Filters as chosen in the UI. Being a struct, it is copied into each scan call, so the
        /// worker reads a snapshot. Only AllResTypes is written back to this field by a full scan.
        /// </summary>
        private ScanFilters _scanFilters;
        /// <summary>
        /// Set by every close attempt that is not already cancelled. From then on
        /// gridView_ItemChecked ignores toggles, and btnFind_Click closes the form once a deferred
        /// run ends.
        /// </summary>
        private bool _closeRequested;
        /// <summary>
        /// _stateRun is true while a scan or refilter is awaited. It turns Find into a cancel
        /// button and blocks sorting. _stateCancelling keeps OnFormClosing refusing to close until
        /// that run has unwound.
        /// </summary>
        private bool _stateRun, _stateCancelling;
        /// <summary>
        /// Counts runs still inside their try block. Controls disabled at run start are re-enabled
        /// only when it drops to zero, and a negative value is clamped back to zero.
        /// </summary>
        private int _stateRunCounter;
        /// <summary>
        /// UTC start time of the last full scan that finished without failure or cancellation.
        /// btnExport_Click uses it to name the suggested CSV file.
        /// </summary>
        private Nullable<DateTime> _lastScan;
        /// <summary>
        /// Replaced at the start of every run. CancelAsync cancels whichever source is current, and
        /// the finishing code checks this same field to tell a cancelled run from a completed one.
        /// </summary>
        private CancellationTokenSource _sourceToken;
        /// <summary>
        /// Null until the first full scan completes. While it is null the filter handlers only
        /// store their changes; once it is set they call ApplyFilters.
        /// </summary>
        private ScanResult _scanResult;

        /// <summary>
        /// _prevItems keeps the tree whose expansion state is restored after a refilter.
        /// </summary>
        private TreeGridItemCollection _items;              // current collection
        private TreeGridItemCollection _prevItems;          // previous collection

        /// <summary>
        /// Created on first use by Bold, SemiBold, Italic and Monospace, then reused for every
        /// later row.
        /// </summary>
        private Font _bold, _semibold, _italic, _monospace;

        /// <summary>
        /// Static, so the persisted settings string is parsed only once per process. Later
        /// instances reuse the arrays below, which OnFormClosing also replaces with the closing
        /// form's layout.
        /// </summary>
        private static bool persistImported;
        private static int[] persistDialogSize;
        private static int[] persistColumnWidths;
        private static bool[] persistOriginSelections;

        /// <summary>
        /// Status-cell markers. SetMarker appends them to the seventh cell as comma-separated
        /// entries, and the broken-file group writes stringError or stringTooLong there directly.
        /// </summary>
        readonly string stringCopy = StringsLocale.MarkCopy;
        readonly string stringModified = StringsLocale.MarkModified;
        readonly string stringOverride = StringsLocale.MarkOverride;
        readonly string stringError = StringsLocale.MarkError;
        readonly string stringTooLong = StringsLocale.MarkPathTooLong;
        readonly string stringTranslation = StringsLocale.MarkTranslation;
        /// <summary>
        /// Indexed by PriorityHint for the priority cell. The location, modified and size cells use
        /// entry 2 for the winning row, entry 3 for other file rows and entry 0 for the rest.
        /// </summary>
        Color[] priorityColors = new Color[] { Color.FromArgb(-1564), Color.FromArgb(-11676), Color.FromArgb(-398168), Color.FromArgb(-2876) };

        /// <summary>
        /// These caches are keyed by FileSource. They are rebuilt on each full scan and used from
        /// the worker thread.
        /// </summary>
        private Dictionary<FileSource, FileSignature> signatureCrc;
        /// <summary>
        /// Key-set hash per file from ComputeKeysHash. CompareResources treats a missing entry and
        /// a stored 0 alike, as not yet computed.
        /// </summary>
        private Dictionary<FileSource, ulong> printCrc;
        private Dictionary<FileSource, Sims4.GameData.PackageHelper.ResourceKey[]> printKeys;
        /// <summary>
        /// Sorted key arrays from ExtractKeys. CompareResources reads a file's array from here
        /// before opening the package.
        /// </summary>
        private Dictionary<FileSource, ResKey[]> printKeys2;

        /// <summary>
        /// Header bytes and index record bytes of one package, with a 32-bit hash over both.
        /// CompareRecords reads these to test two packages for identical structure, and a crc of 0
        /// stands for no hash.
        /// </summary>
        struct FileSignature
        {
            public uint crc;
            public byte[] header, records;
        }

        struct ScanFilters
        {
            /// <summary>
            /// True only in the copy that a full scan passes on, so key types are gathered into
            /// typelist only then.
            /// </summary>
            public bool UpdateAllResTypes;
            /// <summary>
            /// Null or empty means no file filter. A single entry without a path separator matches
            /// as a substring of file names, and other entries must equal full paths.
            /// </summary>
            public string[] SelectedFiles;
            /// <summary>
            /// Types seen during the last full scan. The filter dialog offers these as the full
            /// list.
            /// </summary>
            public uint[] AllResTypes;
            /// <summary>
            /// Added to the fixed type exclusions in ScanDuplicates_PART2.
            /// </summary>
            public uint[] IgnoreResTypes;
            /// <summary>
            /// Favourite types with their check state. OnLoad turns the unchecked ones into
            /// IgnoreResTypes, and ExportFavorites saves them to settings.
            /// </summary>
            public CheckedItem[] Favorites;
            /// <summary>
            /// When non-empty, RemoveNonVisibleFiles keeps only files whose every type is in this
            /// list.
            /// </summary>
            public uint[] OnlyWithResTypes;
        }

        /// <summary>
        /// Besides the scan data, this records the filters used to build the shown tree, which
        /// ApplyFiltersCheck compares against.
        /// </summary>
        private class ScanResult
        {
            /// <summary>
            /// Packages the tracker could not read. They fill the broken group, and a file filter
            /// narrows them too.
            /// </summary>
            public List<FileSource> BrokenFile;
            /// <summary>
            /// Scan references, each carrying under Duplicates the references in other files that
            /// share its key.
            /// </summary>
            public IEnumerable<ResourceKeyRef> Items;
            /// <summary>
            /// Filter values used for the tree last built from this result. ApplyFiltersCheck
            /// compares them with the current filters to skip needless rebuilds.
            /// </summary>
            public string[] FilterSelectedFiles;
            public uint[] FilterIgnoreResTypes;
            public uint[] OnlyWithResTypes;

            public ScanResult()
            {
            }

            /// <summary>
            /// The filter fields stay null until a build finishes, and ApplyFiltersCheck treats
            /// null as empty.
            /// </summary>
            public ScanResult(IEnumerable<ResourceKeyRef> items, List<FileSource> brokenFiles)
            {
                Items = items;
                BrokenFile = brokenFiles;
            }
        }

        /// <summary>
        /// The fields are filled by reading the first 16 bytes of a package index entry straight
        /// into this struct in ExtractKeys. Keep exactly four 32-bit fields in the order type,
        /// group, instance_hi, instance_lo. Reordering, resizing or adding a field would misread
        /// every entry.
        /// </summary>
        struct ResKey : IEquatable<ResKey>
        {
            public uint type;
            public uint group;
            public uint instance_hi;
            public uint instance_lo;

            /// <summary>
            /// Splits the 64-bit instance into halves, for example 0x0000000100000002 gives
            /// instance_hi 1 and instance_lo 2.
            /// </summary>
            public ResKey(uint type, uint group, ulong instance)
            {
                this.type = type;
                this.group = group;
                instance_hi = (uint)(instance >> 32);
                instance_lo = (uint)instance;
            }

            public ResKey(uint type, uint group, uint instance_hi, uint instance_lo)
            {
                this.type = type;
                this.group = group;
                this.instance_hi = instance_hi;
                this.instance_lo = instance_lo;
            }

            /// <summary>
            /// Any argument that is not a ResKey, null included, compares unequal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is ResKey)
                {
                    ResKey r = (ResKey)obj;
                    return this.Equals(r);
                }
                return false;
            }

            public bool Equals(ResKey other)
            {
                return type == other.type && group == other.group && instance_hi == other.instance_hi && instance_lo == other.instance_lo;
            }

            public override int GetHashCode()
            {
                // The constant product overflows int, so it sits in unchecked() to compile. Each
                // field is then folded in, so keys that are equal under Equals always hash
                // equally.
                return (((unchecked(1559799463 * -1521134295) + type.GetHashCode()) * -1521134295 + group.GetHashCode()) * -1521134295 + instance_hi.GetHashCode()) * -1521134295 + instance_lo.GetHashCode();
            }

            /// <summary>
            /// CompareResources compares key array elements with !=, which comes here and checks
            /// all four fields.
            /// </summary>
            public static bool operator ==(ResKey left, ResKey right)
            {
                return left.Equals(right);
            }

            public static bool operator !=(ResKey left, ResKey right)
            {
                return !(left == right);
            }
        }

        /// <summary>
        /// Built once by CreateKeyComparer and shared by every ExtractKeys call.
        /// </summary>
        IComparer<ResKey> keys_Comparer;

        #endregion


        #region Constructor
        /// <summary>
        /// Find starts disabled when no game installation is found. The Others toggle and its Edit
        /// link follow the CustomSearchEnabled setting here, and OnLoad may override the toggle
        /// from the persisted Paths entry.
        /// </summary>
        public FindConflictsForm()
        {
            this.InitializeComponent();
            this.CreateContextMenu();
            this.CreateStateImages();

            // folderToggle_CheckedChanged recomputes this from the checked folders whenever a
            // toggle changes.
            btnFind.Enabled = GameInstallation.IsInstalled;

            UpdateLocale();

            var customSearchEnabled = ApplicationSettingsExtensions.GetValueOrDefault<bool>(Settings.Default, "CustomSearchEnabled");

            folderCustomsToggle.Checked = customSearchEnabled;
            lkEditFolders.Enabled = customSearchEnabled;
        }

        /// <summary>
        /// Replaces designer texts with localized strings. The two legend labels have every comma
        /// or period removed from their strings.
        /// </summary>
        private void UpdateLocale()
        {
            this.Text = StringsLocale.FindConflicts;

            lbIntro.Text = StringsLocale.DlgConflicts_Intro;
            btnFind.Text = StringsLocale.Cmd_Find;
            btnExportToCSV.Text = StringsLocale.Cmd_Export;

            folderGameToggle.Text = StringsLocale.Folder_Game;
            folderModsToggle.Text = StringsLocale.Folder_Mods;
            folderCustomsToggle.Text = StringsLocale.Folder_Customs2;
            lkEditFolders.Text = StringsLocale.Cmd_Edit;

            lbBoldDesc.Text = StringsLocale.Bold_desc2.Replace(",", "");
            lbItalicDesc.Text = StringsLocale.Italic_desc2.Replace(".", "");

            colName.Text = StringsLocale.Column_FileName;
            colType.Text = StringsLocale.Column_Type;
            colModified.Text = StringsLocale.Column_DateModified;
            colLocation.Text = StringsLocale.Column_FilePath;
            colSize.Text = StringsLocale.Column_FileSize;
            colPriority.Text = StringsLocale.Column_Priority;
            colStatus.Text = StringsLocale.Column_Status;

            lbNoticeMessage.Text = StringsLocale.DlgConflicts_Notice2;
            lkResetCache.Text = StringsLocale.Cmd_ResetCache;

            lbState.Text = StringsLocale.Ready;
        }
        /// <summary>
        /// In safe mode no setting is read, so size, column widths, folder choices and favourites
        /// keep their designer or constructor values.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!AppSettings.Default.SafeMode)
            {
                if (!persistImported)
                {
                    try
                    {
                        // The saved string is parsed once per process into static fields shared by
                        // all instances of this form. The trailing ';' produces a one-part entry,
                        // which the length check skips.
                        var bag = ApplicationSettingsExtensions.GetValueOrDefault<string>(Settings.Default, "FormFindConflicts_Persists", null)?.Split(new char[] { ';' }).Select(k => k.Split(new char[] { '=' })).ToArray();
                        // bag is null when the setting is missing. Each pair must split into
                        // exactly two parts on '=' or it is ignored, so "A=B=C" is skipped.
                        if (bag != null)
                        {
                            for (int i = 0; i < bag.Length; ++i)
                            {
                                if (bag[i] != null && bag[i].Length == 2)
                                {
                                    try
                                    {
                                        switch (bag[i][0])
                                        {
                                            case "DialogSize":
                                                // int.Parse throws on a non-numeric part. The inner
                                                // catch then leaves this field as it was and moves
                                                // on to the next pair.
                                                persistDialogSize = bag[i][1].Split(new char[] { ',' }).Select(k => int.Parse(k)).ToArray();
                                                break;

                                            case "ColWidths":
                                                persistColumnWidths = bag[i][1].Split(new char[] { ',' }).Select(k => int.Parse(k)).ToArray();
                                                break;

                                            case "Paths":
                                                // Any value other than "n" counts as checked.
                                                persistOriginSelections = bag[i][1].Split(new char[] { ',' }).Select(k => k != "n").ToArray();
                                                break;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Set even when parsing fails, so later instances in this process do not
                        // parse a bad string again.
                        persistImported = true;
                    }
                }

                // Only a pair of numbers is applied, as client width and height.
                if (persistDialogSize != null && persistDialogSize.Length == 2)
                    this.ClientSize = new Size(persistDialogSize[0], persistDialogSize[1]);

                // Widths are restored only when the saved count matches the current column count.
                // They are looked up by display position.
                if (persistColumnWidths != null && persistColumnWidths.Length == gridView.Columns.Count)
                {
                    gridView.SuspendLayout();
                    try
                    {
                        for (int i = 0; i < gridView.Columns.Count; ++i)
                            gridView.Columns[i].Width = persistColumnWidths[gridView.Columns[i].DisplayIndex];
                    }
                    catch
                    {
                        gridView.EndUpdate();
                    }
                }

                // Exactly three values are needed, in the order game, Mods, others. Setting
                // Checked fires folderToggle_CheckedChanged, which updates Find and the Edit link.
                if (persistOriginSelections?.Length == 3)
                {
                    folderGameToggle.Checked = persistOriginSelections[0];
                    folderModsToggle.Checked = persistOriginSelections[1];
                    folderCustomsToggle.Checked = persistOriginSelections[2];
                }

                try
                {
                    // A failure leaves Favorites null, so no ignored types are derived below.
                    _scanFilters.Favorites = ImportFavorites();
                }
                catch
                {
                }
            }

            // Unchecked favourite types become ignored types.
            if (_scanFilters.Favorites?.Length > 0)
                _scanFilters.IgnoreResTypes = _scanFilters.Favorites.Where(k => !k.IsChecked).Select(k => k.Value).ToArray();

            // Lets the filter box show that type filters are active before any scan has run.
            if (_scanFilters.IgnoreResTypes?.Length > 0 || _scanFilters.OnlyWithResTypes?.Length > 0)
            {
                filterBox1.HasFilters = true;
            }
        }
        /// <summary>
        /// Show() does not apply CenterParent to a modeless form, so centring is done here.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (!this.Modal)
            {
                switch (this.StartPosition)
                {
                    case FormStartPosition.CenterParent:
                        {
                            if (this.Owner == null)
                                this.CenterToScreen();
                            else
                                this.CenterToParent();
                        }
                        break;

                    case FormStartPosition.CenterScreen: this.CenterToScreen(); break;
                }
            }
        }
        #endregion


        #region ContextMenu
        /// <summary>
        /// The Open label names the configured package viewer, or a placeholder when none is set.
        /// It is fixed here, so a later change to that setting shows only on a new form.
        /// </summary>
        private void CreateContextMenu()
        {
            var packageViewer = Helpers.PackageViewerPathInfo.FromPath(ApplicationSettingsExtensions.GetValueOrDefault<string>(Settings.Default, "PackageViewer_Path", ""));
            var packageViewerTitle = !string.IsNullOrWhiteSpace(packageViewer?.name) ? packageViewer.name : "<Package Viewer>";

            this.contextMenu = new ContextMenu(new MenuItem[]
            {
                this.commandExpandAll = new MenuItem(StringsLocale.Cmd_ExpandAll, ExpandCommands_Click) { Name = "miExpandAll" },
                this.commandCollapseAll = new MenuItem(StringsLocale.Cmd_CollapseAll, ExpandCommands_Click) { Name = "miCollapseAll" },
                this.separator1 = new MenuItem("-"),
                this.commandExpandAllExcept = new MenuItem(StringsLocale.Cmd_ExpandOthers, ExpandCommands_Click) { Name = "miExpandAllExcept" },
                this.commandCollapseAllExcept = new MenuItem(StringsLocale.Cmd_CollapseOthers, ExpandCommands_Click) { Name = "miCollapseAllExcept" },
                this.separator2 = new MenuItem("-"),
                this.commandBrowse = new MenuItem(StringsLocale.Cmd_OpenContainingFolder, Commands_Click) { Name = "miBrowse" },
                this.commandOpen = new MenuItem(string.Format(StringsLocale.Cmd_OpenWithX, packageViewerTitle), Commands_Click) { Name = "miOpen" },
                this.separator3 = new MenuItem("-"),
                this.commandCopyName = new MenuItem(StringsLocale.Cmd_Copy, Commands_Click) { Name = "miCopyName" },
                this.commandCopyPath = new MenuItem(StringsLocale.Cmd_CopyPath, Commands_Click) { Name = "miCopyPath" },
                this.separator4 = new MenuItem("-"),
                this.commandMoveFilesTo = new MenuItem(StringsLocale.Cmd_MoveToFolder, Commands_Click) { Name = "miMoveFilesTo" },
                this.commandDelete = new MenuItem(StringsLocale.Cmd_MoveToRecycleBin, Commands_Click) { Name = "miDelete" },
            });

            // The popup handler refreshes enabled and visible states from the current selection
            // each time the menu opens.
            this.contextMenu.Popup += ContextMenu_Popup;
            this.gridView.ContextMenu = this.contextMenu;
        }
        /// <summary>
        /// Expand and collapse commands are hidden rather than greyed when they do not apply. A
        /// separator is shown only if a command next to it is.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            // The focused row's node. The except commands exclude it, and they stay disabled when
            // there is none.
            var fItem = this.gridView.FocusedItem?.Tag as TreeGridItemEx;
            var items = this.gridView.SelectedItems.OfType<ListViewItem>().Select(k => k.Tag as TreeGridItemEx);
            // sels are nodes with any Tag, which Copy needs. files are those whose Tag is a
            // FileSource, which the browse, open, path, move and delete commands need. Key rows
            // carry a ResourceKey and group rows no Tag, so neither counts as a file.
            var sels = items.Where(k => k.Tag != null);
            var files = sels.Select(k => k.Tag).OfType<FileSource>();

            // expand
            var visible = items.Any();

            // Expand All stays offered while the item or any of its children is still collapsed.
            this.commandExpandAll.Enabled = visible && items.Any(k => k.IsExpandable && k.Count > 0 && (!k.IsExpanded || k.Children.Where(o => o.IsExpandable && k.Count > 0).Any(o => !o.IsExpanded)));
            this.commandCollapseAll.Enabled = visible && items.Any(k => k.IsExpandable && k.IsExpanded && k.Count > 0);
            this.commandExpandAllExcept.Enabled = fItem != null && visible && items.Any(k => k != fItem && k.IsExpandable && !k.IsExpanded && k.Count > 0);
            this.commandCollapseAllExcept.Enabled = fItem != null && visible && items.Any(k => k != fItem && k.IsExpandable && k.IsExpanded && k.Count > 0);

            if (this.expandMenuItems == null)
                this.expandMenuItems = new MenuItem[]
                    {
                        this.commandExpandAll,
                        this.commandCollapseAll,
                        this.separator1,
                        this.commandExpandAllExcept,
                        this.commandCollapseAllExcept,
                        this.separator2,
                    };

            foreach (var miex in this.expandMenuItems)
            {
                // Separators are skipped here and set just below from their neighbours.
                if (miex.Text == "-")
                    continue;
                miex.Visible = miex.Enabled;
            }

            this.separator1.Visible = this.commandExpandAll.Visible || this.commandCollapseAll.Visible;
            this.separator2.Visible = this.commandExpandAllExcept.Visible || this.commandCollapseAllExcept.Visible;

            // Any selected row carrying a FileSource enables the file commands.
            var y_file = files.Any();

            this.commandBrowse.Enabled = y_file;
            this.commandOpen.Enabled = y_file;
            this.commandCopyName.Enabled = sels.Any();
            this.commandCopyPath.Enabled = y_file;
            this.commandMoveFilesTo.Enabled = y_file;

            // Deleting also needs the CanDeleteFiles setting, which reads as false when absent.
            if (this.commandDelete != null)
                this.commandDelete.Enabled = y_file && ApplicationSettingsExtensions.GetValueOrDefault<bool>(Settings.Default, "CanDeleteFiles", false);
        }


        /// <summary>
        /// Acts on the selected items and their direct children. The focused item is left alone for
        /// the "except" commands.
        /// </summary>
        private void ExpandCommands_Click(object sender, EventArgs e)
        {
            var fItem = this.gridView.FocusedItem?.Tag as TreeGridItemEx;
            var items = this.gridView.SelectedItems.OfType<ListViewItem>().Select(k => k.Tag as TreeGridItemEx);
            var expand = false;
            TreeGridItemEx ignoreItem = null;
            IEnumerable<TreeGridItemEx> procItems;

            // The Name set in CreateContextMenu picks the action. An unknown name returns before
            // the list is touched.
            switch ((sender as MenuItem).Name)
            {
                case "miExpandAll":
                    expand = true;
                    procItems = items.Where(k => k.IsExpandable && k.Count > 0);
                    break;

                case "miCollapseAll":
                    procItems = items.Where(k => k.IsExpandable && k.Count > 0);
                    break;

                case "miExpandAllExcept":
                    expand = true;
                    ignoreItem = fItem;
                    procItems = items.Where(k => k != fItem && k.IsExpandable && k.Count > 0);
                    break;

                case "miCollapseAllExcept":
                    ignoreItem = fItem;
                    procItems = items.Where(k => k != fItem && k.IsExpandable && k.Count > 0);
                    break;

                default:
                    return;
            }

            // EndUpdate sits outside the try, so it runs even after the empty catch has absorbed
            // an error.
            this.gridView.BeginUpdate();

            try
            {
                foreach (var item in procItems)
                {
                    // Only the node and its direct children change. Grandchildren keep their own
                    // expanded state.
                    if (item.IsExpandable && item.Count > 0 && item != ignoreItem)
                    {
                        item.IsExpanded = expand;
                        foreach (var child in item.Children)
                        {
                            if (child != ignoreItem && child.IsExpandable)
                            {
                                child.IsExpanded = expand;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            this.gridView.EndUpdate();
        }
        private void Commands_Click(object sender, EventArgs e)
        {
            var items = this.gridView.SelectedItems.OfType<ListViewItem>().Select(k => k.Tag as TreeGridItemEx);
            // items is a lazy query and never null, so the real test is whether anything is
            // selected.
            if (items == null || !items.Any())
                return;

            var mi = sender as MenuItem;
            if (mi == commandBrowse)
            {   // Open In Explorer
                // OfType drops group and key rows, so only rows carrying a FileSource reach the
                // file browser.
                BrowseFiles(items.Select(k => k.Tag).OfType<FileSource>().Select(k => k.FullName).ToArray());
                return;
            }
            if (mi == commandCopyName)
            {   // Copy To Clipboard
                // The first cell holds the file name or the key text, so this copies whatever the
                // Name column shows.
                CopyToClipboard(items.Select(k => k.Values?[0]).Where(k => k != null).ToArray());
                return;
            }
            if (mi == commandCopyPath)
            {   // Copy File Path To Clipboard
                CopyToClipboard(items.Select(k => k.Tag).OfType<FileSource>().Select(k => k.FullName).ToArray());
                return;
            }
            if (mi == commandOpen)
            {   // Open With S4Studio
                OpenWithS4Studio(items.Select(k => k.Tag).OfType<FileSource>().Select(k => k.FullName).ToArray());
                return;
            }
            if (mi == commandMoveFilesTo)
            {   // Move Files To Folder
                // Distinct avoids moving the same file twice when it appears in several rows.
                MoveFilesTo(items.Select(k => k.Tag).OfType<FileSource>().Select(k => k.FullName).Distinct().ToArray());
                return;
            }
            if (mi == commandDelete)
            {   // Move Files To Recycle Bin
                // The same distinct paths as the move command go to the recycle bin.
                global::SeldaZa.IOShell.FileOperations.MoveToRecycleBin(items.Select(k => k.Tag).OfType<FileSource>().Select(k => k.FullName).Distinct().ToArray());
                return;
            }
        }

        /// <summary>
        /// Paths past 259 characters, or flagged as long, are split by hand at the last separator
        /// instead of going through Path. With no separator the input comes back unchanged, and
        /// "C:\a\b.package" gives "C:\a".
        /// </summary>
        private static string GetDirectoryName(string path, bool isLongPath = false)
        {
            // Null and empty input fall through and come back unchanged.
            if (path?.Length > 0)
            {
                // The manual scan accepts both separator kinds, and a long path without any
                // separator is returned as given.
                if (isLongPath || path.Length > 259)
                {
                    int i = path.Length;
                    while (--i > -1)
                    {
                        if (path[i] == Path.DirectorySeparatorChar || path[i] == Path.AltDirectorySeparatorChar)
                            break;
                    }
                    if (i > -1)
                        return path.Substring(0, i);
                }
                else
                {
                    return Path.GetDirectoryName(path);
                }
            }
            return path;
        }
        /// <summary>
        /// Mirrors GetDirectoryName. "C:\a\b.package" gives "b.package", and a long path without a
        /// separator comes back unchanged. Null returns null.
        /// </summary>
        private static string GetFileName(string path, bool isLongPath = false)
        {
            if (path != null)
            {
                if (isLongPath || path.Length > 259)
                {
                    int i = path.Length;
                    while (--i > -1)
                    {
                        if (path[i] == Path.DirectorySeparatorChar || path[i] == Path.AltDirectorySeparatorChar)
                            break;
                    }
                    if (i > -1)
                        return path.Substring(i + 1);
                }
                else
                {
                    return Path.GetFileName(path);
                }
            }
            return path;
        }

        /// <summary>
        /// A null FileSource gives an empty string. Otherwise its long-path flag is passed on.
        /// </summary>
        private string GetShortPathName(FileSource fileSource)
        {
            if (fileSource != null)
            {
                return GetShortPathName(fileSource.FullName, fileSource.FileStates);
            }
            return "";
        }
        /// <summary>
        /// Returns "folder (parent)". With documents dir "D:\Docs\Game" and a file in
        /// "D:\Docs\Game\Mods\Sub", this gives "Sub (Game\Mods)". Outside that dir the parent is
        /// given in full.
        /// </summary>
        private string GetShortPathName(string filePath, FileStates fileStates)
        {
            if (filePath == null)
                return "";

            // The long-path flag makes every split below use the manual scan.
            var isLongPath = (fileStates & FileStates.LongPath) == FileStates.LongPath;
            var filePathDirName = GetDirectoryName(filePath, isLongPath);
            StringComparison filePathComparer = StringComparison.OrdinalIgnoreCase;
            if (string.IsNullOrWhiteSpace(filePathDirName))
                return "";

            // The documents dir is fetched on each call, so the display follows its current value.
            var documentsDir = GameInstallation.GetDocumentsDir();
            if (documentsDir.Length > 0)
            {
                string shortPathName = null;
                if (documentsDir.Length > 0 && filePathDirName.StartsWith(documentsDir, filePathComparer))
                {
                    // This is the length of the documents dir's parent including the separator, 8
                    // for "D:\Docs\Game", so the short path starts at the documents folder's own
                    // name.
                    var shortRootPathLen = documentsDir.Length - GetFileName(documentsDir, isLongPath).Length;
                    // The guard catches a documents dir with no parent part, for example "D:",
                    // where the length comes out at 2 or less. The full directory is then used
                    // instead.
                    shortPathName = shortRootPathLen > 2 ? filePathDirName.Substring(shortRootPathLen) : filePathDirName;
                }
                else
                {
                    shortPathName = filePathDirName;
                }
                if (!string.IsNullOrEmpty(shortPathName))
                    return $"{GetFileName(filePathDirName, isLongPath)} ({GetDirectoryName(shortPathName, isLongPath)})";
            }
            else
            {
                // Without a documents dir, "D:\Mods\Sub\x.package" shows as "Sub (D:\Mods)". A
                // directory with no parent, such as a drive root, is returned as it is.
                var dname = GetDirectoryName(filePathDirName, isLongPath);
                if (!string.IsNullOrWhiteSpace(dname))
                    return $"{GetFileName(filePathDirName, isLongPath)} ({GetDirectoryName(filePathDirName, isLongPath)})";
            }

            return filePathDirName;
        }

        /// <summary>
        /// Appends the count to the shared cell, so "Name" with 12 children becomes "Name (12)". A
        /// second call appends again.
        /// </summary>
        private void SetHeaderTextCounter(TreeGridItemEx item, int index, int count)
        {
            item.Values.SharedValues.Values[index] = $"{item.Values.SharedValues.Values[index] ?? ""} ({count})";
        }
        #endregion


        #region EventHandlers
        /// <summary>
        /// Find stays disabled and shows the cancelling text until the run's own cleanup restores
        /// it. The worker notices only at its next token check, so the step under way finishes
        /// first.
        /// </summary>
        private void CancelAsync()
        {
            _stateCancelling = true;
            this.btnFind.Enabled = false;
            this.btnFind.Text = StringsLocale.Cancelling;

            if (_sourceToken != null)
            {
                _sourceToken.Cancel();
            }
        }
        /// <summary>
        /// A second click while a scan runs becomes a cancel request rather than a new scan.
        /// </summary>
        private async void btnFind_Click(object sender, EventArgs e)
        {
            // While a run is active Find acts as Cancel, so this handler does not start a second
            // scan on top of one.
            if (_stateRun)
            {
                CancelAsync();
                return;
            }

            // The status label shows the animated wait image while the run lasts.
            this.lbState.Text = StringsLocale.Wait_NoDots;
            this.lbState.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this.lbState.Visible = true;
            this.lbLastScan.Visible = false;
            this.lbResult.Visible = false;
            this.btnExportToCSV.Enabled = false;

            // Each run gets a new source, so a cancel from an earlier run does not affect this
            // one.
            this._sourceToken = new CancellationTokenSource();

            var sw = new Stopwatch();
            var dt = DateTime.UtcNow;
            // A one-slot box lets the worker hand back the item count. It stays null if the run
            // ends early.
            var itemcount = new object[1];
            var scanFailed = false;

            try
            {
                // Cleared after the finally block, once the outcome has been shown.
                _stateRun = true;
                // The counter keeps folder and filter controls disabled until the last overlapping
                // run has finished.
                _stateRunCounter++;

                this.layoutFolders.Enabled = false;
                this.lkResetCache.Enabled = false;
                this.filterBox1.Enabled = false;

                // The spinner image is loaded on the first run and centred over the grid. A failed
                // load is swallowed and retried on the next run, since Image stays null.
                if (this.spinner.Image == null)
                {
                    try
                    {
                        this.spinner.Anchor = AnchorStyles.None;
                        this.spinner.BackColor = this.gridView.BackColor;
                        this.spinner.Image = Image.FromStream(Utility.GetManifestResource("Images", "loading.gif"));
                        var size = spinner.Image.Size;
                        this.spinner.Location = new Point(gridView.Left + (gridView.Width - size.Width) / 2,
                            gridView.Top + 22 + (gridView.Height - size.Height) / 2);
                    }
                    catch
                    {
                    }
                }
                this.spinner.Enabled = true;
                this.spinner.Visible = true;
                this.gridView.Enabled = false;

                // Pinning the current size keeps the button from shrinking when its text changes
                // to Cancel.
                this.btnFind.MinimumSize = this.btnFind.Size;
                this.btnFind.Text = StringsLocale.Cmd_Cancel;

                sw.Start();
                // The filters struct is copied and the folder sources read here on the UI thread,
                // so changes made while the worker runs do not affect this scan.
                await ScanDuplicatesAsync(_scanFilters, GetScanSources(), GetCommonRole(), itemcount, _sourceToken.Token);
            }
            catch (Exception ex)
            {
                scanFailed = true;
                // ScanDuplicatesAsync swallows cancellation, so only real failures reach here, and
                // a cancelled run leaves scanFailed false.
                Console.WriteLine(ex);
            }
            finally
            {
                sw.Stop();
                if (--_stateRunCounter <= 0)
                {
                    if (_stateRunCounter < 0)
                        _stateRunCounter = 0;
                    this.layoutFolders.Enabled = true;
                    this.lkResetCache.Enabled = true;
                    this.filterBox1.Enabled = true;
                }
            }

            // Results and the timestamp are only shown when the run was neither cancelled nor
            // failed.
            if (!scanFailed && !_sourceToken.IsCancellationRequested)
            {
                var ts = sw.Elapsed;
                this.lbLastScan.Text = string.Format(StringsLocale.ConflictTimestamp, dt);
                // The slot is null when the worker stopped before filling it, and that reads as 0.
                int item_count = (int)(itemcount[0] ?? 0);
                // The plural format is used only for more than one item, so 0 and 1 share the
                // singular one.
                this.lbResult.Text = string.Format(item_count > 1 ? StringsLocale.ConflictResult2 : StringsLocale.ConflictResult, item_count, ts.TotalSeconds);
                this.lbState.Text = StringsLocale.Done;
                this.lbState.DisplayStyle = ToolStripItemDisplayStyle.Text;
                this.lbState.Visible = false;
                this.lbLastScan.Visible = true;
                this.lbResult.Visible = true;

                // Only a successful full scan updates the timestamp used for export file names.
                _lastScan = dt;
                this.btnExportToCSV.Enabled = true;
            }
            else if (scanFailed)
            {
                // A failed run shows the error marker as plain text. A cancelled one takes neither
                // branch.
                this.lbState.Text = stringError;
                this.lbState.DisplayStyle = ToolStripItemDisplayStyle.Text;
            }

            _stateRun = false;
            _stateCancelling = false;

            this.spinner.Enabled = false;
            this.spinner.Visible = false;
            // The grid stays disabled after a run that left no rows.
            this.gridView.Enabled = this.gridView.Items.Count > 0;

            this.btnFind.Text = StringsLocale.Cmd_Find;
            this.btnFind.Enabled = true;

            // A close requested during the run was deferred. It is carried out here.
            if (_closeRequested)
                this.Close();
        }
        private void folderToggle_CheckedChanged(object sender, EventArgs e)
        {
            var scanSources = GetScanSources();
            // Find needs at least one source, and the game folder alone does not count.
            btnFind.Enabled = scanSources != 0 && scanSources != CCTracker4.ScanSources.Game;

            if (sender == folderCustomsToggle)
            {
                // The Edit link follows the Others toggle only, and the other toggles leave it
                // alone.
                this.lkEditFolders.Enabled = (scanSources & CCTracker4.ScanSources.Customs) == CCTracker4.ScanSources.Customs;
            }
        }

        /// <summary>
        /// Starts from Default and adds a flag for each checked toggle, so the result is Default
        /// when none is checked.
        /// </summary>
        private CCTracker4.ScanSources GetScanSources()
        {
            CCTracker4.ScanSources scanSources = CCTracker4.ScanSources.Default;
            if (folderGameToggle.Checked)
                scanSources |= CCTracker4.ScanSources.Game;
            if (folderModsToggle.Checked)
                scanSources |= CCTracker4.ScanSources.Mods;
            if (folderCustomsToggle.Checked)
                scanSources |= CCTracker4.ScanSources.Customs;

            return scanSources;
        }
        /// <summary>
        /// Every scan passes FileOrigin.Common to the tracker as the common role.
        /// </summary>
        private FileOrigin GetCommonRole()
        {
            return FileOrigin.Common;
        }

        /// <summary>
        /// A leading "1|" or "1," is stripped and duplicates are dropped ignoring case. Any
        /// exception, such as IndexOf on an entry shorter than two characters, yields an empty
        /// list.
        /// </summary>
        private static string[] GetCustomFolders()
        {
            try
            {
                if (ApplicationSettingsExtensions.GetValueOrDefault<bool>(Settings.Default, "CustomSearchEnabled"))
                {
                    // With entries "1|C:\CC", "0|C:\Old" and "C:\Extra", the result is "C:\CC" and
                    // "C:\Extra": the entry flagged with 0 is dropped, the prefix is cut from the
                    // flagged one, and the rest are sorted and deduplicated ignoring case.
                    var folders = Settings.Default.CustomSearchFolders?
                        .OfType<string>()
                        .Where(k => k.StartsWith("1|") || k.StartsWith("1,") || k.IndexOf('|', 0, 2) == -1 && k.IndexOf(',', 0, 2) == -1)
                        .Select(k => k.StartsWith("1|") || k.StartsWith("1,") ? k.Substring(2) : k)
                        .OrderBy(k => k)
                        .Distinct(StringComparer.OrdinalIgnoreCase);
                    if (folders != null && folders.Any())
                    {
                        return folders.ToArray();
                    }
                }
            }
            catch
            {
            }
            return Array.Empty<string>();
        }

        /// <summary>
        /// A single non-blank filter without a path separator matches as a substring of the file
        /// name. Any other filter must equal a full path. Both ignore case, and a ref also matches
        /// when one of its duplicates does.
        /// </summary>
        private IEnumerable<ResourceKeyRef> FilterResult(IEnumerable<ResourceKeyRef> references, string[] selectedFiles)
        {
            // selectedFiles must not be null. ScanDuplicates_PART2 calls this only with a
            // non-empty array.
            var osWin = Environment.OSVersion.Platform == PlatformID.Win32NT;
            // On Windows both slash kinds count as separators, elsewhere only '/'.
            bool isPathView = selectedFiles.Length == 1 && !string.IsNullOrWhiteSpace(selectedFiles[0]) &&
                !(osWin ? (selectedFiles[0].Contains('\\') || selectedFiles[0].Contains('/')) : selectedFiles[0].Contains('/'));
            if (selectedFiles.Length == 1)
            {
                if (string.IsNullOrWhiteSpace(selectedFiles[0]))
                    return references;
            }
            // Copying to a list enumerates the input once before the scan loops.
            var list = new List<ResourceKeyRef>(references);
            var results = new List<ResourceKeyRef>(32);
            var stringComparer = StringComparer.OrdinalIgnoreCase;
            if (isPathView)
            {
                for (int i = list.Count, ri = 0; ri < i; ++ri)
                {
                    // Name is the bare file name, so a filter such as "hair" matches
                    // "MyHair.package" anywhere in its name.
                    if (list[ri].FileSource.Name.IndexOf(selectedFiles[0], StringComparison.OrdinalIgnoreCase) != -1)
                        results.Add(list[ri]);
                    else if (list[ri].HasDuplicates)
                    {
                        var found = false;
                        foreach (var r in list[ri].Duplicates)
                        {
                            if (r.FileSource.Name.IndexOf(selectedFiles[0], StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            results.Add(list[ri]);
                        }
                    }
                }
                return results;
            }
            else
            {
                for (int i = list.Count, ri = 0; ri < i; ++ri)
                {
                    // A full-path filter matches only exact file paths, ignoring case, so a folder
                    // path selects nothing.
                    if (selectedFiles.Contains(list[ri].FileSource.FullName, stringComparer))
                        results.Add(list[ri]);
                    else if (list[ri].HasDuplicates)
                    {
                        var found = false;
                        foreach (var r in list[ri].Duplicates)
                        {
                            if (selectedFiles.Contains(r.FileSource.FullName, stringComparer))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            results.Add(list[ri]);
                        }
                    }
                }
                return results;
            }
        }
        /// <summary>
        /// Same rules as the reference overload, without duplicate lookups. The filtering branches
        /// return a new List and the blank-filter branch returns the input itself, which the caller
        /// casts back to List.
        /// </summary>
        private IEnumerable<FileSource> FilterResult(IEnumerable<FileSource> filesources, string[] selectedFiles)
        {
            var osWin = Environment.OSVersion.Platform == PlatformID.Win32NT;
            bool isPathView = selectedFiles.Length == 1 && !string.IsNullOrWhiteSpace(selectedFiles[0]) &&
                !(osWin ? (selectedFiles[0].Contains('\\') || selectedFiles[0].Contains('/')) : selectedFiles[0].Contains('/'));
            if (selectedFiles.Length == 1)
            {
                if (string.IsNullOrWhiteSpace(selectedFiles[0]))
                    return filesources;
            }
            var results = new List<FileSource>(32);
            if (isPathView)
            {
                foreach (var item in filesources)
                {
                    if (item.Name.IndexOf(selectedFiles[0], StringComparison.OrdinalIgnoreCase) != -1)
                        results.Add(item);
                }
                return results;
            }
            else
            {
                foreach (var item in filesources)
                {
                    if (selectedFiles.Contains(item.FullName, StringComparer.OrdinalIgnoreCase))
                        results.Add(item);
                }
                return results;
            }
        }

        /// <summary>
        /// Copies the expanded state from currentStateItems onto items, matching nodes by Name
        /// level by level. Subtrees that exist on only one side are skipped.
        /// </summary>
        private void RestoreState(TreeGridItemCollection items, TreeGridItemCollection currentStateItems)
        {
            // Nothing happens when either tree is missing or both are the same collection.
            if (items != currentStateItems && currentStateItems != null && items != null)
            {
                var previousStack = new Stack<TreeGridItemCollection>();
                previousStack.Push(currentStateItems);
                var currentStack = new Stack<TreeGridItemCollection>();
                currentStack.Push(items);
                while (previousStack.Count > 0 && currentStack.Count > 0)
                {
                    var previousItems = previousStack.Pop();
                    var currentItems = currentStack.Pop();
                    foreach (var current in currentItems)
                    {
                        // Non-expandable nodes and names missing from the old tree are skipped
                        // together with their whole subtree, which keeps its default expanded
                        // state.
                        if (current.IsExpandable && previousItems.TryGetValue(current.Name, out var previous))
                        {
                            current.IsExpanded = previous.IsExpanded;
                            previousStack.Push(previous.Children);
                            currentStack.Push(current.Children);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// With resetPrevious false, the tree being cleared is kept, or its expansion is copied
        /// into the kept one, so the next refresh can restore it. A full rescan passes true and
        /// forgets it.
        /// </summary>
        private void ClearView(bool resetPrevious)
        {
            try
            {
                // In virtual mode only the size is reset. Otherwise the rows are removed.
                this.gridView.BeginUpdate();
                if (this.gridView.VirtualMode)
                {
                    this.gridView.VirtualListSize = 0;
                }
                else
                {
                    this.gridView.Items.Clear();
                }
            }
            finally
            {
                this.gridView.EndUpdate();
            }
            if (!resetPrevious)
            {
                // The first refilter keeps the shown tree itself. Later ones copy the shown tree's
                // expansion into the kept tree, so expansion of nodes absent from recent trees is
                // still remembered.
                if (_prevItems == null)
                    _prevItems = _items;
                else
                    RestoreState(_prevItems, _items);
            }
            else
                _prevItems = null;
            // Left null until RefreshView stores the new tree. Sorting and CSV export read it.
            _items = null;
        }
        /// <summary>
        /// ItemChecked is suppressed while rows are built, because setting Checked on new rows
        /// would otherwise trigger CreateView again.
        /// </summary>
        private void RefreshView(TreeGridItemCollection items)
        {
            try
            {
                // Raised before BeginUpdate and lowered after EndUpdate, so no ItemChecked raised
                // inside rebuilds rows.
                this._checkedEventDisabledCount++;
                this.gridView.BeginUpdate();
                if (this.gridView.VirtualMode)
                {
                    // In virtual mode only the size is set, and neither sorting nor restored
                    // expansion applies.
                    this.gridView.VirtualListSize = items.Count;
                }
                else
                {
                    // Sorting and restoring expansion must come before CreateView, which only adds
                    // rows under nodes already marked expanded.
                    SortColumn(items);
                    RestoreState(items, _prevItems);
                    CreateView(items);
                }
            }
            finally
            {
                this.gridView.EndUpdate();
                this._checkedEventDisabledCount--;
            }
            // Stored only after the rows exist, so the next ClearView sees this tree as the one
            // shown.
            _items = items;
        }

        /// <summary>
        /// Runs on a worker thread. Touching the UI goes through Invoke, so the UI thread must not
        /// block waiting on this task, or the Invoke calls deadlock.
        /// </summary>
        private void ScanDuplicates(ScanFilters scanFilters, CCTracker4.ScanSources scanSources, FileOrigin commonRole, object[] itemcount, CancellationToken cancellationToken)
        {
            // The comparison caches are rebuilt only on a full scan. Refiltering reuses them, so
            // cached hashes carry over.
            signatureCrc = new Dictionary<FileSource, FileSignature>();
            printCrc = new Dictionary<FileSource, ulong>();
            printKeys = new Dictionary<FileSource, Sims4.GameData.PackageHelper.ResourceKey[]>();
            printKeys2 = new Dictionary<FileSource, ResKey[]>();

            // Invoke blocks the worker until the UI thread has cleared the list and forgotten the
            // previous tree.
            this.Invoke(new Action(() =>
            {
                ClearView(true);
            }));

            // Read on the worker thread from settings. An empty array turns custom search off.
            string[] customfolders = GetCustomFolders();
            var finder = new CCTracker4(false, false);
            try
            {
                finder.AllowCustomSearch = customfolders != null && customfolders.Length > 0;
                finder.CustomSearchFolders = customfolders;
            }
            catch
            {
            }

            List<FileSource> brokenFile;
            // brokenFile receives the packages the tracker could not read. The token is passed on
            // to the tracker as well.
            var scanResults = finder.ScanDuplicates(scanSources, commonRole, customfolders, null, out brokenFile, true, cancellationToken);
            // ThrowIfCancellationRequested throws OperationCanceledException, which
            // ScanDuplicatesAsync catches.
            if (cancellationToken.IsCancellationRequested) cancellationToken.ThrowIfCancellationRequested();
            var result = new ScanResult(scanResults, brokenFile);
            // scanFilters is a copy, so this flag is on only for this full scan. Only full scans
            // refresh the type list shown in the filter dialog.
            scanFilters.UpdateAllResTypes = true;
            // The typelist from this build becomes the new AllResTypes below.
            var final = ScanDuplicates_PART2(result, scanFilters, itemcount, cancellationToken);
            if (cancellationToken.IsCancellationRequested) cancellationToken.ThrowIfCancellationRequested();

            // The result is stored only after the build finishes. A cancelled scan throws above
            // and keeps the previous result.
            _scanResult = result;
            // These record the filters used, so ApplyFiltersCheck can later tell whether a rebuild
            // is needed.
            result.FilterSelectedFiles = scanFilters.SelectedFiles;
            result.FilterIgnoreResTypes = scanFilters.IgnoreResTypes;
            result.OnlyWithResTypes = scanFilters.OnlyWithResTypes;
            // Written to the field rather than the copy, from the worker thread, so the filter
            // dialog sees the new type list.
            _scanFilters.AllResTypes = final.types.ToArray();

            // The whole tree is built on the worker. Only adding rows runs on the UI thread.
            this.Invoke(new Action<TreeGridItemCollection>(items =>
            {
                RefreshView(items);
            }), final.items);
        }
        /// <summary>
        /// Refilter path: the stored ScanResult and the comparison caches are reused, and
        /// ClearView(false) keeps expansion state. UpdateAllResTypes stays false in this copy, so
        /// AllResTypes keeps the full scan's list.
        /// </summary>
        private void ScanDuplicates(ScanResult scanResult, ScanFilters scanFilters, object[] itemcount, CancellationToken cancellationToken)
        {
            this.Invoke(new Action(() =>
            {
                ClearView(false);
            }));

            var final = ScanDuplicates_PART2(scanResult, scanFilters, itemcount, cancellationToken);
            if (cancellationToken.IsCancellationRequested) cancellationToken.ThrowIfCancellationRequested();
            // The ScanResult here is the stored _scanResult object, so these writes update its
            // recorded filters in place.
            scanResult.FilterSelectedFiles = scanFilters.SelectedFiles;
            scanResult.FilterIgnoreResTypes = scanFilters.IgnoreResTypes;
            scanResult.OnlyWithResTypes = scanFilters.OnlyWithResTypes;

            this.Invoke(new Action<TreeGridItemCollection>(items =>
            {
                RefreshView(items);
            }), final.items);
        }

        /// <summary>
        /// Cancellation ends the task quietly. The caller checks the token to decide whether to
        /// show results.
        /// </summary>
        private async Task ScanDuplicatesAsync(ScanFilters scanFilters, CCTracker4.ScanSources scanSources, FileOrigin commonRole, object[] itemcount, CancellationToken cancellationToken)
        {
            try
            {
                // Passing the token to Task.Run also cancels the task before it starts if
                // cancellation came first.
                await Task.Run(() => ScanDuplicates(scanFilters, scanSources, commonRole, itemcount, cancellationToken), cancellationToken);
            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// Refilter counterpart of the method above, with the same quiet cancellation.
        /// </summary>
        private async Task ScanDuplicatesAsync(ScanResult scanResult, ScanFilters scanFilters, object[] itemcount, CancellationToken cancellationToken)
        {
            try
            {
                await Task.Run(() => ScanDuplicates(scanResult, scanFilters, itemcount, cancellationToken), cancellationToken);
            }
            catch (OperationCanceledException) { }
        }


        /// <summary>
        /// Builds the whole result tree off the UI thread from a finished scan. Filtering applies
        /// the file filter, then the type exclusions, then the only-with types.
        /// </summary>
        private FinalResult ScanDuplicates_PART2(ScanResult scanResult, ScanFilters filters, object[] itemcount, CancellationToken cancellationToken)
        {
            // The filtered broken list is held only in this local, so the ScanResult keeps the
            // full one for later refilters.
            List<FileSource> brokenFile = scanResult.BrokenFile;
            IEnumerable<ResourceKeyRef> preArrange = scanResult.Items;
            // Null or empty SelectedFiles skip file filtering for both the broken list and the
            // references.
            if (filters.SelectedFiles != null && filters.SelectedFiles.Length != 0)
            {
                // The broken list is filtered only when it has entries. FilterResult hands back a
                // List in every branch, so the cast keeps it.
                if (brokenFile != null && brokenFile.Count > 0)
                    brokenFile = FilterResult(brokenFile, filters.SelectedFiles) as List<FileSource>;
                // FilterResult builds new lists, leaving the stored references untouched.
                preArrange = FilterResult(preArrange, filters.SelectedFiles);
            }

            // Distinct paths, ignoring case, that end up in the conflicts or overrides trees. Its
            // size is the reported item count.
            var originItems = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            var results = new List<ResourceKeyRef>(64);
            // Each reference is followed by all its duplicates, flattening the scan into one list
            // before the type filters.
            foreach (var item in preArrange)
            {
                results.Add(item);
                if (item.HasDuplicates)
                    results.AddRange(item.Duplicates);
            }

            // These type ids are always excluded. The user's ignored types are added without
            // repeats.
            List<uint> excludeTypes = new List<uint>()
            {
                20281636u, 23462796u, 2142678410u,
            };
            if (filters.IgnoreResTypes?.Length > 0)
            {
                // Except drops user types already in the fixed list, so that list is not repeated.
                excludeTypes.AddRange(filters.IgnoreResTypes.Except(excludeTypes));
            }

            // Only refs that have duplicates and are not of an excluded type are kept.
            var filteredResults =
                (from k in results
                 where k.HasDuplicates
                 where !excludeTypes.Contains(k.Key.Type)
                 select k);

            if (filters.OnlyWithResTypes?.Length > 0)
            {
                // Only applied when the list is non-empty. Otherwise every remaining reference
                // passes.
                filteredResults = RemoveNonVisibleFiles(filters, filteredResults);
            }

            // Groups by origin, then by file. The files are already in natural path order, which
            // GroupBy keeps.
            var grouping = filteredResults.GroupBy(k => k.Origin).ToDictionary(
                    k => k.Key,
                    v => v.OrderBy(k => k.FileSource.FullName, FilePathComparer.Natural).GroupBy(k => k.FileSource).ToDictionary(
                        kk => kk.Key,
                        vv => vv.ToArray()));
            // Cell order matches the column collection: name, location, size, type, priority,
            // modified, status. SetPriority writes slot 4, SetMarker writes slot 6, and the CSV
            // export relies on slots 0 and 1.
            var root = new TreeGridItemEx(new string[] { StringsLocale.CC_Overrides, "", "", "", "", "", "" }) { Name = StringsLocale.CC_Overrides, IsGroup = true, };
            // dupRoot collects origins below Candidates3 and root the rest. Each becomes a top
            // group only if it ends up with children.
            var dupRoot = new TreeGridItemEx(new string[] { StringsLocale.CC_Conflicts, "", "", "", "", "", "" }) { Name = StringsLocale.CC_Conflicts, IsGroup = true, };
            // Per origin file, the files that shared keys with it. Filled by the second pass and
            // read by the clone and modified checks after the tree is built.
            var tmpFileHashes = new Dictionary<FileSource, List<FileSource>>(100);
            // Names of the two group nodes under each file. Their labels later get a count
            // appended by SetHeaderTextCounter.
            var strIndex = StringsLocale.Group_byID;
            var strFiles = StringsLocale.Group_byFile;
            // Filled only when UpdateAllResTypes is set. On a refilter it stays empty and the
            // caller does not read it.
            var typelist = new HashSet<uint>();

            #region SharedValuesList
            // There is one SharedValueRef per full path, so every row for the same file shares its
            // cells. A marker set with asLocal false shows on all of those rows.
            var sharedValsPool = new Dictionary<string, SharedValueRef>(32);
            #endregion

            #region Arraypool
            // One rented buffer collects child rows for each node before they are added. It is
            // reused across nodes and grows through EnsureArrayCapacity.
            var arrayPool = ArrayPool<TreeGridItemEx>.Shared;
            TreeGridItemEx[] array = null;
            // Start request only. EnsureArrayCapacity overwrites it with the real array length.
            int arraySize = 1024;
            int arrayIndex = 0;
            #endregion

            try
            {
                foreach (var k in grouping)
                {
                    foreach (var kk in k.Value)
                    {
                        // Origins below Candidates3 go under the conflicts root, and the rest
                        // under overrides.
                        TreeGridItemEx p = k.Key < FileOrigin.Candidates3 ? dupRoot : root;
                        var file1path = kk.Key;
                        var file1 = file1path.FullName;
                        // Registered now, but filled by the second pass.
                        var dupIndex = new List<FileSource>();
                        tmpFileHashes[file1path] = dupIndex;
                        // ir and fr become Children[0] and Children[1] of the file node.
                        // SetPriority(TreeGridItemEx) and the CSV export rely on that order.
                        var ir = new TreeGridItemEx(new string[] { strIndex, "", "", "", "", "", "" }) { Name = strIndex, };
                        var fr = new TreeGridItemEx(new string[] { strFiles, "", "", "", "", "", "" }) { Name = strFiles, };
                        // Paths of files listed under fr, added to originItems when the file gets
                        // a tree entry.
                        var originFiles = new HashSet<string>();
                        // index 0 means the file's origin is below Candidates3 and 1 means at or
                        // above it. It becomes 2 once any duplicate has a DuplicateMaster. It is
                        // not reset between key groups, so once 2 it stays 2 for the rest of this
                        // file.
                        var index = file1path.Origin < FileOrigin.Candidates3 ? 0 : 1;
                        // First pass, by key: one node per resource key, with a child row for each
                        // file holding it.
                        foreach (var kkk in kk.Value.SelectMany(r => r.Duplicates).GroupBy(r => r.Key).OrderBy(r => r.Key))
                        {
                            // Each duplicate with this key gets a file row. Rows for the same path
                            // share one SharedValueRef, created on first sight.
                            foreach (var kkkk in kkk)
                            {
                                var fileSource = kkkk.FileSource;
                                var path = fileSource.FullName;
                                if (!sharedValsPool.TryGetValue(path, out var s))
                                {
                                    sharedValsPool.Add(path, s = new SharedValueRef(new string[] { fileSource.Name, GetShortPathName(fileSource), FileSizeConverter.ToString(fileSource.Length, FileSizeConverter.ByteUnit.B), "", "", fileSource.Timestamp.ToString(), "" }));
                                }
                                // Must run before each write: the first call rents the buffer, and
                                // later calls grow it once arrayIndex reaches its end.
                                EnsureArrayCapacity(arrayPool, arrayIndex, ref array, ref arraySize);
                                array[arrayIndex++] = new TreeGridItemEx(s) { Name = path, IsFile = true, Tag = fileSource, };
                                if (index == 1 && kkkk.DuplicateMaster != null)
                                {
                                    index = 2;
                                }
                            }
                            if (arrayIndex > 0)
                            {
                                // With index 2 the node is labelled with the master's key rather
                                // than the group key. Any index of 1 or more also marks each file
                                // row as an override.
                                ResourceKey rKey = index == 2 ? (kkk.FirstOrDefault().DuplicateMaster?.Key ?? kkk.Key) : kkk.Key;
                                // The location and size cells show "--" on key rows, which carry a
                                // ResourceKey in Tag rather than a FileSource.
                                var n = new TreeGridItemEx(new string[] { rKey.ToString(), "--", "--", FileTypes.GetName(rKey.Type), "", "", "" })
                                {
                                    Name = rKey.ToString(),
                                    IsItem = true,
                                    Tag = rKey,
                                };
                                // Take is lazy, so both AddRange and the marker loop below read
                                // the rented array directly. Nothing may write to the array or
                                // reset arrayIndex before both have run.
                                var x = array.Take(arrayIndex);
                                n.Children.AddRange(x);

                                if (index >= 1)
                                {
                                    foreach (var item in x)
                                    {
                                        SetMarker(item, stringOverride, false);
                                    }
                                }
                                ir.Children.Add(n);
                                // Resetting the index reuses the buffer for the next key.
                                arrayIndex = 0;
                            }
                        }

                        // Second pass, by file: one node per file, with its keys under it. The
                        // file list is also recorded in tmpFileHashes for the clone and modified
                        // checks.
                        foreach (var kkk in kk.Value.SelectMany(r => r.Duplicates).GroupBy(r => r.FileSource).OrderBy(r => r.Key.FullName, FilePathComparer.Natural))
                        {
                            // Every file is recorded here, even one whose keys are all skipped
                            // below and which therefore gets no row.
                            dupIndex.Add(kkk.Key);
                            foreach (var kkkk in kkk.OrderBy(r => r.Key))
                            {
                                var key = kkkk.Key;
                                // Empty keys and keys whose group and instance are both zero are
                                // neither listed nor counted as types.
                                if (key.IsEmpty || (key.Group == 0 && key.Instance == 0))
                                    continue;
                                // Only a full scan collects types, so the filter dialog's list
                                // reflects the last full scan.
                                if (filters.UpdateAllResTypes)
                                    typelist.Add(key.Type);

                                EnsureArrayCapacity(arrayPool, arrayIndex, ref array, ref arraySize);
                                array[arrayIndex++] = new TreeGridItemEx(
                                    new string[] { key.ToString(), "--", "--", FileTypes.GetName(key.Type), "", "", "" })
                                {
                                    Name = key.ToString(),
                                    IsItem = true,
                                    Tag = key,
                                };
                            }
                            // A file with no listable keys gets no by-file row and is not added to
                            // originFiles.
                            if (arrayIndex > 0)
                            {
                                FileSource fileSource = kkk.Key;
                                string path = fileSource.FullName;
                                if (!sharedValsPool.TryGetValue(path, out var s))
                                {
                                    sharedValsPool.Add(path, s = new SharedValueRef(new string[] { fileSource.Name, GetShortPathName(path, fileSource.FileStates), FileSizeConverter.ToString(fileSource.Length, FileSizeConverter.ByteUnit.B), "", "", fileSource.Timestamp.ToString(), "" }));
                                }
                                var n = new TreeGridItemEx(s)
                                {
                                    Name = path,
                                    IsFile = true,
                                    Tag = fileSource,
                                };
                                // AddRange enumerates the Take at once, before arrayIndex is reset
                                // and the buffer reused.
                                n.Children.AddRange(array.Take(arrayIndex));
                                fr.Children.Add(n);
                                arrayIndex = 0;

                                originFiles.Add(path);
                            }
                        }
                        // A file with no by-file rows gets no tree entry and is not counted.
                        if (fr.Count > 0)
                        {
                            // The origin file's row reuses the shared cells if a duplicate row
                            // already created them.
                            if (!sharedValsPool.TryGetValue(file1, out var s))
                            {
                                sharedValsPool.Add(file1, s = new SharedValueRef(new string[] { file1path.Name, GetShortPathName(file1, file1path.FileStates), FileSizeConverter.ToString(file1path.Length, FileSizeConverter.ByteUnit.B), "", "", file1path.Timestamp.ToString(), "" }));
                            }
                            var item1 = new TreeGridItemEx(s)
                            {
                                Name = file1,
                                IsFile = true,
                                Tag = file1path,
                            };
                            item1.Children.Add(ir);
                            item1.Children.Add(fr);

                            // With three key nodes and two file nodes, ir's label gets " (3)"
                            // appended and fr's gets " (2)".
                            SetHeaderTextCounter(ir, 0, ir.Count);
                            SetHeaderTextCounter(fr, 0, fr.Count);

                            // The finished file node goes under the group picked from its origin
                            // above.
                            p.Children.Add(item1);

                            originItems.Add(file1);
                            originItems.UnionWith(originFiles);

                            // Ranks the file node, its by-file rows and the file rows under each
                            // key node against one sorted name list.
                            SetPriority(item1);
                        }
                    }
                }
            }
            finally
            {
                // The rented array holds tree items. Returning it with clearing set drops those
                // references from the shared pool.
                if (array != null)
                    arrayPool.Return(array, true);
            }

            var args = new TreeGridItemCollection();
            if (root.Count > 0)
            {
                SetHeaderTextCounter(root, 0, root.Count);
                // Top groups start expanded, so CreateView adds their rows at once.
                root.IsExpanded = root.Count > 0;
                args.Add(root);
            }
            if (dupRoot.Count > 0)
            {
                SetHeaderTextCounter(dupRoot, 0, dupRoot.Count);
                dupRoot.IsExpanded = dupRoot.Count > 0;
                args.Add(dupRoot);
            }

            // Each origin file is compared with every file that shared a resource with it. Clones
            // are grouped by content hash, and modified files by key-set hash.
            if (tmpFileHashes.Count > 0)
            {
                var cloneCrcs = new Dictionary<uint, List<FileSource>>(100);
                var cloneKeys = new Dictionary<ulong, List<FileSource>>(100);
                foreach (var kv in tmpFileHashes)
                {
                    var k = kv.Key;
                    foreach (var v in kv.Value)
                    {
                        // Byte identity is tested first, so a pair counts either as a clone or as
                        // modified, never both. Modified means the same key set with different
                        // header bytes, record bytes or length.
                        if (CompareFiles(v, k))
                        {
                            // Clone groups are keyed by the origin file's Crc, which
                            // CompareRecords stored on the FileSource while comparing.
                            if (!cloneCrcs.TryGetValue(k.Crc, out var keys))
                            {
                                cloneCrcs.Add(k.Crc, keys = new List<FileSource>() { k });
                            }
                            // The compared file joins the origin's clone list.
                            keys.Add(v);
                        }
                        else if (CompareResources(v, k))
                        {
                            // CompareResources returns true here only after both key hashes are in
                            // printCrc, so the lookup for k finds an entry.
                            var uid = printCrc[k];
                            if (!cloneKeys.TryGetValue(uid, out var keys))
                            {
                                cloneKeys.Add(uid, keys = new List<FileSource>() { k });
                            }
                            keys.Add(v);
                        }
                    }
                }

                if (cloneKeys.Count > 0)
                {
                    // The count in the header is the number of modified groups, not of files.
                    var modr = new TreeGridItemEx(new string[] { $"{StringsLocale.CC_Modified} ({cloneKeys.Count})", "", "", "", "", "", "" }) { Name = StringsLocale.CC_Modified, IsGroup = true, };
                    foreach (var kv in cloneKeys)
                    {
                        // Each list was started with the origin file, so first is that file and
                        // Skip(1) yields the files found to differ from it.
                        var first = kv.Value.FirstOrDefault();
                        var file1 = first.FullName;
                        if (!sharedValsPool.TryGetValue(file1, out var s))
                        {
                            sharedValsPool.Add(file1, s = new SharedValueRef(new string[] { first.Name, GetShortPathName(first), FileSizeConverter.ToString(first.Length, FileSizeConverter.ByteUnit.B), "", "", first.Timestamp.ToString(), "" }));
                        }

                        var item = new TreeGridItemEx(s)
                        {
                            Name = file1,
                            IsFile = true,
                            Tag = first,
                        };
                        // Looks for the conflict row of the same file. dupNode[1] is that row's
                        // by-file group, which is only read when a matching path needs marking.
                        var dupNode = dupRoot.Children.OfType<TreeGridItemEx>().FirstOrDefault(k => FilePathComparer.Equality.Equals(k.Name, file1));
                        // Lazy, so the by-file dictionary is built only when a path needs marking,
                        // and at most once per group.
                        var dupResListing = new Lazy<IDictionary<string, TreeGridItemEx>>(() =>
                        {
                            // Row names are full paths. They are matched case-insensitively only
                            // on Windows.
                            return dupNode[1].Children.OfType<TreeGridItemEx>().ToDictionary(k => k.Name, v => v, Environment.OSVersion.Platform == PlatformID.Win32NT ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
                        });
                        if (dupNode != null)
                        {
                            // Formatting shades file rows flagged IsDuplicated or IsDuplicate.
                            dupNode.IsDuplicated = true;
                        }
                        // Written with asLocal false, so every row of this file, in any group,
                        // shows the modified marker.
                        SetMarker(item, stringModified, false);
                        modr.Children.Add(item);
                        foreach (var item2 in kv.Value.Skip(1))
                        {
                            file1 = item2.FullName;
                            if (!sharedValsPool.TryGetValue(file1, out var t))
                            {
                                sharedValsPool.Add(file1, t = new SharedValueRef(new string[] { item2.Name, GetShortPathName(item2), FileSizeConverter.ToString(item2.Length, FileSizeConverter.ByteUnit.B), "", "", item2.Timestamp.ToString(), "" }));
                            }
                            // Each differing file becomes a child row sharing that file's cells.
                            item.Children.Add(new TreeGridItemEx(t) { Name = file1, IsFile = true, Tag = item2 });
                            if (dupNode != null)
                            {
                                try
                                {
                                    // A path missing from the by-file group throws
                                    // KeyNotFoundException, which the empty catch absorbs. In that
                                    // case the row is left unmarked.
                                    var dupNodeRes = dupResListing.Value[file1];
                                    // Marks the matching by-file row in the conflicts tree so
                                    // Formatting shades it when shown.
                                    dupNodeRes.IsDuplicate = true;
                                    int trans = 0;
                                    foreach (var r in dupNodeRes.Children.Select(k => k.Tag as ResourceKey))
                                    {
                                        // Counts the key rows under that file whose type is
                                        // FileTypes.STBL.
                                        if (r.Type == FileTypes.STBL)
                                            ++trans;
                                    }
                                    // The translation mark is set only when every resource row
                                    // under that file has type 570775514. A file with no rows also
                                    // matches, since 0 equals 0.
                                    if (trans == dupNodeRes.Count)
                                    {
                                        SetMarker(dupNodeRes, stringTranslation, true);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // The marker goes on the row just added, through its shared cells.
                            SetMarker(item.Children[item.Count - 1], stringModified, false);
                        }
                        // No id-level rows are passed, since the group's children are all file
                        // rows.
                        SetPriority(item, item.Children, null);
                    }
                    // Groups are inserted at the front, so the final order is broken, clones,
                    // modified, overrides, conflicts.
                    args.Insert(0, modr);
                }

                // Clone groups are built the same way, flagging IsCloned and IsClone instead and
                // using the copy marker.
                if (cloneCrcs.Count > 0)
                {
                    var clonr = new TreeGridItemEx(new string[] { $"{StringsLocale.CC_Clones} ({cloneCrcs.Count})", "", "", "", "", "", "" }) { Name = StringsLocale.CC_Clones, IsGroup = true, };
                    foreach (var kv in cloneCrcs)
                    {
                        var first = kv.Value.FirstOrDefault();
                        var file1 = first.FullName;
                        if (!sharedValsPool.TryGetValue(file1, out var s))
                        {
                            sharedValsPool.Add(file1, s = new SharedValueRef(new string[] { first.Name, GetShortPathName(first), FileSizeConverter.ToString(first.Length, FileSizeConverter.ByteUnit.B), "", "", first.Timestamp.ToString(), "" }));
                        }

                        var item = new TreeGridItemEx(s)
                        {
                            Name = file1,
                            IsFile = true,
                            Tag = first,
                        };
                        var dupNode = dupRoot.Children.OfType<TreeGridItemEx>().FirstOrDefault(k => FilePathComparer.Equality.Equals(k.Name, file1));
                        var dupResListing = new Lazy<IDictionary<string, TreeGridItemEx>>(() =>
                        {
                            return dupNode[1].Children.OfType<TreeGridItemEx>().ToDictionary(k => k.Name, v => v, Environment.OSVersion.Platform == PlatformID.Win32NT ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
                        });
                        if (dupNode != null)
                        {
                            dupNode.IsCloned = true;
                        }
                        SetMarker(item, stringCopy, false);
                        clonr.Children.Add(item);
                        foreach (var item2 in kv.Value.Skip(1))
                        {
                            var path = item2.FullName;
                            if (!sharedValsPool.TryGetValue(path, out var t))
                            {
                                sharedValsPool.Add(path, t = new SharedValueRef(new string[] { item2.Name, GetShortPathName(item2), FileSizeConverter.ToString(item2.Length, FileSizeConverter.ByteUnit.B), "", "", item2.Timestamp.ToString(), "" }));
                            }
                            item.Children.Add(new TreeGridItemEx(t) { Name = path, IsFile = true, Tag = item2 });
                            if (dupNode != null)
                            {
                                // TryGetValue leaves a path missing from the by-file group
                                // unmarked without throwing.
                                if (dupResListing.Value.TryGetValue(path, out var dupNodeRes))
                                    dupNodeRes.IsClone = true;
                            }
                            SetMarker(item.Children[item.Count - 1], stringCopy, false);
                        }
                        // Same ranking as the modified groups, with no id-level rows.
                        SetPriority(item, item.Children);
                    }
                    args.Insert(0, clonr);
                }
            }

            if (brokenFile.Count > 0)
            {
                var badr = new TreeGridItemEx(new string[] { $"{StringsLocale.CC_Brokens} ({brokenFile.Count})", "", "", "", "", "", "" }) { Name = StringsLocale.CC_Brokens, IsGroup = true, };
                foreach (var broken in brokenFile)
                {
                    // Broken rows get their own cell array rather than shared cells. The modified
                    // cell is empty when the timestamp is unset, and the status cell tells long
                    // paths apart from other errors.
                    var item = new TreeGridItemEx(new string[] { broken.Name, GetShortPathName(broken), FileSizeConverter.ToString(broken.Length, FileSizeConverter.ByteUnit.B), "", "", broken.Timestamp.Ticks == 0 ? "" : broken.Timestamp.ToString(), ((broken.FileStates & FileStates.LongPath) != 0 ? stringTooLong : stringError) })
                    {
                        Name = broken.FullName,
                        IsFile = true,
                        IsBroken = true,
                        Tag = broken,
                    };
                    badr.Children.Add(item);
                }
                // Inserted last at the front, so the broken group comes first.
                args.Insert(0, badr);
            }

            // The count is of distinct paths, compared case-insensitively, that appear as a file
            // or under one. It is forced to 0 when no group was produced.
            itemcount[0] = originItems.Count;
            if (args.Count == 0)
                itemcount[0] = 0;

            return new FinalResult() { items = args, types = typelist, };
        }

        /// <summary>
        /// Prepares array so that index count can be written, renting from the pool as needed.
        /// array and minimumSize are updated through ref, so the caller's final Return hands back
        /// the array currently in use.
        /// </summary>
        internal static void EnsureArrayCapacity(ArrayPool<TreeGridItemEx> arrayPool, int count, ref TreeGridItemEx[] array, ref int minimumSize)
        {
            if (array == null)
            {
                // The first call only rents an array. The pool may hand back a larger one, so
                // minimumSize is reset to the real length and later growth checks compare against
                // it.
                array = arrayPool.Rent(minimumSize);
                minimumSize = array.Length;
                return;
            }
            if (count >= minimumSize && count >= array.Length)
            {
                // Rounds count up to a multiple of 1024 and doubles it, for example count 1024
                // gives 2048 and count 1500 gives 4096. minimumSize always equals array.Length
                // here, so this grows only once the write index reaches the end of the array.
                minimumSize = ((count + 1023) >> 10 << 10) << 1;
                var previous = array;
                array = arrayPool.Rent(minimumSize);
                // Only the first count slots are live, so only they are copied. The old array goes
                // back to the pool without clearing.
                Array.Copy(previous, array, count);
                arrayPool.Return(previous, false);
                minimumSize = array.Length;
            }
        }

        /// <summary>
        /// Result of one build: the top-level groups and, after a full scan, the key types seen.
        /// </summary>
        struct FinalResult
        {
            public HashSet<uint> types;
            public TreeGridItemCollection items;
        }

        #region Peek
        /// <summary>
        /// Keeps only files whose resource types all fall inside OnlyWithResTypes. Files whose
        /// contents cannot be read are kept.
        /// </summary>
        private IEnumerable<ResourceKeyRef> RemoveNonVisibleFiles(ScanFilters filters, IEnumerable<ResourceKeyRef> preArrange)
        {
            // Local to one call: it remembers each file's entry list, null for unreadable files,
            // for the rest of this filter pass.
            var internalCache = new Dictionary<FileSource, FileCache>();
            // Despite the name, these are the allowed types. IsVisibleFile rejects a file that
            // holds any type outside them.
            var exclusions = filters.OnlyWithResTypes.Select(s => (CommonFileTypes)s).ToArray();
            // The nested grouping only serves to list each distinct file once per origin before
            // IsVisibleFile tests it.
            var onlyOfSources = new HashSet<FileSource>((from els in (from el in preArrange
                                                                       group el by el.Origin into skeys
                                                                       select from el in skeys
                                                                              group el by el.FileSource)
                                                         from gels in els
                                                         where IsVisibleFile(gels.Key, exclusions, internalCache)
                                                         select gels.Key));
            // Each kept ref is copied with its own Duplicates list, so the pruning below leaves the
            // stored scan result whole for a later refilter.
            preArrange = (from k in preArrange
                          where onlyOfSources.Contains(k.FileSource)
                          select new ResourceKeyRef(k.Key, null, k.Parent, k.FileSource) { Duplicates = new List<ResourceKeyRef>(k.Duplicates) }).ToList();
            // Duplicates in files that fail IsVisibleFile are pruned too, unless that file already
            // passed as a main file.
            foreach (var k in preArrange)
            {
                // Entries are removed from the copied Duplicates lists in place. The index advances
                // only when an entry is kept.
                for (var i = 0; i < k.Duplicates.Count;)
                {
                    if (!onlyOfSources.Contains(k.Duplicates[i].FileSource) &&
                        !IsVisibleFile(k.Duplicates[i].FileSource, exclusions, internalCache))
                        k.Duplicates.RemoveAt(i);
                    else
                        ++i;
                }
            }
            // Refs left with no duplicates after pruning are dropped. The query is lazy and runs
            // again whenever it is enumerated.
            preArrange = from k in preArrange
                         where k.HasDuplicates
                         select k;
            return preArrange;
        }

        /// <summary>
        /// Looks in the local cache first, then the tracker's cache, and opens the package only
        /// when both miss. A failed open is cached as null, so that file is not retried in this
        /// pass.
        /// </summary>
        private bool IsVisibleFile(FileSource fileSource, CommonFileTypes[] exclusions, Dictionary<FileSource, FileCache> internalCache)
        {
            if (!internalCache.TryGetValue(fileSource, out FileCache cached) &&
                !CCTracker4.TryGetFromCache(fileSource.Origin, fileSource.FullName, out cached))
            {
                try
                {
                    if (File.Exists(fileSource.FullName))
                    {
                        using (var pak = Package.Open(fileSource.FullName, false))
                        {
                            // The package is disposed once FileCache has been built from its
                            // entries.
                            cached = new FileCache(fileSource, pak.Entries);
                        }
                    }
                }
                catch
                {
                }
                internalCache[fileSource] = cached;
            }
            else if (!internalCache.ContainsKey(fileSource))
            {
                internalCache[fileSource] = cached;
            }

            // Null means unreadable and counts as visible. Otherwise the file is visible only when
            // none of its types fall outside the list.
            if (cached == null || !cached.TypeCaches.Keys.Except(exclusions).Any())
            {
                // Example: a file with types A and B and an allowed list of A keeps B after
                // Except, so it is hidden. With both A and B allowed, it is shown.
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Priority ranks are the positions of the row names in LongPathComparer order. Every node
        /// passed here must carry a FileSource in Tag, or the casts below throw.
        /// </summary>
        private void SetPriority(TreeGridItemEx parent, IEnumerable<TreeGridItemEx> fileChildren, IEnumerable<TreeGridItemEx> idChildren = null)
        {
            // The parent comes first, so its name is in the rank table and it is the first node
            // tested for parent_count.
            var nodes = new List<TreeGridItemEx> { parent, };
            if (fileChildren != null)
            {
                nodes.AddRange(fileChildren);
            }
            // Ranks come from this one sorted list, so a node's rank is its name's position among
            // all names passed in.
            var indices = new List<string>(nodes.Select(k => k.Name));
            indices.Sort(new LongPathComparer());

            // Counts the leading nodes, starting with the parent, whose origin is at or above
            // Candidates3. Counting stops at the first node below it. If the parent itself is
            // below it, the count is 0.
            var parent_count = nodes.TakeWhile(k => ((FileSource)k.Tag).Origin >= FileOrigin.Candidates3).Count();
            // Ranks the parent and its file children.
            SetPriority_Apply(indices, parent_count, nodes);

            if (idChildren != null)
            {
                // Rows under key nodes use the same rank table, so a file gets the same rank in
                // both views.
                SetPriority_Apply(indices, parent_count, idChildren);
            }
        }

        private void SetPriority(TreeGridItemEx parent)
        {
            SetPriority(parent, parent.Count < 2 ? null : parent.Children[1].Children,
                parent.Count == 0 ? null : parent.Children[0].Children.SelectMany(k => k.Children)
            );
        }

        /// <summary>
        /// A name that is missing from indices gets -1 and is marked Out. This happens to id-level
        /// rows whose file is not among the parent or file children.
        /// </summary>
        private void SetPriority_Apply(List<string> indices, int mainfile_count, IEnumerable<TreeGridItemEx> nodes)
        {
            // last tracks the most recent non-negative node, so an earlier one can be demoted to
            // Mixed.
            TreeGridItemEx last = null, timestampFirst = null, timestampLast = null;
            foreach (var node in nodes)
            {
                var fileSource = (FileSource)node.Tag;
                // IndexOf compares names exactly, so a path differing only in case gets -1.
                var index = indices.IndexOf(node.Name);
                // Rank 0 stays 0. With mainfile_count 2, ranks 1 and 2 stay positive, rank 3
                // becomes -1 and rank 4 becomes -2. With mainfile_count 0, every rank past 0
                // becomes negative, for example 2 becomes -2.
                if (index > 0)
                {
                    if (mainfile_count > 0)
                    {
                        if (index > mainfile_count)
                        {
                            index = -index + mainfile_count;
                        }
                    }
                    else
                    {
                        index = -index;
                    }
                }

                // Makes sure the row has seven cells before slot 4 is written.
                node.Values.EnsureLength(7);
                node.Priority = index;
                // Slot 4 is the priority cell, so the rank also shows as text.
                node.Values[4] = node.Priority.ToString();
                // Each non-negative node becomes In and demotes the previous In node to Mixed.
                // Only the last non-negative node in iteration order stays In.
                if (index >= 0)
                {
                    if (last != null && last.PriorityHint != PriorityHint.Mixed)
                    {
                        last.PriorityHint = PriorityHint.Mixed;
                    }
                    node.PriorityHint = PriorityHint.In;
                    last = node;
                }
                else
                {
                    node.PriorityHint = PriorityHint.Out;
                }

                if (timestampFirst == null || ((FileSource)timestampFirst.Tag).Timestamp.CompareTo(fileSource.Timestamp) < 0)
                {
                    timestampFirst = node;
                }

                if (timestampLast == null || ((FileSource)timestampLast.Tag).Timestamp.CompareTo(fileSource.Timestamp) < 0)
                {
                    timestampLast = node;
                }
            }

            // Both timestamp trackers end on the node with the newest Timestamp. On ties the
            // earliest such node in iteration order wins.
            if (timestampFirst != null)
                timestampFirst.TimestampHint = PriorityHint.In;
            if (timestampLast != null)
                timestampLast.TimestampHint = PriorityHint.In;
        }

        /// <summary>
        /// Adds a mark to the status cell as a comma-separated list, without repeating one that is
        /// present. asLocal false writes the cell shared by all rows of that file.
        /// </summary>
        private void SetMarker(TreeGridItemEx item, string name, bool asLocal = true)
        {
            // Makes sure the status cell at slot 6 exists.
            item.Values.EnsureLength(7);
            // LocalValues belong to this row alone, while SharedValue is the cell array shared by
            // every row of the same file.
            var values = asLocal ? item.Values.LocalValues : item.Values.SharedValues.SharedValue;
            if (values[6] == null || values[6] == "")
            {
                // An empty status cell takes the marker as it is. Otherwise it is appended after a
                // comma, as in "A,B".
                values[6] = name;
            }
            else if (!IsMarkerSet(values[6], name))
            {
                values[6] += "," + name;
            }
        }
        private bool IsMarkerSet(string value, string name)
        {
            int index;
            // Only the first occurrence of name in the cell is examined.
            if ((index = value.IndexOf(name)) != -1)
            {
                // Only whole entries match: in "A,B", "B" counts as set, but in "A,BC" it does
                // not.
                if (index == 0 || value[index - 1] == ',')
                {
                    if (index + name.Length == value.Length || value[index + name.Length] == ',')
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds rows for top-level items and, for expanded ones, their visible descendants. An item
        /// that already has a row reuses it.
        /// </summary>
        private void CreateView(TreeGridItemCollection items)
        {
            var color0 = priorityColors[0];
            foreach (var item in items)
            {
                if (null == item.View)
                {
                    // Checked mirrors IsExpanded, so the row's glyph matches its state.
                    item.View = this.gridView.Items.Add(new ListViewItem((string[])item.Values) { Name = item.Name, IndentCount = item.Level, Checked = item.IsExpandable && item.IsExpanded, Tag = item });
                    item.View.UseItemStyleForSubItems = false;
                    // Cells are looked up by DisplayIndex and skipped when the row has fewer
                    // values than that position.
                    if (colPriority.DisplayIndex < item.Values.Length) item.View.SubItems[colPriority.DisplayIndex].BackColor = color0;
                    if (colLocation.DisplayIndex < item.Values.Length) item.View.SubItems[colLocation.DisplayIndex].BackColor = color0;
                    if (colModified.DisplayIndex < item.Values.Length) item.View.SubItems[colModified.DisplayIndex].BackColor = color0;
                    if (colSize.DisplayIndex < item.Values.Length) item.View.SubItems[colSize.DisplayIndex].BackColor = color0;
                }
                else
                {
                    this.gridView.Items.Add(item.View);
                }
                // Descendants are added through the other overload, which inserts them right after
                // this row.
                if (item.IsExpandable && item.IsExpanded)
                {
                    CreateView(item);
                }
            }
        }
        /// <summary>
        /// A row's Checked state stands for expanded. Checked rows get their children inserted
        /// right below them, and unchecked rows have their descendants' rows removed.
        /// </summary>
        private void CreateView(TreeGridItemEx treeItem)
        {
            // Nodes without a row are left alone.
            if (treeItem.View == null)
                return;

            if (treeItem.Count == 0)
            {
                // Leaf rows get state image 3, an index past the two glyphs built in
                // CreateStateImages.
                treeItem.View.StateImageIndex = 3;
                return;
            }
            if (treeItem.View.Index == -1)
                return;

            // The list serves as a stack of nodes whose rows need their children shown or hidden.
            var stack = new List<TreeGridItemEx>() { treeItem, };
            // Muted so that setting Checked on new rows does not re-enter this method.
            this._checkedEventDisabledCount++;
            this.gridView.BeginUpdate();
            try
            {
                var root = this.gridView.Items;
                while (stack.Count > 0)
                {
                    var parent = stack.Pop();
                    if (parent.View == null)
                        continue;
                    if (parent.Count == 0)
                    {
                        parent.View.StateImageIndex = 3;
                        continue;
                    }
                    var item = parent.View;
                    // itemIndex advances as each child is inserted, so children land in order
                    // right below the parent.
                    var itemIndex = item.Index;
                    if (itemIndex == -1)
                        continue;

                    if (item.Checked)
                    {
                        var parentExpandedChildren = new List<TreeGridItemEx>(parent.Count);
                        foreach (var child in parent.Children)
                        {
                            if (child.View == null)
                            {
                                // Child rows are indented by 16 per level, and Checked again
                                // stands for expanded.
                                child.View = new ListViewItem((string[])child.Values) { Name = child.Name, IndentCount = child.Level * 16, Tag = child, Checked = child.IsExpandable && child.IsExpanded, };
                                // Formatting sets the row's colour, font and glyph before the
                                // per-cell colours below.
                                Formatting(child);
                                child.View.UseItemStyleForSubItems = false;
                                // The PriorityHint value indexes priorityColors, so it must stay
                                // within its four entries.
                                if (colPriority.DisplayIndex < child.Values.Length) child.View.SubItems[colPriority.DisplayIndex].BackColor = priorityColors[(int)child.PriorityHint];
                                if (colLocation.DisplayIndex < child.Values.Length) child.View.SubItems[colLocation.DisplayIndex].BackColor = child.PriorityHint == PriorityHint.In ? priorityColors[2] : priorityColors[child.IsFile ? 3 : 0];
                                if (colModified.DisplayIndex < child.Values.Length) child.View.SubItems[colModified.DisplayIndex].BackColor = child.TimestampHint == PriorityHint.In ? priorityColors[2] : priorityColors[child.IsFile ? 3 : 0];
                                if (colSize.DisplayIndex < child.Values.Length) child.View.SubItems[colSize.DisplayIndex].BackColor = child.SizeHint == PriorityHint.In ? priorityColors[2] : priorityColors[child.IsFile ? 3 : 0];
                            }
                            // A ListViewItem can belong to only one list at a time, so it is
                            // detached before being inserted again.
                            if (child.View.ListView != null)
                            {
                                child.View.Remove();
                            }
                            // Children go directly after the parent row, in order. Rows for
                            // expanded grandchildren are added when those children are popped, and
                            // their positions are read live then.
                            root.Insert(++itemIndex, child.View);
                            if (child.IsExpanded)
                            {
                                // Only expanded children are pushed, so their own children are
                                // shown when they are popped.
                                parentExpandedChildren.Add(child);
                            }
                        }
                        stack.PushMany(parentExpandedChildren, true);
                    }
                    else
                    {
                        // Finds the next row that is not a descendant: the next sibling, or else
                        // the next sibling of the nearest ancestor that has one. Everything
                        // between that row and the parent row is removed.
                        var pItem = parent.Owner;
                        // pItem is the collection holding parent, so id + 1 is its next sibling.
                        var id = pItem.IndexOf(parent);
                        TreeGridItemEx nextItem = null;
                        if (id + 1 < pItem.Count)
                        {
                            nextItem = pItem[id + 1];
                        }
                        else
                        {
                            var p = parent.Parent;
                            nextItem = null;
                            while (nextItem == null)
                            {
                                // Reaching a node without an owner means no later row exists
                                // outside this subtree.
                                if (p?.Owner == null)
                                    break;
                                id = p.Owner.IndexOf(p);
                                if (id + 1 < p.Owner.Count)
                                {
                                    nextItem = p.Owner[id + 1];
                                    break;
                                }
                                p = p.Parent;
                            }
                        }
                        var fromIndex = item.Index + 1;
                        // With no next node everything to the end of the list is removed. -1 marks
                        // a next node without a row.
                        var toIndex = nextItem == null ? root.Count : nextItem.View == null ? -1 : nextItem.View.Index;
                        // The next node has no row of its own, so the range ends at the first row
                        // that is not indented deeper than the parent.
                        if (toIndex == -1)
                        {
                            var l = item.IndentCount;
                            var c = root.Count;
                            for (toIndex = fromIndex; toIndex < c && root[toIndex].IndentCount > l; ++toIndex)
                            {   // get count of child items to collapse
                            }
                        }
                        // Rows are removed from the end backward so the indexes still to be
                        // removed stay valid.
                        for (var i = toIndex - 1; i >= fromIndex; --i)
                        {
                            root.RemoveAt(i);
                        }
                    }
                }
            }
            finally
            {
                this.gridView.EndUpdate();
                this._checkedEventDisabledCount--;
            }
        }


        #region Styling
        /// <summary>
        /// Cached on the first call, so the style argument only matters then.
        /// </summary>
        private Font Bold(FontStyle fontStyle = FontStyle.Regular)
        {
            return _bold ?? (_bold = new Font(gridView.Font, gridView.Font.Style | FontStyle.Bold | fontStyle));
        }
        /// <summary>
        /// The first call fixes the font, and the style argument of later calls is ignored. Segoe
        /// UI has a Semibold face, and other fonts fall back to bold.
        /// </summary>
        private Font SemiBold(FontStyle fontStyle = FontStyle.Regular)
        {
            if (_semibold == null)
            {
                if (gridView.Font.Name.StartsWith("Segoe UI"))
                {
                    _semibold = new Font($"{gridView.Font.Name} Semibold", gridView.Font.Size, gridView.Font.Style | fontStyle);
                }
                else
                {
                    _semibold = new Font(gridView.Font, gridView.Font.Style | FontStyle.Bold | fontStyle);
                }
            }
            return _semibold;
        }
        /// <summary>
        /// Cached like Bold, with the same one-time style argument.
        /// </summary>
        private Font Italic(FontStyle fontStyle = FontStyle.Regular)
        {
            return _italic ?? (_italic = new Font(gridView.Font, gridView.Font.Style | FontStyle.Italic | fontStyle));
        }
        /// <summary>
        /// Falls back to the grid's own font when no monospace font can be made.
        /// </summary>
        private Font Monospace()
        {
            if (_monospace == null)
            {
                // The grid font is stored first, so a failed lookup leaves it as the result.
                var baseFont = _monospace = gridView.Font;
                try
                {
                    _monospace = FontCache.Monospace(FontHelper.Larger(baseFont.Size, 1));
                }
                catch
                {
                }
            }
            return _monospace;
        }

        /// <summary>
        /// Sub-item styles apply only with UseItemStyleForSubItems off. Every cell after the first
        /// is greyed.
        /// </summary>
        private void Formatting(TreeGridItemEx treeItem)
        {
            if (treeItem.IsFile)
            {
                // Clone flags win over duplicate flags and those over broken, so a row gets one
                // background.
                if (treeItem.IsCloned || treeItem.IsClone)
                    treeItem.View.BackColor = Color.FromArgb(-1903617);
                else if (treeItem.IsDuplicated || treeItem.IsDuplicate)
                    treeItem.View.BackColor = Color.FromArgb(-1907201);
                else if (treeItem.IsBroken)
                    treeItem.View.BackColor = Color.MistyRose;
            }
            else if (treeItem.IsItem)
            {
                // Key rows use the monospace font.
                treeItem.View.Font = Monospace();
            }

            // Non-expandable rows show state image 3, past the two glyphs.
            if (!treeItem.IsExpandable)
                treeItem.View.StateImageIndex = 3;

            if (treeItem.Level > 0 && !treeItem.IsNode)
            {
                treeItem.View.UseItemStyleForSubItems = false;
            }

            for (int i = treeItem.View.SubItems.Count, k = 1; k < i; ++k)
            {
                treeItem.View.SubItems[k].ForeColor = Color.DimGray;
            }
        }


        #region State Images
        /// <summary>
        /// Image 0 is the closed glyph and 1 the opened one. Without visual styles a 13x13 arrow is
        /// drawn and rotated for the opened state.
        /// </summary>
        private void CreateStateImages()
        {
            // The list is rebuilt from scratch, so calling this again does not append extra
            // images.
            this.stateImageList.Images.Clear();

            Size size;
            VisualStyleRenderer renderer;
            Bitmap[] bitmaps;

            if (VisualStyleRenderer.IsSupported)
            {
                renderer = new VisualStyleRenderer(VisualStyleElementEx.ExplorerTreeView.Glyph.Closed);
                // A scratch bitmap supplies a Graphics for measuring the glyph size.
                using (var g = Graphics.FromImage(new Bitmap(32, 32, PixelFormat.Format32bppPArgb)))
                {
                    size = renderer.GetPartSize(g, ThemeSizeType.Draw);
                }
            }
            else
            {
                renderer = null;
                size = new Size(13, 13);
            }

            // The image list takes the measured size, replacing the designer's 13x13 when visual
            // styles are on.
            stateImageList.ImageSize = size;
            bitmaps = new Bitmap[2];

            // 0 = closed
            // 1 = opened
            for (var stateIndex = 0; stateIndex < 2; ++stateIndex)
            {
                if (stateIndex == 2)
                {
                    // unused now
                    stateImageList.Images.Add(bitmaps[0]);
                    continue;
                }
                var bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppPArgb);
                if (stateIndex < 2)
                {
                    var rect = new Rectangle(0, 0, size.Width, size.Height);
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        if (VisualStyleRenderer.IsSupported)
                        {
                            // The same renderer draws the closed glyph for image 0 and the opened
                            // one for image 1.
                            renderer.SetParameters(stateIndex == 0 ? VisualStyleElementEx.ExplorerTreeView.Glyph.Closed : VisualStyleElementEx.ExplorerTreeView.Glyph.Opened);
                            renderer.DrawBackground(g, rect);
                        }
                        else
                        {
                            if (stateIndex == 1)
                            {
                                g.RotateTransform(90);
                            }
                            ControlPaint.DrawMenuGlyph(g, rect, MenuGlyph.Arrow);
                            g.ResetTransform();
                        }
                    }
                    bitmaps[stateIndex] = bitmap;
                }
                // Images are added in stateIndex order, which makes 0 closed and 1 opened. With
                // CheckBoxes on, the ListView shows image 0 for unchecked rows and 1 for checked
                // rows.
                stateImageList.Images.Add(bitmap);
            }
        }
        #endregion

        #endregion


        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing during a run starts cancellation and refuses the close. The close is then
            // repeated when the run ends.
            if (!e.Cancel)
            {
                // Set before the checks, so the deferred close in btnFind_Click happens after any
                // run.
                this._closeRequested = true;
                if (_stateRun)
                {
                    CancelAsync();
                    e.Cancel = true;
                }
                // A close during cancellation is refused as well.
                if (_stateCancelling)
                {
                    e.Cancel = true;
                }
            }

            // Other FormClosing handlers may still cancel, so persistence waits until after the
            // base call.
            base.OnFormClosing(e);

            // Layout is persisted only when the form really closes and safe mode is off.
            if (!e.Cancel && !AppSettings.Default.SafeMode)
            {
                try
                {
                    var clientSize = this.ClientSize;
                    // The static fields are refreshed too, so a form opened later in this process
                    // starts from this layout without parsing.
                    persistDialogSize = new int[] { clientSize.Width, clientSize.Height };
                    persistColumnWidths = new int[this.gridView.Columns.Count];
                    // Widths are stored by display position, matching the lookup in OnLoad.
                    for (int i = 0; i < this.gridView.Columns.Count; ++i)
                        persistColumnWidths[this.gridView.Columns[i].DisplayIndex] = gridView.Columns[i].Width;

                    persistOriginSelections = new bool[]
                    {
                        folderGameToggle.Checked,
                        folderModsToggle.Checked,
                        folderCustomsToggle.Checked,
                    };

                    // Example format: "DialogSize=800,500;ColWidths=283,45,90;Paths=y,n,y;".
                    string strynks =
                        $"DialogSize={persistDialogSize[0].ToString() + "," + persistDialogSize[1].ToString()};" +
                        $"ColWidths={string.Join(",", persistColumnWidths)};" +
                        $"Paths={string.Join(",", persistOriginSelections.Select(k => k ? "y" : "n"))};";

                    // Stored in the setting that OnLoad parses.
                    Settings.Default.FormFindConflicts_Persists = strynks;
                }
                catch
                {
                }
                finally
                {
                    // Marks the statics as loaded, so a later form does not parse the stored
                    // string again.
                    persistImported = true;
                }
            }
        }
        #endregion


        #region Comparers
        /// <summary>
        /// Two references to the same FileSource count as identical at once. Different lengths rule
        /// out a match without opening either file.
        /// </summary>
        private bool CompareFiles(FileSource x, FileSource y)
        {
            if (x == y)
                return true;

            if (x.Length != y.Length)
                return false;

            return CompareRecords(x, y);
        }
        /// <summary>
        /// "Same file" means same header and same index record bytes. The caller has already
        /// required equal lengths. Data outside the header and records is never compared.
        /// </summary>
        private bool CompareRecords(FileSource x, FileSource y)
        {
            // A missing entry yields the default struct, crc 0 with null arrays, so both packages
            // are read below.
            signatureCrc.TryGetValue(x, out var xsig);
            signatureCrc.TryGetValue(y, out var ysig);

            // A crc of 0 means no hash has been computed yet. A real hash of 0 is therefore
            // recomputed on every call.
            if (xsig.crc == 0 || ysig.crc == 0 || xsig.crc == ysig.crc)
            {
                try
                {
                    if (xsig.crc == 0)
                    {
                        using (var stream = new Sims4.GameData.IO.PackageStreamReader(x.FullName))
                        {
                            // Header and index records come from the same stream and are kept in
                            // the local struct.
                            xsig.header = xsig.header ?? stream.ReadHeader();
                            xsig.records = xsig.records ?? stream.ReadRecords();
                        }
                    }
                    if (ysig.crc == 0)
                    {
                        using (var stream = new Sims4.GameData.IO.PackageStreamReader(y.FullName))
                        {
                            ysig.header = ysig.header ?? stream.ReadHeader();
                            ysig.records = ysig.records ?? stream.ReadRecords();
                        }
                    }

                    // Length checks come before hashing, so packages with differently sized parts
                    // are rejected without computing MD5.
                    if (xsig.header.Length != ysig.header.Length)
                        return false;

                    if (xsig.records.Length != ysig.records.Length)
                        return false;

                    if (xsig.crc == 0)
                    {
                        // The hash is stored on the FileSource as well, because the clone grouping
                        // later keys on FileSource.Crc.
                        x.Crc = xsig.crc = ComputeLazyHash(xsig.header.Concat(xsig.records).ToArray());
                    }
                    if (ysig.crc == 0)
                    {
                        y.Crc = ysig.crc = ComputeLazyHash(ysig.header.Concat(ysig.records).ToArray());
                    }
                }
                catch
                {
                    // An unreadable package counts as not identical.
                    return false;
                }
            }

            // Different hashes settle the answer. Equal hashes fall through to a byte comparison,
            // because a 32-bit slice of MD5 can collide.
            if (xsig.crc == 0 || xsig.crc != ysig.crc)
            {
                return xsig.crc == ysig.crc;
            }

            try
            {
                var len = xsig.header.Length;
                for (int i = 0; i < len; ++i)
                {
                    if (xsig.header[i] != ysig.header[i])
                    {
                        return false;
                    }
                }

                len = xsig.records.Length;
                for (int i = 0; i < len; ++i)
                {
                    if (xsig.records[i] != ysig.records[i])
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Keys order by type, then group, then instance_hi, then instance_lo. Because of this the
        /// two instance halves sort like the full 64-bit instance.
        /// </summary>
        private IComparer<ResKey> CreateKeyComparer()
        {
            // Built once and cached in keys_Comparer.
            return keys_Comparer ?? (keys_Comparer = Comparer<ResKey>.Create((a, b) =>
            {
                if (a.type != b.type)
                {
                    return a.type < b.type ? -1 : 1;
                }
                if (a.group != b.group)
                {
                    return a.group < b.group ? -1 : 1;
                }
                if (a.instance_hi != b.instance_hi)
                {
                    return a.instance_hi < b.instance_hi ? -1 : 1;
                }
                if (a.instance_lo != b.instance_lo)
                {
                    return a.instance_lo < b.instance_lo ? -1 : 1;
                }
                return 0;
            }));
        }

        /// <summary>
        /// Returns the package's keys sorted by the given comparer. Duplicate keys collapse into
        /// one, and an empty index gives an empty array.
        /// </summary>
        private unsafe ResKey[] ExtractKeys(string path, IComparer<ResKey> comparer)
        {
            // The package is disposed once the keys are gathered.
            using (var package = Package.Open(path, false))
            {
                var indexEntries = package.Entries;
                var total = indexEntries.Length;
                // An empty index skips building the set.
                if (total == 0)
                {
                    return new ResKey[0];
                }
                // SortedSet both orders the keys and drops repeats, which CompareResources relies
                // on.
                var sortedSet = new SortedSet<ResKey>(comparer);

                // The array is pinned so entries can be read through a pointer while the loop
                // runs.
                fixed (
                Package.IndexEntry* mem = indexEntries)
                {
                    for (int i = 0; i < total; ++i)
                    {
                        // Deleted records are left out, so two packages that differ only in
                        // deleted entries still list the same keys.
                        if (mem[i].mnCompressionType != Package.CompressionType.DeletedRecord)
                        {
                            // Entries whose four key fields are all zero are skipped. The pointer
                            // cast copies the leading 16 bytes of the entry as a ResKey, which
                            // relies on the field layout noted on ResKey.
                            if (mem[i].mType != 0 || mem[i].mGroup != 0 || mem[i].mInstanceEx != 0 || mem[i].mInstance != 0)
                                sortedSet.Add(*(ResKey*)&mem[i]);
                        }
                    }
                }
                // ToArray returns the keys in comparer order, which ComputeKeysHash then hashes as
                // raw bytes.
                return sortedSet.ToArray();
            }
        }

        /// <summary>
        /// True when both packages list the same set of resource keys, whatever their contents. The
        /// key hash per file is cached in printCrc and the key arrays in printKeys2, so each
        /// package is opened at most once per full scan.
        /// </summary>
        private bool CompareResources(FileSource x, FileSource y)
        {
            // The same FileSource always matches.
            if (x == y)
                return true;
            if (!printCrc.TryGetValue(x, out var ix))
                ix = 0;
            if (!printCrc.TryGetValue(y, out var iy))
                iy = 0;
            ResKey[] a, b;
            // Two cached, non-zero, different hashes rule out a match without opening either file.
            // Otherwise the keys are extracted and hashed as needed.
            if (ix == 0 || iy == 0 || ix == iy)
            {
                try
                {
                    if (!printKeys2.TryGetValue(x, out a))
                    {
                        // A freshly extracted array has its hash recomputed below even if one was
                        // cached.
                        printKeys2[x] = a = ExtractKeys(x.FullName, CreateKeyComparer());
                        if (ix != 0)
                            ix = 0;
                    }
                    if (!printKeys2.TryGetValue(y, out b))
                    {
                        printKeys2[y] = b = ExtractKeys(y.FullName, CreateKeyComparer());
                        if (iy != 0)
                            iy = 0;
                    }

                    // Key arrays come from a SortedSet, so they are sorted and free of duplicates.
                    // Equal lengths plus an element-wise match mean equal key sets.
                    if (a.Length != b.Length)
                        return false;
                    // Hashes are stored only when the key counts match, so a count mismatch leaves
                    // printCrc unchanged for this pair.
                    if (ix == 0)
                        printCrc[x] = ix = ComputeKeysHash(a);
                    if (iy == 0)
                        printCrc[y] = iy = ComputeKeysHash(b);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // Both cached hashes are non-zero and differ, so the arrays are not needed.
                a = b = null;
            }

            // When the hashes differ, a and b may be null. This branch is only entered when both
            // hashes are equal and non-zero, and that only happens after both arrays were loaded.
            if (ix == iy && ix != 0)
            {
                try
                {
                    // Both arrays are loaded and of equal length here, since both passed the
                    // length check in this call.
                    for (int i = a.Length, k = 0; k < i; ++k)
                    {
                        if (a[k] != b[k])
                        {
                            return false;
                        }
                    }
                }
                catch
                {

                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies len bytes from src to dest in 64-, 32- and 16-byte blocks, then single bytes. For
        /// 100 bytes that is one 64-byte block, one 32-byte block and four single bytes, while 16
        /// bytes take one 16-byte block.
        /// </summary>
        private unsafe void MemoryCopy(byte* src, byte* dest, ulong len)
        {
            if (len == 0) return;

            ulong count = len;

            // The 64- and 32-byte steps only run above 16 bytes. Below that, a 16-byte block or
            // single bytes do the work.
            if (count > 16)
            {
                if (count >= 64)
                {
                    // suppose that src and dest are 64-bit aligned
                    ulong count64 = count >> 6;
                    count -= count64 << 6;
                    do
                    {
                        *(Block64*)dest = *(Block64*)src;
                        dest += 64;
                        src += 64;

                    } while (--count64 != 0);
                }

                if (count >= 32)
                {
                    ulong count32 = count >> 5;
                    count -= count32 << 5;
                    do
                    {
                        *(Block32*)dest = *(Block32*)src;
                        dest += 32;
                        src += 32;

                    } while (--count32 != 0);
                }
            }

            if (count >= 16)
            {
                ulong count16 = count >> 4;
                count -= count16 << 4;
                do
                {
                    *(Block16*)dest = *(Block16*)src;
                    dest += 16;
                    src += 16;

                } while (--count16 != 0);
            }

            if (count > 0)
            {
                do
                {
                    *dest++ = *src++;

                } while (--count != 0);
            }
        }

        /// <summary>
        /// Only the first four bytes of the MD5 digest are kept. BitConverter reads them in the
        /// machine's byte order.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
        private struct Block16 { }

        /// <summary>
        /// Empty structs given a fixed size by StructLayout. Assigning one through a cast pointer
        /// copies that many bytes at once, as MemoryCopy does.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 32)]
        private struct Block32 { }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 64)]
        private struct Block64 { }

        /// <summary>
        /// MD5 of the raw key array (16 bytes per key), folded to 64 bits.
        /// </summary>
        private unsafe ulong ComputeKeysHash(ResKey[] keys)
        {
            // Each ResKey takes 16 bytes, so 3 keys give a 48-byte buffer.
            var bytes = new byte[keys.Length * sizeof(ResKey)];
            // An empty key array hashes the empty byte array.
            if (bytes.Length > 0)
            {
                fixed (ResKey* src = keys)
                fixed (byte* dest = bytes)
                {
                    // The keys are copied byte for byte, so the hash covers all four fields of
                    // each key in memory order.
                    MemoryCopy((byte*)src, dest, (ulong)bytes.Length);
                }
            }
            return ComputeLazyHashLong(bytes);
        }

        /// <summary>
        /// Folds the MD5 digest to 32 bits through BitConverter at offset 0. A result of 0 is
        /// possible, and CompareRecords reads 0 as no hash yet.
        /// </summary>
        private uint ComputeLazyHash(byte[] inputBytes)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(inputBytes);
                return BitConverter.ToUInt32(hash, 0);
            }
        }
        /// <summary>
        /// Same folding to 64 bits, reading the first eight digest bytes. CompareResources reads a
        /// zero result as no hash.
        /// </summary>
        private ulong ComputeLazyHashLong(byte[] inputBytes)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToUInt64(md5.ComputeHash(inputBytes), 0);
            }
        }
        #endregion


        #region ListView
        /// <summary>
        /// A counter rather than a flag, so nested muting in CreateView, RefreshView and
        /// SetSortedColumn unwinds correctly.
        /// </summary>
        int _checkedEventDisabledCount;
        /// <summary>
        /// A user toggle of a row's check box shows or hides that node's child rows according to
        /// the new Checked state.
        /// </summary>
        private void gridView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_closeRequested)
                return;

            // Rows are checked programmatically while views are built. Only user toggles may
            // expand or collapse.
            if (_checkedEventDisabledCount == 0)
            {
                CreateView(e.Item.Tag as TreeGridItemEx);
            }
        }
        private void gridView_ItemActivate(object sender, EventArgs e)
        {
            var item = this.gridView.FocusedItem;
            if (item == null)
                return;
            // Activating an expandable row does nothing. File rows open in the file browser.
            if (item?.Tag is TreeGridItemEx titem && titem.IsExpandable)
                return;

            // Key and group rows carry no FileSource and do nothing.
            if ((item.Tag as TreeGridItemEx)?.Tag is FileSource fileSource)
            {
                BrowseFiles(new string[] { fileSource.FullName });
            }
        }
        #endregion


        #region Helpers
        /// <summary>
        /// A null list is ignored.
        /// </summary>
        private void BrowseFiles(params string[] files)
        {
            if (files == null) return;
            var fb = new FileBrowser(files);
            fb.BrowseFiles(false);
        }
        /// <summary>
        /// A file whose name already exists in the chosen folder stays where it is.
        /// </summary>
        private void MoveFilesTo(params string[] files)
        {
            // The dialog opens at the first file's folder.
            if (files == null || files.Length == 0) return;
            using (var fbd = new FolderBrowserDialog { SelectedPath = GetDirectoryName(files[0]) })
            {
                if (fbd.ShowDialog(this) != DialogResult.OK)
                    return;
                foreach (var file in files)
                {
                    // The file keeps its name in the chosen folder.
                    var dest = Path.Combine(fbd.SelectedPath, GetFileName(file));
                    try
                    {
                        // Missing sources are skipped and failures written to the console, so one
                        // failure does not stop the rest.
                        if (File.Exists(file) && !File.Exists(dest))
                            File.Move(file, dest);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
            }
        }
        /// <summary>
        /// Each item ends with a line break, so two names become two lines.
        /// </summary>
        private void CopyToClipboard(params string[] items)
        {
            if (items == null) return;
            var sb = new StringBuilder(1024);
            foreach (var s in items)
                sb.AppendLine(s);
            // Clipboard.SetText rejects an empty string, so nothing is copied when there is no
            // text.
            if (sb.Length > 0)
                Clipboard.SetText(sb.ToString());
        }
        /// <summary>
        /// Only the first file is opened. Without a configured viewer, the shell's "open" verb is
        /// used on the file.
        /// </summary>
        private void OpenWithS4Studio(params string[] filenames)
        {
            // A missing or blank first name does nothing.
            if (filenames == null || filenames.Length == 0 || string.IsNullOrWhiteSpace(filenames[0]))
                return;

            var filepath = filenames[0];
            var packageViewer = Helpers.PackageViewerPathInfo.FromPath(ApplicationSettingsExtensions.GetValueOrDefault<string>(Settings.Default, "PackageViewer_Path", ""));

            ProcessStartInfo pi;
            if (!string.IsNullOrWhiteSpace(packageViewer?.path))
            {
                // The path is wrapped in quotes so spaces in it stay one argument.
                pi = new ProcessStartInfo(packageViewer.path) { Arguments = "\"" + filepath + "\"", };
            }
            else
            {
                pi = new ProcessStartInfo(filepath) { UseShellExecute = true, Verb = "open" };
            }
            Process.Start(pi);
        }
        #endregion


        #region Designer

        /// <summary>
        /// After the settings dialog returns true, the Others toggle is set from
        /// CustomSearchEnabled, which also updates the Edit link through its handler.
        /// </summary>
        private void lkEditFolders_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (SettingsDialog.ShowDialogAuto(this, SettingsPageId.Folders, true, false, true))
            {
                folderCustomsToggle.Checked = ApplicationSettingsExtensions.GetValueOrDefault<bool>(Settings.Default, "CustomSearchEnabled");
            }
        }
        /// <summary>
        /// Resets the caches of the three finder types.
        /// </summary>
        private void lkResetCache_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ResourceFinder.Default.ResetCache(true, true);
            ResourceFinder3.Default.ResetCache();
            CCTracker4.ResetCache();
        }

        private void btnSelectFiles_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The typed text replaces the file filter as a single entry.
        /// </summary>
        private void filterBox1_TextTick(object sender, TextTickEventArgs e)
        {
            // Typed text is ignored while the box is read-only.
            if (filterBox1.IsReadOnly)
                return;
            // Replaces any file list chosen in the dialog with the typed text.
            _scanFilters.SelectedFiles = new string[] { filterBox1.Text };

            // Before the first scan the filter is only stored, to be used by that scan.
            if (_scanResult != null)
                ApplyFilters();
        }
        private void filterBox1_FilterTextClearClicked(object sender, EventArgs e)
        {
            // Null means no file filter. The tree is rebuilt without consulting ApplyFiltersCheck.
            _scanFilters.SelectedFiles = null;

            if (_scanResult != null)
                ApplyFilters();
        }
        private void filterBox1_FiltersChooseClicked(object sender, FilterBoxChooseFiltersClickedEventArgs e)
        {
            // The dialog starts from the current filters and, for the type list, the types seen in
            // the last full scan.
            using (var dlg = new FilterSelectionDialog()
            {
                AllResourceTypes = _scanFilters.AllResTypes,
                IgnoreResourceTypes = _scanFilters.IgnoreResTypes,
                FileNames = _scanFilters.SelectedFiles,
                FavoriteResourceTypes = _scanFilters.Favorites,
                OnlyWithResourceTypes = _scanFilters.OnlyWithResTypes,
            })
            {
                // Filters change and the tree is rebuilt only on OK.
                if (dlg.ShowDialog(this, true, false) == DialogResult.OK)
                {
                    var oldFav = _scanFilters.Favorites;
                    // Null dialog values become empty arrays.
                    _scanFilters.SelectedFiles = dlg.FileNames ?? Array.Empty<string>();
                    _scanFilters.IgnoreResTypes = dlg.IgnoreResourceTypes?.ToArray() ?? Array.Empty<uint>();
                    _scanFilters.Favorites = dlg.FavoriteResourceTypes?.ToArray() ?? Array.Empty<CheckedItem>();
                    _scanFilters.OnlyWithResTypes = dlg.OnlyWithResourceTypes?.ToArray() ?? Array.Empty<uint>();

                    e.Filenames = _scanFilters.SelectedFiles;
                    // Tells the filter box which files and whether any type filter are now active.
                    e.HasFilters = _scanFilters.IgnoreResTypes.Length > 0 || _scanFilters.OnlyWithResTypes?.Length > 0;

                    btnFind.Focus();
                    btnFind.Select();
                    // The tree is rebuilt only when the chosen filters differ from those used for
                    // the shown tree.
                    if (_scanResult != null && ApplyFiltersCheck())
                    {
                        ApplyFilters();
                    }

                    try
                    {
                        // The dialog always produces a new array, so this reference test holds
                        // after every OK.
                        if (oldFav != _scanFilters.Favorites)
                        {
                            ExportFavorites(dlg.FavoriteResourceTypes);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
            // Focus moves on from the filter box in both cases.
            this.SelectNextControl(filterBox1, true, true, true, true);
        }

        private void filterBox1_FiltersRemoveClicked(object sender, EventArgs e)
        {
            // Clears both type filters, while the typed file filter stays.
            _scanFilters.IgnoreResTypes = Array.Empty<uint>();
            _scanFilters.OnlyWithResTypes = Array.Empty<uint>();

            if (_scanResult != null)
                ApplyFilters();
        }

        /// <summary>
        /// Selected files and ignored types are compared as sets only when the arrays differ by
        /// reference. OnlyWithResTypes is compared by reference alone.
        /// </summary>
        private bool ApplyFiltersCheck()
        {
            // Null stored filters count as empty.
            if (_scanResult.FilterSelectedFiles != _scanFilters.SelectedFiles || _scanResult.FilterIgnoreResTypes != _scanFilters.IgnoreResTypes)
            {
                var selectedFiles = _scanResult.FilterSelectedFiles ?? Enumerable.Empty<string>();
                if (selectedFiles.Except(_scanFilters.SelectedFiles).Any() ||
                    _scanFilters.SelectedFiles.Except(selectedFiles).Any()
                    )
                {
                    return true;
                }

                var ignoreResTypes = _scanResult.FilterIgnoreResTypes ?? Enumerable.Empty<uint>();
                if (ignoreResTypes.Except(_scanFilters.IgnoreResTypes).Any() ||
                    _scanFilters.IgnoreResTypes.Except(ignoreResTypes).Any()
                    )
                {
                    return true;
                }
            }

            if (_scanResult.OnlyWithResTypes != _scanFilters.OnlyWithResTypes)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Rebuilds the tree from the stored scan with the current filters, without rescanning. If
        /// a run is already active, this only cancels it.
        /// </summary>
        private async void ApplyFilters()
        {
            // Runs like btnFind_Click, but rebuilds from _scanResult and leaves the timestamp and
            // filter box as they are.
            if (_stateRun)
            {
                CancelAsync();
                return;
            }

            this.lbState.Text = StringsLocale.Wait_NoDots;
            this.lbState.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this.lbState.Visible = true;
            this.lbResult.Visible = false;
            this.btnExportToCSV.Enabled = false;

            this._sourceToken = new CancellationTokenSource();

            var sw = new Stopwatch();
            var itemcount = new object[1];
            var scanFailed = false;

            try
            {
                _stateRun = true;
                _stateRunCounter++;

                this.layoutFolders.Enabled = false;
                this.lkResetCache.Enabled = false;

                if (this.spinner.Image == null)
                {
                    try
                    {
                        this.spinner.Anchor = AnchorStyles.None;
                        this.spinner.BackColor = this.gridView.BackColor;
                        this.spinner.Image = Image.FromStream(Utility.GetManifestResource("Images", "loading.gif"));
                        var size = spinner.Image.Size;
                        this.spinner.Location = new Point(gridView.Left + (gridView.Width - size.Width) / 2,
                            gridView.Top + 22 + (gridView.Height - size.Height) / 2);
                    }
                    catch
                    {
                    }
                }
                this.spinner.Enabled = true;
                this.spinner.Visible = true;
                this.gridView.Enabled = false;

                this.btnFind.MinimumSize = this.btnFind.Size;
                this.btnFind.Text = StringsLocale.Cmd_Cancel;

                sw.Start();
                // The stored result and a copy of the current filters go to the worker.
                await ScanDuplicatesAsync(_scanResult, _scanFilters, itemcount, _sourceToken.Token);
            }
            catch (Exception ex)
            {
                scanFailed = true;
                Console.WriteLine(ex);
            }
            finally
            {
                sw.Stop();
                if (--_stateRunCounter <= 0)
                {
                    if (_stateRunCounter < 0)
                        _stateRunCounter = 0;
                    this.layoutFolders.Enabled = true;
                    this.lkResetCache.Enabled = true;
                }
            }

            if (!scanFailed && !_sourceToken.IsCancellationRequested)
            {
                var ts = sw.Elapsed;
                int item_count = (int)(itemcount[0] ?? 0);
                this.lbResult.Text = string.Format(item_count > 1 ? StringsLocale.ConflictResult2 : StringsLocale.ConflictResult, item_count, ts.TotalSeconds);
                this.lbState.Text = StringsLocale.Done;
                this.lbState.DisplayStyle = ToolStripItemDisplayStyle.Text;
                this.lbState.Visible = false;
                this.lbResult.Visible = true;

                this.btnExportToCSV.Enabled = true;
            }
            else if (scanFailed)
            {
                this.lbState.Text = stringError;
                this.lbState.DisplayStyle = ToolStripItemDisplayStyle.Text;
            }

            _stateRun = false;
            _stateCancelling = false;

            this.spinner.Enabled = false;
            this.spinner.Visible = false;
            this.gridView.Enabled = this.gridView.Items.Count > 0;

            this.btnFind.Text = StringsLocale.Cmd_Find;
            this.btnFind.Enabled = true;
        }

        /// <summary>
        /// Settings key for the favourite type list.
        /// </summary>
        private string GetFavoritesPropName()
        {
            return "ui_conflicts_persist_exclusions";
        }
        /// <summary>
        /// Entries look like "0x00001234,1". Hex digits follow the two-character prefix, and "1"
        /// after the comma means checked. Unparsable entries are skipped.
        /// </summary>
        private CheckedItem[] ImportFavorites()
        {
            // A missing setting gives an empty array.
            var propName = GetFavoritesPropName();
            if (ApplicationSettingsExtensions.TryGetValue<StringCollection>(Settings.Default, propName, out StringCollection sc))
            {
                var list = new List<CheckedItem>(sc.Count);
                foreach (var s in sc)
                {
                    try
                    {
                        s.StartsWith("0x");
                        var comma = s.IndexOf(',');
                        // For "0x00001234,1" the comma is at 10, so the 8 characters "00001234"
                        // parse to 0x1234 and the '1' after the comma checks it. Without a comma
                        // the whole rest is parsed and the item is unchecked.
                        if (uint.TryParse(s.Substring(2, (comma == -1 ? s.Length : comma) - 2), NumberStyles.AllowHexSpecifier, null, out var rType))
                        {
                            // Entries shorter than two characters make Substring throw, and the
                            // catch skips them.
                            list.Add(new CheckedItem(rType, comma > 0 && comma + 1 < s.Length ? s[comma + 1] == '1' : false, false));
                        }
                    }
                    catch
                    {
                    }
                }
                return list.ToArray();
            }
            return Array.Empty<CheckedItem>();
        }
        /// <summary>
        /// Writes entries such as "0x00001234,1" with eight upper-case hex digits, the format
        /// ImportFavorites reads.
        /// </summary>
        private void ExportFavorites(IList<CheckedItem> favoriteList)
        {
            StringCollection sc;
            var propName = GetFavoritesPropName();

            // An empty list clears the stored collection, and only when it already held entries.
            if (favoriteList != null && favoriteList.Count > 0)
            {
                sc = new StringCollection();
                sc.AddRange(favoriteList.Select(k => $"0x{k.Value:X8},{(k.IsChecked ? 1 : 0)}").ToArray());
            }
            else
            {
                // A null or empty list clears an existing collection instead of writing a new one.
                sc = ApplicationSettingsExtensions.GetValueOrDefault<StringCollection>(Settings.Default, propName);
                if (sc == null || sc.Count == 0)
                    return;
                sc.Clear();
            }

            ApplicationSettingsExtensions.TrySetValue<StringCollection>(Settings.Default, propName, sc);
        }
        #endregion

        /// <summary>
        /// Embedded quotes are doubled, and the value is quoted when it contains the separator.
        /// Null and empty values pass through unchanged.
        /// </summary>
        private string EscapeCSV(string value, char separator = ';')
        {
            if (value != null && value.Length > 0)
            {
                // For 5" x;2 the quote is doubled to 5"" x;2 and, because of the ';', the whole
                // value is wrapped as "5"" x;2". A value with quotes but no separator has them
                // doubled and is left unwrapped.
                if (value.IndexOf('"') != -1)
                {
                    value = value.Replace("\"", "\"\"");
                }
                if (value.IndexOf(separator) != -1)
                {
                    value = "\"" + value + "\"";
                }
            }
            return value;
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            string fileName;
            using (var dlg = new SaveFileDialog()
            {
                Filter = string.Format(StringsLocale.File_FilterGeneric, "CSV", "csv"),
                FilterIndex = 0,
                DefaultExt = ".csv",
            })
            {
                if (_lastScan.HasValue)
                {
                    // _lastScan holds a UTC time, and the name uses it as it is.
                    dlg.FileName = StringsLocale.Conflicts + "_" + _lastScan.Value.ToString("yyyyMMdd_hhmmss") + ".csv";
                }
                else
                {
                    dlg.FileName = StringsLocale.Conflicts + ".csv";
                }

                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                fileName = dlg.FileName;
            }

            // Locations are written relative to the parent of the documents folder.
            var documentRoot = Path.GetDirectoryName(GameInstallation.GetDocumentsDir());
            // Maps each column's Index to its output cell.
            var collection = new int[this.gridView.Columns.Count];
            var builder = new StringBuilder(2048);

            // Each data row starts with its running number under "#". Group rows leave that cell
            // empty.
            builder.Append("#;");
            // Columns are visited in display order, so header cells line up with the data cells
            // set through collection.
            foreach (ColumnHeader col in this.gridView.Columns.OfType<ColumnHeader>().OrderBy(k => k.DisplayIndex))
            {
                // The column in display position 1 is written as two empty header cells: one for
                // the nested name of child rows and one for the type. The type column's own header
                // is never written.
                if (col.DisplayIndex == 1)
                {
                    builder.Append(";;");
                }
                else if (col != colType)
                {
                    // Other headers are written escaped, one cell each.
                    builder.Append((EscapeCSV(col.Text, ';') ?? "")).Append(';');
                }
                // Maps each column to its output cell. With the designer order, name goes to cell
                // 0, status to 3, priority to 4, modified to 5, location to 6 and size to 7.
                collection[col.Index] = col.DisplayIndex + (col.Index > 0 ? 1 : 0);
            }
            // The Resources header closes the header row. Only nested rows fill that cell.
            builder.Append(EscapeCSV(StringsLocale.Column_Resources, ';') + ";");
            builder.AppendLine();

            // Export is enabled only after a successful run, when _items holds the shown tree.
            foreach (TreeGridItemEx root in _items)
            {
                // Each group starts with its name in brackets in the second cell.
                builder.Append(';').Append('[').Append(EscapeCSV(root.Name, ';')).Append(']').AppendLine();
                int rootIndex = 0;
                foreach (TreeGridItemEx leaf in root.Children)
                {
                    // The running number restarts at 1 in each group.
                    builder.Append(++rootIndex).Append(';');
                    var row = (string[])leaf.Values;
                    var length = row.Length;
                    // One extra cell makes room for the nested-name column.
                    var column = new string[length + 1];
                    // The top-level file name goes in cell 0. Nested rows write theirs one cell to
                    // the right.
                    column[collection[0]] = Path.GetFileName(leaf.Name);
                    // The location cell is rebuilt from the full path rather than the shortened
                    // display text.
                    column[collection[1]] = Path.GetDirectoryName(leaf.Name);
                    // For a documents dir "D:\Docs\Game", documentRoot is "D:\Docs" and
                    // "D:\Docs\Game\Mods\x.package" is written as "Game\Mods".
                    if (documentRoot.Length > 0 && leaf.Name.StartsWith(documentRoot))
                    {
                        column[collection[1]] = column[collection[1]].Substring(documentRoot.Length).TrimStart(new char[] { '\\', '/' });
                    }
                    // Cells from index 2 on are copied as shown, with collection placing them in
                    // display order.
                    for (int i = 2; i < length; ++i)
                    {
                        column[collection[i]] = row[i];
                    }
                    // Null cells are written as empty, so every row has the same number of cells.
                    foreach (var c in column)
                    {
                        builder.Append(EscapeCSV(c ?? "", ';')).Append(';');
                    }
                    builder.AppendLine();
                    // A top-level row without children ends here, as broken rows do.
                    if (leaf.Count == 0)
                        continue;

                    // Conflict and override entries list their by-file group. Clone and modified
                    // entries list their own children.
                    TreeGridItemCollection nodes = !leaf.Children[0].IsFile ?
                        (leaf.Children[1].Count > 0 ? leaf.Children[1].Children : null) : leaf.Children;

                    // Conflict and override files with an empty by-file group list nothing beneath
                    // them.
                    if (nodes != null)
                    {
                        foreach (TreeGridItemEx _leaf in nodes)
                        {
                            builder.Append(';');
                            row = (string[])_leaf.Values;
                            length = row.Length;
                            column = new string[length + 1];
                            // Nested rows write their name one cell right of the top-level name.
                            column[collection[0] + 1] = Path.GetFileName(_leaf.Name);
                            column[collection[1]] = Path.GetDirectoryName(_leaf.Name);
                            if (documentRoot.Length > 0 && _leaf.Name.StartsWith(documentRoot))
                            {
                                column[collection[1]] = column[collection[1]].Substring(documentRoot.Length).TrimStart(new char[] { '\\', '/' });
                            }

                            for (int i = 2; i < length; ++i)
                            {
                                column[collection[i]] = row[i];
                            }
                            foreach (var c in column)
                            {
                                builder.Append(EscapeCSV(c ?? "", ';')).Append(';');
                            }
                            // Nested rows end with the names of their child rows, joined by
                            // commas, under the Resources header.
                            builder.Append(EscapeCSV(string.Join(",", _leaf.Children.Select(k => k.Name)), ';'));
                            builder.AppendLine();
                        }
                    }
                }

                // A blank line separates the groups.
                builder.AppendLine();
            }

            try
            {
                // Encoding.UTF8 makes StreamWriter start the file with a byte-order mark.
                using (var stream = new StreamWriter(fileName, false, Encoding.UTF8))
                    stream.Write(builder.ToString());
            }
            catch
            {
                // Any write failure is reported with the file name only.
                MessageBox.Show(this, "Cannot save '" + fileName + "'.");
            }
        }
        #region Designer

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The column DisplayIndex values set here decide the CSV output cells,
        /// the sort key picked in SetSortedColumn and which cells CreateView colours, and colType
        /// starts at width 0. CheckBoxes with stateImageList lets each row's check state show as an
        /// expand glyph.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.lbBoldDesc = new System.Windows.Forms.Label();
            this.lbItalicDesc = new System.Windows.Forms.Label();
            this.lkResetCache = new System.Windows.Forms.LinkLabelv3();
            this.gridView = new SeldaZa.Windows.Forms.ListViewAeroNew();
            this.colName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colLocation = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colSize = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colPriority = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colModified = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colStatus = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.stateImageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbNoticeMessage = new System.Windows.Forms.Label();
            this.imageBox1 = new SeldaZa.Windows.Forms.ImageBox();
            this.lbIntro = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnFind = new System.Windows.Forms.Button();
            this.layoutFolders = new System.Windows.Forms.FlowLayoutPanel();
            this.folderGameToggle = new System.Windows.Forms.CheckBox();
            this.folderModsToggle = new System.Windows.Forms.CheckBox();
            this.layoutCustoms = new System.Windows.Forms.FlowLayoutPanel();
            this.folderCustomsToggle = new System.Windows.Forms.CheckBox();
            this.lkEditFolders = new System.Windows.Forms.LinkLabelv3();
            this.spinner = new System.Windows.Forms.PictureBox();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lbState = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbResult = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbSpring = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbLastScan = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnExportToCSV = new SeldaZa.Windows.Forms.StatusStripButton();
            this.filterBox1 = new FilterBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.layoutFolders.SuspendLayout();
            this.layoutCustoms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinner)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gridView, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lbIntro, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.filterBox1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(9, 9);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(736, 421);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 4;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel4, 2);
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Controls.Add(this.lbBoldDesc, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lbItalicDesc, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lkResetCache, 3, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 68);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(736, 20);
            this.tableLayoutPanel4.TabIndex = 4;
            // 
            // lbBoldDesc
            // 
            this.lbBoldDesc.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbBoldDesc.AutoSize = true;
            this.lbBoldDesc.BackColor = System.Drawing.Color.DodgerBlue;
            this.lbBoldDesc.ForeColor = System.Drawing.Color.White;
            this.lbBoldDesc.Location = new System.Drawing.Point(3, 0);
            this.lbBoldDesc.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lbBoldDesc.Name = "lbBoldDesc";
            this.lbBoldDesc.Padding = new System.Windows.Forms.Padding(2, 3, 0, 4);
            this.lbBoldDesc.Size = new System.Drawing.Size(68, 20);
            this.lbBoldDesc.TabIndex = 1;
            this.lbBoldDesc.Text = "duplicate file";
            this.lbBoldDesc.UseMnemonic = false;
            // 
            // lbItalicDesc
            // 
            this.lbItalicDesc.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbItalicDesc.AutoSize = true;
            this.lbItalicDesc.BackColor = System.Drawing.Color.Purple;
            this.lbItalicDesc.ForeColor = System.Drawing.Color.White;
            this.lbItalicDesc.Location = new System.Drawing.Point(71, 0);
            this.lbItalicDesc.Margin = new System.Windows.Forms.Padding(0);
            this.lbItalicDesc.Name = "lbItalicDesc";
            this.lbItalicDesc.Padding = new System.Windows.Forms.Padding(2, 3, 0, 4);
            this.lbItalicDesc.Size = new System.Drawing.Size(93, 20);
            this.lbItalicDesc.TabIndex = 3;
            this.lbItalicDesc.Text = "contains changes";
            this.lbItalicDesc.UseMnemonic = false;
            // 
            // lkResetCache
            // 
            this.lkResetCache.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lkResetCache.AutoSize = true;
            this.lkResetCache.Location = new System.Drawing.Point(667, 3);
            this.lkResetCache.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lkResetCache.Name = "lkResetCache";
            this.lkResetCache.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lkResetCache.Size = new System.Drawing.Size(69, 14);
            this.lkResetCache.TabIndex = 4;
            this.lkResetCache.TabStop = true;
            this.lkResetCache.Text = "Reset Cache";
            this.lkResetCache.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkResetCache_LinkClicked);
            // 
            // gridView
            // 
            this.gridView.CheckBoxes = true;
            this.gridView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colLocation,
            this.colSize,
            this.colType,
            this.colPriority,
            this.colModified,
            this.colStatus});
            this.tableLayoutPanel1.SetColumnSpan(this.gridView, 2);
            this.gridView.Dock = DockStyle.Fill;
            this.gridView.Enabled = false;
            this.gridView.Location = new System.Drawing.Point(3, 119);
            this.gridView.MultiSelect = false;
            this.gridView.Name = "gridView";
            this.gridView.Size = new System.Drawing.Size(730, 281);
            this.gridView.SmallImageList = this.smallImageList;
            this.gridView.StateImageList = this.stateImageList;
            this.gridView.TabIndex = 0;
            this.gridView.View = System.Windows.Forms.View.Details;
            this.gridView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.gridView_ColumnClick);
            this.gridView.ItemActivate += new System.EventHandler(this.gridView_ItemActivate);
            this.gridView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.gridView_ItemChecked);
            // 
            // colName
            // 
            this.colName.Text = "Nom";
            this.colName.Width = 283;
            // 
            // colLocation
            // 
            this.colLocation.DisplayIndex = 5;
            this.colLocation.Text = "Location";
            this.colLocation.Width = 102;
            // 
            // colSize
            // 
            this.colSize.DisplayIndex = 6;
            this.colSize.Text = "Size";
            this.colSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colSize.Width = 63;
            // 
            // colType
            // 
            this.colType.DisplayIndex = 1;
            this.colType.Text = "Type";
            this.colType.Width = 0;
            // 
            // colPriority
            // 
            this.colPriority.DisplayIndex = 3;
            this.colPriority.Text = "Priority";
            this.colPriority.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colPriority.Width = 45;
            // 
            // colModified
            // 
            this.colModified.DisplayIndex = 4;
            this.colModified.Text = "Last Modified";
            this.colModified.Width = 120;
            // 
            // colStatus
            // 
            this.colStatus.DisplayIndex = 2;
            this.colStatus.Text = "Status";
            this.colStatus.Width = 90;
            // 
            // smallImageList
            // 
            this.smallImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.smallImageList.ImageSize = new System.Drawing.Size(1, 21);
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // stateImageList
            // 
            this.stateImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.stateImageList.ImageSize = new System.Drawing.Size(13, 13);
            this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.lbNoticeMessage, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.imageBox1, 0, 0);
            this.tableLayoutPanel2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 406);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(730, 15);
            this.tableLayoutPanel2.TabIndex = 5;
            // 
            // lbNoticeMessage
            // 
            this.lbNoticeMessage.AutoSize = true;
            this.lbNoticeMessage.Location = new System.Drawing.Point(18, 1);
            this.lbNoticeMessage.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.lbNoticeMessage.Name = "lbNoticeMessage";
            this.lbNoticeMessage.Size = new System.Drawing.Size(16, 13);
            this.lbNoticeMessage.TabIndex = 2;
            this.lbNoticeMessage.Text = "...";
            // 
            // imageBox1
            // 
            this.imageBox1.Image = Properties.Resources.exclamation4;
            this.imageBox1.Location = new System.Drawing.Point(0, 0);
            this.imageBox1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.RenderQuality.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            this.imageBox1.RenderQuality.GlobalQuality = (SeldaZa.Windows.Forms.ImageBoxRenderOptionsQuality)4;
            this.imageBox1.RenderQuality.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            this.imageBox1.RenderQuality.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
            this.imageBox1.Size = new System.Drawing.Size(15, 15);
            // 
            // lbIntro
            // 
            this.lbIntro.AutoSize = true;
            this.lbIntro.Location = new System.Drawing.Point(0, 3);
            this.lbIntro.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lbIntro.Name = "lbIntro";
            this.lbIntro.Size = new System.Drawing.Size(252, 39);
            this.lbIntro.TabIndex = 0;
            this.lbIntro.Text = "Reports any conflicting, broken or incompatible files.\r\nNote: This tool does not d" +
    "istinguish recolors!\r\n ";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Right));
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.btnFind, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.layoutFolders, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(544, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(192, 68);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Right));
            this.btnFind.AutoSize = true;
            this.btnFind.Location = new System.Drawing.Point(99, 3);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(90, 62);
            this.btnFind.TabIndex = 1;
            this.btnFind.Text = "Find";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // layoutFolders
            // 
            this.layoutFolders.AutoSize = true;
            this.layoutFolders.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutFolders.Controls.Add(this.folderGameToggle);
            this.layoutFolders.Controls.Add(this.folderModsToggle);
            this.layoutFolders.Controls.Add(this.layoutCustoms);
            this.layoutFolders.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.layoutFolders.Location = new System.Drawing.Point(3, 3);
            this.layoutFolders.Name = "layoutFolders";
            this.layoutFolders.Size = new System.Drawing.Size(90, 62);
            this.layoutFolders.TabIndex = 2;
            // 
            // folderGameToggle
            // 
            this.folderGameToggle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.folderGameToggle.AutoSize = true;
            this.folderGameToggle.Checked = true;
            this.folderGameToggle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.folderGameToggle.Location = new System.Drawing.Point(5, 3);
            this.folderGameToggle.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.folderGameToggle.Name = "folderGameToggle";
            this.folderGameToggle.Size = new System.Drawing.Size(54, 17);
            this.folderGameToggle.TabIndex = 5;
            this.folderGameToggle.Text = "Game";
            this.folderGameToggle.UseVisualStyleBackColor = true;
            this.folderGameToggle.CheckedChanged += new System.EventHandler(this.folderToggle_CheckedChanged);
            // 
            // folderModsToggle
            // 
            this.folderModsToggle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.folderModsToggle.AutoSize = true;
            this.folderModsToggle.Checked = true;
            this.folderModsToggle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.folderModsToggle.Location = new System.Drawing.Point(5, 23);
            this.folderModsToggle.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.folderModsToggle.Name = "folderModsToggle";
            this.folderModsToggle.Size = new System.Drawing.Size(52, 17);
            this.folderModsToggle.TabIndex = 6;
            this.folderModsToggle.Text = "Mods";
            this.folderModsToggle.UseVisualStyleBackColor = true;
            this.folderModsToggle.CheckedChanged += new System.EventHandler(this.folderToggle_CheckedChanged);
            // 
            // layoutCustoms
            // 
            this.layoutCustoms.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.layoutCustoms.AutoSize = true;
            this.layoutCustoms.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutCustoms.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.layoutCustoms.Controls.Add(this.folderCustomsToggle);
            this.layoutCustoms.Controls.Add(this.lkEditFolders);
            this.layoutCustoms.Location = new System.Drawing.Point(1, 40);
            this.layoutCustoms.Margin = new System.Windows.Forms.Padding(1, 0, 2, 1);
            this.layoutCustoms.Name = "layoutCustoms";
            this.layoutCustoms.Size = new System.Drawing.Size(87, 21);
            this.layoutCustoms.TabIndex = 7;
            this.layoutCustoms.WrapContents = false;
            // 
            // folderCustomsToggle
            // 
            this.folderCustomsToggle.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.folderCustomsToggle.AutoSize = true;
            this.folderCustomsToggle.Checked = true;
            this.folderCustomsToggle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.folderCustomsToggle.Location = new System.Drawing.Point(3, 2);
            this.folderCustomsToggle.Margin = new System.Windows.Forms.Padding(3, 2, 0, 0);
            this.folderCustomsToggle.Name = "folderCustomsToggle";
            this.folderCustomsToggle.Size = new System.Drawing.Size(57, 17);
            this.folderCustomsToggle.TabIndex = 2;
            this.folderCustomsToggle.Text = "Others";
            this.folderCustomsToggle.UseVisualStyleBackColor = true;
            this.folderCustomsToggle.CheckedChanged += new System.EventHandler(this.folderToggle_CheckedChanged);
            // 
            // lkEditFolders
            // 
            this.lkEditFolders.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lkEditFolders.AutoSize = true;
            this.lkEditFolders.Enabled = false;
            this.lkEditFolders.Location = new System.Drawing.Point(60, 3);
            this.lkEditFolders.Margin = new System.Windows.Forms.Padding(0);
            this.lkEditFolders.Name = "lkEditFolders";
            this.lkEditFolders.Size = new System.Drawing.Size(25, 13);
            this.lkEditFolders.TabIndex = 5;
            this.lkEditFolders.TabStop = true;
            this.lkEditFolders.Text = "Edit";
            this.lkEditFolders.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkEditFolders_LinkClicked);
            // 
            // spinner
            // 
            this.spinner.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.spinner.BackColor = System.Drawing.SystemColors.Window;
            this.spinner.Enabled = false;
            this.spinner.Location = new System.Drawing.Point(273, 245);
            this.spinner.Name = "spinner";
            this.spinner.Size = new System.Drawing.Size(234, 59);
            this.spinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.spinner.TabIndex = 2;
            this.spinner.TabStop = false;
            this.spinner.Visible = false;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem1.Text = "toolStripMenuItem1";
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.Color.DodgerBlue;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbState,
            this.lbResult,
            this.lbSpring,
            this.lbLastScan,
            this.btnExportToCSV});
            this.statusStrip.Location = new System.Drawing.Point(0, 439);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.Size = new System.Drawing.Size(754, 22);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip2";
            // 
            // lbState
            // 
            this.lbState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lbState.ForeColor = System.Drawing.Color.White;
            this.lbState.Image = Properties.Resources.animated_dots;
            this.lbState.ImageTransparentColor = System.Drawing.Color.Black;
            this.lbState.Name = "lbState";
            this.lbState.Size = new System.Drawing.Size(39, 17);
            this.lbState.Text = "Ready";
            this.lbState.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // lbResult
            // 
            this.lbResult.ForeColor = System.Drawing.Color.White;
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(156, 17);
            this.lbResult.Text = "Found: 0 item(s), done in 0 s";
            this.lbResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbResult.Visible = false;
            // 
            // lbSpring
            // 
            this.lbSpring.Name = "lbSpring";
            this.lbSpring.Size = new System.Drawing.Size(677, 17);
            this.lbSpring.Spring = true;
            // 
            // lbLastScan
            // 
            this.lbLastScan.ForeColor = System.Drawing.Color.White;
            this.lbLastScan.Name = "lbLastScan";
            this.lbLastScan.Size = new System.Drawing.Size(128, 17);
            this.lbLastScan.Text = "Last scan: 0/0/0 0:00:00";
            this.lbLastScan.Visible = false;
            // 
            // btnExportToCSV
            // 
            this.btnExportToCSV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExportToCSV.Enabled = false;
            this.btnExportToCSV.ForeColor = System.Drawing.Color.White;
            this.btnExportToCSV.Image = Properties.Resources.Save_16x_white;
            this.btnExportToCSV.Name = "btnExportToCSV";
            this.btnExportToCSV.Size = new System.Drawing.Size(23, 20);
            this.btnExportToCSV.Text = "Export";
            this.btnExportToCSV.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // filterBox1
            // 
            this.filterBox1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.tableLayoutPanel1.SetColumnSpan(this.filterBox1, 2);
            this.filterBox1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.filterBox1.Location = new System.Drawing.Point(3, 91);
            this.filterBox1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this.filterBox1.Name = "filterBox1";
            this.filterBox1.Size = new System.Drawing.Size(730, 24);
            this.filterBox1.TabIndex = 6;
            this.filterBox1.FilterTextClearClicked += new System.EventHandler(this.filterBox1_FilterTextClearClicked);
            this.filterBox1.FiltersChooseClicked += new System.EventHandler<FilterBoxChooseFiltersClickedEventArgs>(this.filterBox1_FiltersChooseClicked);
            this.filterBox1.FiltersRemoveClicked += new System.EventHandler(this.filterBox1_FiltersRemoveClicked);
            this.filterBox1.TextTick += new System.EventHandler<TextTickEventArgs>(this.filterBox1_TextTick);
            // 
            // FindConflictsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(754, 461);
            this.Controls.Add(this.spinner);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip);
            this.MinimumSize = new System.Drawing.Size(650, 300);
            this.Name = "FindConflictsForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Find Conflicts";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox1)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.layoutFolders.ResumeLayout(false);
            this.layoutFolders.PerformLayout();
            this.layoutCustoms.ResumeLayout(false);
            this.layoutCustoms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinner)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Each row's Tag is its TreeGridItemEx, and its Checked state is that node's expanded
        /// flag.
        /// </summary>
        private SeldaZa.Windows.Forms.ListViewAeroNew gridView;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colLocation;
        private System.Windows.Forms.ColumnHeader colSize;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbIntro;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.PictureBox spinner;
        private System.Windows.Forms.ImageList smallImageList;
        private System.Windows.Forms.ImageList stateImageList;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lbNoticeMessage;
        private SeldaZa.Windows.Forms.ImageBox imageBox1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel lbState;
        private System.Windows.Forms.ToolStripStatusLabel lbResult;
        private System.Windows.Forms.ToolStripStatusLabel lbLastScan;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label lbBoldDesc;
        private System.Windows.Forms.Label lbItalicDesc;
        private System.Windows.Forms.LinkLabelv3 lkResetCache;
        private FilterBox filterBox1;
        private System.Windows.Forms.ToolStripStatusLabel lbSpring;
        private System.Windows.Forms.ColumnHeader colPriority;
        private System.Windows.Forms.ColumnHeader colModified;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private SeldaZa.Windows.Forms.StatusStripButton btnExportToCSV;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.FlowLayoutPanel layoutFolders;
        private System.Windows.Forms.CheckBox folderGameToggle;
        private System.Windows.Forms.CheckBox folderModsToggle;
        private System.Windows.Forms.FlowLayoutPanel layoutCustoms;
        private System.Windows.Forms.CheckBox folderCustomsToggle;
        private System.Windows.Forms.LinkLabelv3 lkEditFolders;
        #endregion


        #region Sorting
        /// <summary>
        /// Last direction per column index, kept so a column resumes its direction when clicked
        /// again after another.
        /// </summary>
        Dictionary<int, System.ComponentModel.ListSortDirection> sortedColumns;
        SortDataColumn sortedDataColumn;
        /// <summary>
        /// Index of the column sorted last. It stays -1 before any sort, which makes RefreshView
        /// skip sorting.
        /// </summary>
        int sortedColumn = -1;          // unsorted

        /// <summary>
        /// A header click sorts by that column.
        /// </summary>
        private void gridView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            SetSortedColumn(e.Column);
        }

        /// <summary>
        /// Sorting is blocked while a scan runs, because the tree is being replaced.
        /// </summary>
        private void SetSortedColumn(int columnIndex)
        {
            if (_stateRun)
                return;
            _stateRun = false;
            if (sortedColumns == null)
            {
                sortedColumns = new Dictionary<int, System.ComponentModel.ListSortDirection>();
            }
            if (columnIndex != -1)
            {
                // The previous column's arrow is cleared below when a different column is chosen.
                var previousCol = sortedColumn == -1 ? null : gridView.Columns[sortedColumn];
                var currentCol = gridView.Columns[columnIndex];

                // The first click on a column sorts ascending. Clicking the same column again
                // flips direction, since XOR with Descending turns 0 into 1 and back. Another
                // column resumes its last direction.
                if (!sortedColumns.TryGetValue(columnIndex, out var dir))
                    dir = System.ComponentModel.ListSortDirection.Ascending;
                else if (sortedColumn == columnIndex)
                    dir ^= System.ComponentModel.ListSortDirection.Descending;
                sortedColumns[columnIndex] = dir;

                SortDataColumn _dataColumn;
                // The data column is chosen by display position, not by column index.
                switch (currentCol.DisplayIndex)
                {
                    default: return;
                    // With the designer order, Location sorts by Path, Modified by Date, Status by
                    // State, Size by FileSize and Priority by Priority.
                    case 0: _dataColumn = SortDataColumn.Name; break;
                    case 1: _dataColumn = SortDataColumn.Type; break;
                    case 2: _dataColumn = SortDataColumn.State; break;
                    case 3: _dataColumn = SortDataColumn.Priority; break;
                    case 4: _dataColumn = SortDataColumn.Date; break;
                    case 5: _dataColumn = SortDataColumn.Path; break;
                    case 6: _dataColumn = SortDataColumn.FileSize; break;
                }

                // Sorts the stored tree in place before the rows are rebuilt.
                SortColumn(columnIndex, _dataColumn, dir);

                sortedColumn = columnIndex;
                sortedDataColumn = _dataColumn;

                try
                {
                    this._checkedEventDisabledCount++;
                    this.gridView.BeginUpdate();
                    if (previousCol != null && previousCol != currentCol)
                    {
                        gridView.SetColumnSortArrow(previousCol, 0);
                    }
                    // 1 shows an ascending arrow and -1 a descending one, while 0 clears it.
                    gridView.SetColumnSortArrow(currentCol, dir == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1);
                    // The whole list is rebuilt from the sorted tree, keeping the expanded state.
                    gridView.Items.Clear();
                    CreateView(_items);
                }
                finally
                {
                    gridView.EndUpdate();
                    this._checkedEventDisabledCount--;
                }
            }
        }

        /// <summary>
        /// Reapplies the last sort to a new tree. RefreshView calls this before rows are created.
        /// </summary>
        private void SortColumn(TreeGridItemCollection items)
        {
            if (sortedColumn != -1 && sortedColumns.ContainsKey(sortedColumn))
                SortColumn(items, sortedColumn, sortedDataColumn, sortedColumns[sortedColumn]);
        }
        /// <summary>
        /// Sorts the children of every expandable node, walking depth-first with a stack.
        /// </summary>
        private void SortColumn(TreeGridItemCollection items, int columnIndex, SortDataColumn sortDataColumn, System.ComponentModel.ListSortDirection sortDirection)
        {
            if (items == null)
                return;

            // Pushed in reverse so the first item is popped first.
            var stack = new Stack<TreeGridItemEx>(512);
            for (int i = items.Count - 1; i >= 0; --i)
                stack.Push(items[i]);

            // Comparisons are built once and reused for every node.
            var defaultComparison = GetDefaultComparison(columnIndex, sortDataColumn, sortDirection);
            var specialComparison = GetSpecialComparison(sortDataColumn, sortDirection);

            while (stack.Count > 0)
            {
                var item = stack.Pop();
                // Leaves and non-expandable nodes have nothing to sort.
                if (item.Count == 0 || !item.IsExpandable)
                    continue;

                // A single child needs no sort.
                if (item.Count > 1)
                {
                    // File rows sort by priority, or by their FileSource for path, date and size.
                    // (uint)(column - 4) <= 2 picks those three, and for Name, 0 - 4 wraps to
                    // 4294967292. Everything else compares the cell text at columnIndex, ignoring
                    // case.
                    if (item[0].IsFile || item[0].IsItem)
                        item.Children.Sort(item[0].IsFile ?
                        (sortDataColumn == SortDataColumn.Priority ? specialComparison :
                         (
                             (uint)(sortDataColumn - 4) <= 2u ? (item[0].FileSource != null ? specialComparison : defaultComparison) : defaultComparison
                         ))
                        : defaultComparison);
                }

                // Every child is pushed, so nested levels such as key rows under file rows are
                // sorted too.
                for (int i = item.Count - 1; i >= 0; --i)
                    stack.Push(item[i]);
            }
        }

        private void SortColumn()
        {
            SortColumn(_items);
        }
        private void SortColumn(int columnIndex, SortDataColumn sortDataColumn, System.ComponentModel.ListSortDirection sortDirection)
        {
            SortColumn(_items, columnIndex, sortDataColumn, sortDirection);
        }

        /// <summary>
        /// Compares the cell text at columnIndex, a column Index rather than a display position,
        /// ignoring case.
        /// </summary>
        private Comparison<TreeGridItemEx> GetDefaultComparison(int columnIndex, SortDataColumn sortDataColumn, System.ComponentModel.ListSortDirection sortDirection)
        {
            if (sortDirection == System.ComponentModel.ListSortDirection.Ascending)
            {
                return (a, b) => StringComparer.OrdinalIgnoreCase.Compare(a.Values[columnIndex], b.Values[columnIndex]);
            }
            else
            {
                return (a, b) => -StringComparer.OrdinalIgnoreCase.Compare(a.Values[columnIndex], b.Values[columnIndex]);
            }
        }
        /// <summary>
        /// Returns null for Name, Type and State, and SortColumn picks defaultComparison for those.
        /// </summary>
        private Comparison<TreeGridItemEx> GetSpecialComparison(SortDataColumn sortDataColumn, System.ComponentModel.ListSortDirection sortDirection)
        {
            switch (sortDataColumn)
            {
                case SortDataColumn.Name:
                case SortDataColumn.Type:
                case SortDataColumn.State:
                    break;
                case SortDataColumn.Priority:
                    {
                        if (sortDirection == System.ComponentModel.ListSortDirection.Ascending)
                        {
                            // A row without a priority sorts as 0.
                            return (a, b) => a.Priority.GetValueOrDefault().CompareTo(b.Priority.GetValueOrDefault());
                        }
                        else
                        {
                            return (a, b) => -(a.Priority.GetValueOrDefault().CompareTo(b.Priority.GetValueOrDefault()));
                        }
                    }
                case SortDataColumn.Path:
                    {
                        if (sortDirection == System.ComponentModel.ListSortDirection.Ascending)
                        {
                            return (a, b) =>
                            {
                                // Sorts by containing folder first, then by file name, both
                                // ignoring case. Descending negates both steps.
                                var h = StringComparer.OrdinalIgnoreCase.Compare(a.FileSource.Parent.FullName, b.FileSource.Parent.FullName);
                                if (h != 0)
                                {
                                    return h;
                                }
                                return StringComparer.OrdinalIgnoreCase.Compare(a.FileSource.Name, b.FileSource.Name);
                            };
                        }
                        else
                        {
                            return (a, b) =>
                            {
                                var h = -StringComparer.OrdinalIgnoreCase.Compare(a.FileSource.Parent.FullName, b.FileSource.Parent.FullName);
                                if (h != 0)
                                {
                                    return h;
                                }
                                return -StringComparer.OrdinalIgnoreCase.Compare(a.FileSource.Name, b.FileSource.Name);
                            };
                        }
                    }
                case SortDataColumn.Date:
                    {
                        if (sortDirection == System.ComponentModel.ListSortDirection.Ascending)
                        {
                            // Compares UTC times, so time-zone or daylight shifts do not reorder
                            // files.
                            return (a, b) => a.FileSource.TimestampUtc.CompareTo(b.FileSource.TimestampUtc);
                        }
                        else
                        {
                            return (a, b) => -(a.FileSource.TimestampUtc.CompareTo(b.FileSource.TimestampUtc));
                        }
                    }
                case SortDataColumn.FileSize:
                    {
                        if (sortDirection == System.ComponentModel.ListSortDirection.Ascending)
                        {
                            // Compares raw byte lengths rather than the formatted size text.
                            return (a, b) => a.FileSource.Length.CompareTo(b.FileSource.Length);
                        }
                        else
                        {
                            return (a, b) => -(a.FileSource.Length.CompareTo(b.FileSource.Length));
                        }
                    }
            }

            return null;
        }

        /// <summary>
        /// Path, Date and FileSize are 4 to 6, the values SortColumn selects with its unsigned
        /// range check. Display positions 4 and 5 map to Date and Path, the reverse of their enum
        /// order.
        /// </summary>
        enum SortDataColumn : int
        {
            Name,
            Type,
            State,
            Priority,
            Path,
            Date,
            FileSize,
        }
        #endregion
    }
}
