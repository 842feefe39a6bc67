/*
 * Scans tray items for the custom-content packages they use and shows the results in linked grids.
 * btnScan_Click collects tray items from the owning dialog according to the chosen source and
 * mode, runs CCTracker4.FindUsages on them, and wraps the results in a ScanResult whose
 * SortableBindingList feeds dgv; LoadResult then filters that list by the Show choice. Selecting a
 * package row fills dgvTGIs with its resource keys while the right view is shown. Selecting keys
 * fills dgvTrayItems with the tray items that own them, and selecting tray items fills dgvSims
 * with per-sim usage counts. The _viewInfo struct carries this selection chain, and
 * SaveState/RestoreState wrap each reload so scroll and selection survive. Row colors are applied
 * lazily to the visible rows only.
 */
#nullable disable
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Sims4TrayImporter.CCTracking;
using Sims4TrayImporter.Properties;
using static Sims4TrayImporter.CCTracking.CCTracker4;
using Sims4TrayImporter.Standard;
using Sims4TrayImporter.Standard.NativeMethods;
using Sims4.GameInfo;
using Sims4.UserData;
using DRASANEX.Sims4.Network.Exchange;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Persistence.FileSerialization;
using DRASANEX.Sims4.Persistence.Outfits;
using Sims4.GameData.Component.Keys;
using Directory = System.IO.Directory;
using ResourceKey = DRASANEX.Sims4.Network.ResourceKeys.ResourceKey;

namespace Sims4TrayImporter.Dialogs.Controls
{
    using SimData = DRASANEX.Sims4.Persistence.FileSerialization.SimData;

    internal partial class PackageUsagesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owning dialog: supplies the displayed, loaded and selected tray items read by
        /// btnScan_Click, and the current item that SaveState stores for row highlighting.
        /// </summary>
        private PackageUsagesDialog _dlg = null;
        /// <summary>
        /// Wraps dgv sorting; its ColumnSorting and ColumnSorted events detach and then reattach
        /// dgv_SelectionChanged around each sort.
        /// </summary>
        private DataGridViewColumnSortHelper _dgvSortHelper = null;
        private DataGridViewScrollRowIntoViewHelper _dgvScrollRowHelper = null;
        /// <summary>
        /// Mirrors whether panelRightView is shown; ShowRightView and HideRightView keep the two in
        /// step, and LoadFileSelection only loads resource keys while this is true.
        /// </summary>
        private bool STATE_rightViewVisible = false;
        /// <summary>
        /// Stays null until the first scan; choiceShow_SelectedIndexChanged checks for null before
        /// reloading.
        /// </summary>
        private ScanResult _lastScan = null;
        /// <summary>
        /// UTC last-write time of the tray folder as seen by the previous scan; DateTime.MinValue
        /// (Ticks 0) means no time is recorded, and any change clears TrayItemModelCache.
        /// </summary>
        private DateTime _lastCheck = DateTime.MinValue;
        /// <summary>
        /// Source, tray and saves mode indices are copied from the combo boxes at the moment Scan
        /// is pressed, not when the combos change.
        /// </summary>
        private int sourceMode;
        private int trayMode;
        private int savesMode;
        /// <summary>
        /// Struct value, so assigning it elsewhere copies every field; SaveState relies on this to
        /// take a snapshot before replacing it.
        /// </summary>
        private PackageUsagesForm.ViewInfo _viewInfo;

        public PackageUsagesForm(PackageUsagesDialog dlg)
        {
            _dlg = dlg;
            // -1 marks that no package row is active; the struct default would otherwise leave 0,
            // which is a real row index.
            _viewInfo.ActiveFileSelection = -1;

            // Must run before any of the control setup below, which reads the designer-created
            // grids and combos.
            InitializeComponent();

            // Sets the WinForms painting styles that double-buffer these grids, which reduces
            // flicker when rows are recolored during scroll and resize.
            StyleHelper.SetStyle(dgv, ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            StyleHelper.SetStyle(dgvTGIs, ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            StyleHelper.SetStyle(dgvTrayItems, ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            StyleHelper.SetStyle(dgvSims, ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            rtb.WordWrap = false;

            // Only the designer columns are shown; they bind through their DataPropertyName, and
            // unbound columns get their values from CellValueNeeded.
            dgv.AutoGenerateColumns = false;
            dgvTGIs.AutoGenerateColumns = false;
            dgvTrayItems.AutoGenerateColumns = false;
            dgvSims.AutoGenerateColumns = false;

            // Sims columns properties
            dgvSims.Columns[0].SortMode = DataGridViewColumnSortMode.Programmatic;
            // Programmatic sort mode stops the grid from sorting by itself;
            // dgvSims_ColumnHeaderMouseClick sorts the backing array and sets the glyph instead.
            dgvSims.Columns[1].SortMode = DataGridViewColumnSortMode.Programmatic;
            dgvSims.Columns[2].SortMode = DataGridViewColumnSortMode.Programmatic;
            dgvSims.Columns[3].SortMode = DataGridViewColumnSortMode.Programmatic;

            // resources(tgi) columns properties
            dgvTGIs.Columns[0].DefaultCellStyle.Format = "X16";
            // Column 0 shows the 64-bit instance as 16 uppercase hex digits, so 0x1A2B displays as
            // 0000000000001A2B; a null value shows all zeros.
            dgvTGIs.Columns[0].DefaultCellStyle.NullValue = "0000000000000000";
            dgvTGIs.Columns[1].DefaultCellStyle.Format = null;
            dgvTGIs.Columns[1].DefaultCellStyle.Format = "NULL";
            // Type and group columns use 8 hex digits, with zeros shown for null.
            dgvTGIs.Columns[2].DefaultCellStyle.Format = "X8";
            dgvTGIs.Columns[2].DefaultCellStyle.NullValue = "00000000";
            dgvTGIs.Columns[3].DefaultCellStyle.Format = "X8";
            dgvTGIs.Columns[3].DefaultCellStyle.NullValue = "00000000";

            // Drops the third designer entry, so the source list offers only Tray and Saves.
            cbSource.Items.RemoveAt(2);

            // Setting SelectedIndex raises the SelectedIndexChanged handlers: cbSource 0 enables
            // the tray controls, and choiceShow 0 syncs choiceShow2 but reloads nothing while
            // _lastScan is null.
            cbSource.SelectedIndex = 0;
            cbSourceTrayMode.SelectedIndex = 0;
            cbSourceSavesMode.SelectedIndex = 0;
            choiceShow.SelectedIndex = 0;
            choiceShow2.SelectedIndex = 0;

            // The sort helper is created after the grid columns exist, and its events are hooked
            // so selection handling is suspended while rows are reordered.
            _dgvSortHelper = new DataGridViewColumnSortHelper(dgv);
            _dgvSortHelper.ColumnSorting += _dgvSortHelper_ColumnSorting;
            _dgvSortHelper.ColumnSorted += _dgvSortHelper_ColumnSorted;
            _dgvScrollRowHelper = new DataGridViewScrollRowIntoViewHelper(dgv);
        }

        protected override void OnShown(EventArgs e)
        {
            // Only the base behavior runs; all loading waits for a Scan click.
            base.OnShown(e);
        }

        /// <summary>
        /// Handles both Scan buttons. First it checks whether the cached tray models are stale,
        /// then it scans the chosen items and rebinds the package grid while keeping the previous
        /// scroll and selection where possible.
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            try
            {
                // A changed last-write time on the tray folder is taken as a sign that tray files
                // changed, so parsed models are dropped and rebuilt on demand.
                if (Directory.Exists(GameInstallation.UserDataTrayDir))
                {
                    // File Caching
                    DateTime dirTime = Directory.GetLastWriteTimeUtc(GameInstallation.UserDataTrayDir);
                    // Any difference clears the cache, whether the time moved forward or backward.
                    if (dirTime.CompareTo(_lastCheck) != 0)
                    {
                        _lastCheck = dirTime;
                        TrayItemModelCache.Clear();
                    }
                }
                else if (_lastCheck.Ticks != 0)
                {
                    // The folder vanished after a time had been recorded: reset the time so that a
                    // reappearing folder clears the cache again.
                    _lastCheck = DateTime.MinValue;
                    TrayItemModelCache.Clear();
                }
            }
            catch (Exception)
            {
                // Any file-system error also clears the cache, so stale models are not reused.
                TrayItemModelCache.Clear();
            }

            try
            {
                // The wait cursor is restored in the finally block, including on each early return
                // below.
                Cursor = Cursors.WaitCursor;
                this.sourceMode = cbSource.SelectedIndex;
                TrayItem[] itemsToScan;
                switch (sourceMode)
                {
                    case 0 /*Tray*/:
                        this.trayMode = cbSourceTrayMode.SelectedIndex;
                        switch (trayMode)
                        {
                            case 0 /*Visibles (*)*/:
                                // Visibles: snapshots the dialog's displayed items into an array
                                // so later changes in the dialog do not affect this scan.
                                itemsToScan = _dlg.TrayItems.DisplayedItemsCache.ToArray();
                                break;
                            case 1 /*Selection*/:
                                var selection = _dlg.SelectedItemsGetter();
                                // A null or empty selection becomes an empty array, which takes
                                // the empty-result path below.
                                itemsToScan = (selection != null && selection.Length > 0) ? selection : Array.Empty<TrayItem>();
                                break;
                            case 2 /*All*/:
                            default:
                                // All, and any unexpected index, scans every loaded tray item.
                                itemsToScan = _dlg.TrayItems.LoadedItemsCache.ToArray();
                                break;
                        }
                        break;
                    case 1 /*Saves*/:
                        this.savesMode = cbSourceSavesMode.SelectedIndex;
                        return;
                    case 2 /*Tray + Saves*/:
                        this.trayMode = cbSourceTrayMode.SelectedIndex;
                        this.savesMode = cbSourceSavesMode.SelectedIndex;
                        return;
                    default:
                        return;
                }

                // With nothing to scan, an empty ScanResult is still built and bound, so the grid
                // is cleared instead of keeping stale rows, and _viewInfo is reset to its default
                // value.
                if (itemsToScan.Length == 0)
                {
                    var emptyResults = Array.Empty<PackageUsage>();
                    var emptySortableResults = new SortableBindingList<PackageUsage>(emptyResults);
                    var displayedResults = new BindingSource { DataSource = emptySortableResults };

                    _lastScan = new ScanResult
                    {
                        Items = Array.Empty<TrayItem>(),
                        CustomFolders = null,
                        Usages = emptyResults,
                        BindingSource = displayedResults,
                        DisplayedUsages = emptySortableResults,
                        showMode = -1
                    };

                    _viewInfo = default;
                    LoadResult(_lastScan, choiceShow.SelectedIndex);
                    return;
                }
                
                // Enabled custom folders from settings; an empty array turns custom search off for
                // this tracker.
                var customFolders = GetCustomFolders();
                var cte = new CCTracker4(true, true);
                // Errors from configuring custom search are ignored, and the tracker runs without
                // it.
                try
                {
                    cte.AllowCustomSearch = customFolders.Length != 0;
                    cte.CustomSearchFolders = customFolders;
                }
                catch (Exception) {  }
                // FindUsages reads each tray item's content through the loader, which goes via
                // TrayItemModelCache; the null-conditional yields null when Load returns null.
                var results = cte.FindUsages(itemsToScan, CancellationToken.None, item => TrayItemModel.Load(item)?.Binary);

                // Captures the scroll position and active package before the list is replaced, and
                // starts a fresh _viewInfo whose Current is the dialog's currently selected item.
                ViewInfo oldView = SaveState(true); 
                // Sorting by DisplayName actually reads the Name property and orders it with the
                // path comparer; SortableBindingList applies both maps in ApplySortInternal.
                SortableBindingList<PackageUsage> sortableResults = new SortableBindingList<PackageUsage>(results)
                {
                    AltSortProperties = new Dictionary<string, string>()
                    {
                        { nameof(PackageUsage.DisplayName), nameof(PackageUsage.Name) },
                    },
                    PropertyComparers = new Dictionary<string, IComparer>()
                    {
                        { nameof(PackageUsage.DisplayName), PathFullNameComparer.BasicOrdinal },
                    }
                };
                var displayedUsages = new BindingSource { DataSource = sortableResults };

                // showMode -1 differs from every Show index, which forces LoadResult to fill
                // DisplayedUsages for the first time.
                _lastScan = new ScanResult
                {
                    Items = itemsToScan,
                    CustomFolders = customFolders,
                    Usages = results,
                    BindingSource = displayedUsages,
                    DisplayedUsages = sortableResults,
                    showMode = -1
                };

                // LoadResult must run before RestoreState, because RestoreState searches the newly
                // filled DisplayedUsages for the old rows.
                LoadResult(_lastScan, choiceShow.SelectedIndex);
                RestoreState(oldView);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// One scan: the tray items scanned, the folders used, all usages found, and the filtered
        /// list bound to dgv; showMode is the filter currently loaded into DisplayedUsages, or -1
        /// for none.
        /// </summary>
        class ScanResult
        {
            public TrayItem[] Items;
            public string[] CustomFolders;
            public PackageUsage[] Usages;
            public BindingSource BindingSource;
            public SortableBindingList<PackageUsage> DisplayedUsages;
            public int showMode;
        }

        /// <summary>
        /// Static, so the cache is shared by every form instance and kept across scans until
        /// btnScan_Click clears it; keys are tray file names.
        /// </summary>
        static class TrayItemModelCache
        {
            static readonly ConcurrentDictionary<string, TrayItemModel> s_cache = new();

            /// <summary>
            /// Retourne le résultat mis en cache de l'analyse d'une résidence ou l'analyse du l'élément et ajoute le résultat au cache.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static TrayItemModel GetOrAdd(TrayItem tray)
            {
                // Lookup and insert are separate steps; only the first model added under a name is
                // kept in the dictionary.
                if (!s_cache.TryGetValue(tray.FileName, out TrayItemModel model))
                {
                    s_cache.TryAdd(tray.FileName, model = new TrayItemModel(tray));
                }
                return model;
            }

            /// <summary>
            /// Efface le cache.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static void Clear() => s_cache.Clear();
        }

        /// <summary>
        /// Row model for dgvTrayItems; the designer columns bind to Category, Name and Creator.
        /// </summary>
        class TrayItemModel
        {
            public TrayItemModel(TrayItem trayItem)
            {
                this.TrayItem = trayItem;
                TrayMetadata metadata = trayItem.Metadata;
                this.Name = metadata.Name;
                // Uses the modifier's name when a modifier id is set (nonzero), otherwise the
                // creator's name.
                this.Creator = metadata.ModifierId != 0L ? metadata.ModifierName : metadata.CreatorName;
                // Short codes for the Type column: HH household, BP blueprint, RO room, and N\A
                // for any other type.
                this.Category = metadata.Type switch
                {
                 DRASANEX.Sims4.Network.Consts.ExchangeItemTypes.HouseHold => "HH",
                 DRASANEX.Sims4.Network.Consts.ExchangeItemTypes.Blueprint => "BP",
                 DRASANEX.Sims4.Network.Consts.ExchangeItemTypes.Room => "RO",
                 _ => "N\\A",
                };
                this.ResourceUsageCount = 0;
                // The tray content is built once here and kept; LoadSimResults reads household
                // sims from it and the scan loader returns it.
                this.Binary = TrayContentFileAll.FromTrayItem(trayItem);
            }

            public TrayItem TrayItem { get; }
            public TrayContentFileAll Binary { get; }
            public string FileName => TrayItem.FileName;
            public string Name { get; }
            public string Creator { get; }
            public string Category { get; }
            public int ResourceUsageCount { get; set; }
            /// <summary>
            /// Going through the cache means the same file name yields the same model until the
            /// cache is cleared.
            /// </summary>
            public static TrayItemModel Load(TrayItem trayItem) => TrayItemModelCache.GetOrAdd(trayItem);
        }

        /// <summary>
        /// Row model for dgvSims: one sim of a household tray item plus the number of selected
        /// resources that sim uses.
        /// </summary>
        class SimModel
        {
            /// <summary>
            /// Two-level cache: tray file name, then a "LastName, FirstName" key; it is separate
            /// from TrayItemModelCache and is not cleared by TrayItemModelCache.Clear.
            /// </summary>
            static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, SimModel>> _simCache =
                new();

            public SimModel(TrayItemModel trayItem, SimData sim, int index = -1)
            {
                this.TrayItem = trayItem;
                this.SimData = sim;
                this.Index = index;
                // LastName, a space, then FirstName: a last name "A" and first name "B" give "A
                // B".
                this.Name = this.LastName + " " + this.FirstName;
                this.ResourceUsageCount = 0;
            }

            public TrayItemModel TrayItem { get; }
            public SimData SimData { get; }
            public int Index { get; }
            public string Name { get; }
            public string FirstName => SimData.FirstName;
            public string LastName => SimData.LastName;
            public string Household => TrayItem.Name;
            public int ResourceUsageCount { get; set; }

            public static SimModel Load(TrayItemModel trayItem, SimData sim, int index = -1)
            {
                if (!_simCache.TryGetValue(trayItem.FileName, out var sims))
                {
                    _simCache[trayItem.FileName] = sims = new ConcurrentDictionary<string, SimModel>();
                }

                // Sims in one household with the same first and last name share this key, so the
                // first model created for that name is returned for both.
                string simKey = sim.LastName + ", " + sim.FirstName;
                if (!sims.TryGetValue(simKey, out SimModel simModel))
                {
                    // The index and SimData passed in are kept only when the model is first
                    // created; later calls return the stored model unchanged.
                    sims[simKey] = simModel = new SimModel(trayItem, sim, index);
                }
                return simModel;
            }
        }

        /// <summary>
        /// Enabled custom search folders from settings. An entry starting with "1|" or "1," is
        /// enabled and has that prefix removed; an entry with no '|' or ',' in its first two
        /// characters is taken as is; anything else, such as "0|D:\Old", is dropped. Results are
        /// sorted and de-duplicated ignoring case. Any exception, or no result, gives an empty
        /// array.
        /// </summary>
        private static string[] GetCustomFolders()
        {
            try
            {
                if (Settings.Default.GetValueOrDefault<bool>(nameof(Settings.Default.CustomSearchEnabled)))
                {
                    var folders = Settings.Default.CustomSearchFolders?.Cast<string>()
                        .Where(k => k.StartsWith("1|") || k.StartsWith("1,") || (k.IndexOf('|', 0, 2) == -1 && k.IndexOf(',', 0, 2) == -1))
                        .Select(k => k.StartsWith("1|") || k.StartsWith("1,") ? k.Substring(2) : k)
                        .OrderBy(k => k)
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .ToArray();
                    // A null settings collection or no matching entries falls through to the empty
                    // array.
                    if (folders != null && folders.Any())
                    {
                        return folders;
                    }
                }
            }
            catch (Exception) { }

            return Array.Empty<string>();
        }

        /// <summary>
        /// Current selection chain, from package to resource keys to tray items to sims, plus the
        /// STATE_ fields holding the scroll positions that SaveState captures.
        /// </summary>
        struct ViewInfo
        {
            public TrayItem Current;
            public PackageUsage ActiveFile;
            public int ActiveFileSelection;
            public ResourceKey[] ResourceKeys;
            public int[] ResourceKeysSelection;
            public TrayItemModel[] TrayItems;
            public TrayItemModel[] TrayItemsSelection;
            public SimModel[] Sims;
            public SimModel[] SimSelection;
            public PackageUsage STATE_FileSelected;
            public int STATE_FileSelectedIndex;
            public PackageUsage STATE_FileFirst;
            public int STATE_FileFirstIndex;
            public ResourceUsage STATE_ResourceFirst;
            public int STATE_ResourceFirstIndex;
            public TrayItem STATE_TrayItemFirst;
            public int STATE_TrayItemFirstIndex;
            public object STATE_SimFirst;
            public int STATE_SimFirstIndex;
        }

        /// <summary>
        /// Returns a copy of the current view with the first visible row index of each grid and the
        /// objects at those rows, then replaces _viewInfo with a fresh view that keeps only
        /// Current. With newList, Current is read from the dialog again.
        /// </summary>
        private ViewInfo SaveState(bool newList = false)
        {
            var oldView = _viewInfo;
            // -1 means the grid shows no rows.
            oldView.STATE_FileFirstIndex = dgv.FirstDisplayedScrollingRowIndex;
            oldView.STATE_ResourceFirstIndex = dgvTGIs.FirstDisplayedScrollingRowIndex;
            oldView.STATE_TrayItemFirstIndex = dgvTrayItems.FirstDisplayedScrollingRowIndex;
            oldView.STATE_SimFirstIndex = dgvSims.FirstDisplayedScrollingRowIndex;

            // On the first scan the grid has no rows, so the index is -1 (Mono gives 0 for an
            // empty grid, hence the row counts) and _lastScan, still null, is not read.
            oldView.STATE_FileFirst = dgv.FirstDisplayedScrollingRowIndex == -1 || dgv.RowCount == 0 ? null : _lastScan.DisplayedUsages[oldView.STATE_FileFirstIndex];
            oldView.STATE_ResourceFirst = dgvTGIs.FirstDisplayedScrollingRowIndex == -1 || dgvTGIs.RowCount == 0 ? null : _viewInfo.STATE_FileFirst?.Contents[oldView.STATE_ResourceFirstIndex];
            oldView.STATE_TrayItemFirst = dgvTrayItems.FirstDisplayedScrollingRowIndex == -1 || dgvTrayItems.RowCount == 0 ? null : _viewInfo.STATE_ResourceFirst?.Owners[oldView.STATE_TrayItemFirstIndex];
            // The first visible sim is not tracked, so it is always left null.
            oldView.STATE_SimFirst = null;

            // Current decides which package rows are highlighted light blue in the coloring
            // methods.
            _viewInfo = new ViewInfo { Current = newList ? _dlg.SelectedItemGetter() : oldView.Current };
            return oldView;
        }

        /// <summary>
        /// If a package was active, it is searched for again and reselected; otherwise the list is
        /// scrolled back near the row that was first on screen.
        /// </summary>
        private void RestoreState(ViewInfo oldView)
        {
            if (oldView.ActiveFile != null)
            {
                NearestOrDefault(oldView.ActiveFileSelection, oldView.ActiveFile, out int selectedRowIndex, true);
                // The selection is set only when the row is not already selected, so no redundant
                // selection change is made.
                if (selectedRowIndex != -1 && (dgv.Rows.GetRowState(selectedRowIndex) & DataGridViewElementStates.Selected) == 0)
                {
                    dgv.Rows[selectedRowIndex].Selected = true;
                }
            }
            else if(oldView.STATE_FileFirst != null)
            {
                NearestOrDefault(oldView.STATE_FileFirstIndex, oldView.STATE_FileFirst, out _, false);
            }
        }

        /// <summary>
        /// Scrolls dgv to where value now sits and, when select is true, updates the active
        /// package. Fast path: the same index still holds the same name. Otherwise the full usage
        /// list is searched; a package that exists but is filtered out stays active with selection
        /// -1. The fallback scans the shown rows for the first name comparing greater than or equal
        /// to value: with names a, c, d and value b, it scrolls to row 1 and selects nothing.
        /// </summary>
        private void NearestOrDefault(int index, PackageUsage value, out int selectedRowIndex, bool select = false)
        {
            selectedRowIndex = -1;
            if (index != -1 && index < _lastScan.DisplayedUsages.Count && _lastScan.DisplayedUsages[index].Name == value.Name)
            {
                // FindIndex searches from row 0, so the first row with that name is used, which
                // may be earlier than index.
                index = _lastScan.DisplayedUsages.FindIndex(k => k.Name == value.Name);
                if(select)
                {
                    _viewInfo.ActiveFileSelection = index;
                    _viewInfo.ActiveFile = index == -1 ? null : _lastScan.DisplayedUsages[index];
                }
                if (index != -1)
                {
                    dgv.FirstDisplayedScrollingRowIndex = selectedRowIndex = index;
                    return;
                }
            }
            else
            {
                index = Array.FindIndex(_lastScan.Usages, k => k.Name == value.Name);
                if (index != -1)
                {
                    if (select)
                    {
                        // The package is hidden by the current Show filter: it remains the active
                        // file but has no row to select.
                        _viewInfo.ActiveFileSelection = -1;
                        _viewInfo.ActiveFile = _lastScan.Usages[index];
                    }
                    index = -1;
                }
            }

            var comparer = PathFullNameComparer.BasicOrdinalIgnoreCase;
            int displayedRowsCount = _lastScan.DisplayedUsages.Count;
            for (int i = 0; i < displayedRowsCount; i++)
            {
                // Case-insensitive ordinal path comparison; 0 means an exact match, which is the
                // only case that yields a row to select.
                int comparison = comparer.Compare(value.Name, _lastScan.DisplayedUsages[i].Name);
                if (comparison <= 0)
                {
                    index = i;
                    if (select && comparison == 0)
                    {
                        selectedRowIndex = i;
                    }
                    break;
                }
            }
            // Without any row at or after value, the list scrolls to the top.
            dgv.FirstDisplayedScrollingRowIndex = index == -1 ? 0 : index;
        }

        /// <summary>
        /// The two Show combos mirror each other. Changing choiceShow2 sets choiceShow and returns;
        /// that raises this handler again for choiceShow, which does the work. Setting choiceShow2
        /// from choiceShow re-enters with choiceShow2, whose assignment back does not change the
        /// index and just returns. So a reload runs only once per change.
        /// </summary>
        private void choiceShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(sender == choiceShow) { choiceShow2.SelectedIndex = choiceShow.SelectedIndex; }
            else if (sender == choiceShow2) { choiceShow.SelectedIndex = choiceShow2.SelectedIndex; return; }

            // -1 happens while a combo has no selection; there is nothing to load.
            if (choiceShow.SelectedIndex == -1) { return; }
            // Reloading is skipped when the chosen filter is already loaded.
            if (_lastScan != null && _lastScan.showMode != choiceShow.SelectedIndex)
            {
                ViewInfo oldView = SaveState();

                try
                {
                    // SelectionChanged is detached so that rebinding and ClearSelection do not
                    // load resource keys for intermediate rows; the finally block reattaches it
                    // even on error.
                    dgv.SelectionChanged -= dgv_SelectionChanged;
                    LoadResult(_lastScan, choiceShow.SelectedIndex);
                    dgv.ClearSelection();
                    RestoreState(oldView);

                    // The right-hand grids are refreshed by hand only when the active package
                    // actually changed, compared by name.
                    if (oldView.ActiveFile?.Name != _viewInfo.ActiveFile?.Name)
                    {
                        dgv_SelectionChanged(dgv, EventArgs.Empty);
                    }
                }
                finally { dgv.SelectionChanged += dgv_SelectionChanged; }
            }
        }

        /// <summary>
        /// Attached only between ResizeBegin and ResizeEnd. It colors each cell as it is formatted:
        /// dim gray for packages with zero usages unless the Used filter is on, and light blue in
        /// All or Used mode for packages with a resource owned by the current tray item.
        /// </summary>
        private void dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < _lastScan.DisplayedUsages?.Count)
            {
                if (_lastScan.showMode != 1 /*Used*/ && _lastScan.DisplayedUsages[e.RowIndex]._usageCount == 0)
                {
                    if (e.CellStyle.ForeColor != Color.DimGray)
                    {
                        e.CellStyle.ForeColor = Color.DimGray; // Inactive/unused
                    }
                }
                else if (_lastScan.showMode < 2 /*All or Used*/)
                {
                    if (e.CellStyle.BackColor == Color.Empty || e.CellStyle.BackColor != Color.LightBlue)
                    {
                        if (_viewInfo.Current != null
                            && _lastScan.DisplayedUsages[e.RowIndex]._contents?.FirstOrDefault(k => k.Owners
                            .FindIndex(a => a.FileName == _viewInfo.Current.FileName) != -1) is not null)
                        {
                            e.CellStyle.BackColor = Color.LightBlue; // Active
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Colors every displayed row at once with the same rules as the cell-formatting handler.
        /// </summary>
        private void SetFileRowColors()
        {
            bool hasViewInfoSelection = _viewInfo.Current != null;
            // i holds the row count, so the count is read once before the loop.
            for (int i = _lastScan.DisplayedUsages.Count, row = 0; row < i; row++)
            {
                if (_lastScan.showMode != 1 /*Used*/ && _lastScan.DisplayedUsages[row]._usageCount == 0)
                {
                    dgv.Rows[row].DefaultCellStyle.ForeColor = Color.DimGray; // Inactive/unused
                }
                if (_lastScan.showMode < 2 /*All or Used*/ & hasViewInfoSelection)
                {
                    if(_lastScan.DisplayedUsages?[row]._contents?.FirstOrDefault(k => k.Owners
                        .FindIndex(a => a.FileName == _viewInfo.Current.FileName) != -1) is not null)
                    {
                        dgv.Rows[row].DefaultCellStyle.BackColor = Color.LightBlue; // Active
                    }
                }
            }
        }

        /// <summary>
        /// Colors only the rows on screen, which stays cheap for long lists; it is called after
        /// binding, scrolling, sorting and resizing. LockWindowUpdate suspends redraw of dgv, and
        /// the finally block unlocks it even on the early return for an empty view.
        /// </summary>
        private void SetFileRowColors(int startIndex, int rowCount)
        {
            try
            {
                User32.LockWindowUpdate(dgv);
                if (startIndex == -1 || rowCount == 0) { return; }
                bool hasViewInfoSelection = _viewInfo.Current != null;

                // The end is clamped to the list size: starting at 95 with 10 visible rows over
                // 100 items colors rows 95 to 99.
                for (int i = Math.Min(startIndex + rowCount, _lastScan.DisplayedUsages.Count), row = startIndex; row < i; row++)
                {
                    // A row's colors are only set when still empty, so rows already colored are
                    // not touched again when scrolled past.
                    if (_lastScan.showMode != 1 /*Used*/ && _lastScan.DisplayedUsages[row]._usageCount == 0 && dgv.Rows[row].DefaultCellStyle.ForeColor == Color.Empty)
                    {
                        dgv.Rows[row].DefaultCellStyle.ForeColor = Color.DimGray; // Inactive/unused
                    }
                    if (_lastScan.showMode < 2 /*All or Used*/ & hasViewInfoSelection)
                    {
                        if (dgv.Rows[row].DefaultCellStyle.BackColor == Color.Empty)
                        {
                            if (_lastScan.DisplayedUsages?[row]._contents?.FirstOrDefault(k => k.Owners
                                .FindIndex(a => a.FileName == _viewInfo.Current.FileName) != -1) is not null)
                            {
                                if (dgv.Rows[row].DefaultCellStyle.BackColor != Color.LightBlue)
                                {
                                    dgv.Rows[row].DefaultCellStyle.BackColor = Color.LightBlue; // Active
                                }
                            }
                        }
                    }
                    else if(dgv.Rows[row].DefaultCellStyle.BackColor != Color.Empty)
                    {
                        dgv.Rows[row].DefaultCellStyle.BackColor = Color.Empty;
                    }
                }
            }
            finally { User32.LockWindowUpdate(null); }
        }

        /// <summary>
        /// Grays sims whose usage count is zero; dgvSims_DataBindingComplete calls it for all rows
        /// after each rebind.
        /// </summary>
        private void SetSimRowColors(int startIndex, int rowCount)
        {
            try
            {
                User32.LockWindowUpdate(dgv);
                if (startIndex == -1 || rowCount == 0) { return; }

                for (int i = Math.Min(startIndex + rowCount, _viewInfo.Sims.Length), row = startIndex; row < i; row++)
                {
                    if (_viewInfo.Sims[row].ResourceUsageCount == 0 && dgvSims.Rows[row].DefaultCellStyle.BackColor == Color.Empty)
                    {
                        dgvSims.Rows[row].DefaultCellStyle.ForeColor = Color.DimGray; // Inactive/unused
                    }
                }
            }
            finally { User32.LockWindowUpdate(null); }
        }

        /// <summary>
        /// Builds a plain-text report of the shown packages into rtb: each package with its usage
        /// count, each resource with its count, key and tag name, and the owning tray items with
        /// their name and creator.
        /// </summary>
        private void WriteResult(ScanResult scanResult)
        {
            StringBuilder sb = new StringBuilder(2048);

            rtb.Visible = false;
            rtb.Clear();

            PackageUsage[] items = scanResult.DisplayedUsages.ToArray();

            foreach (var p in items)
            {
                // PadLeft(3) right-aligns counts, so 3 prints as "  3" and 120 as "120".
                sb.Append("- Usage(s): ")
                        .Append(p.UsageCount.ToString().PadLeft(3))
                        .Append(", \t\"").Append(p.Name).Append('\"')
                        .AppendLine();

                if (p.Contents != null)
                {
                    foreach (var item in p.Contents)
                    {
                        var content = item.Content;

                        sb.Append("\t\t  - Usage(s): ")
                            .Append(item.UsageCount.ToString().PadLeft(3))
                            .Append(", \t")
                            .Append(content.Key.ToString(false))
                            .Append('[')
                            .Append(ResourceTagNameConverter.ToString(content.Key.Type))
                            .Append(']')
                            .AppendLine();

                        sb.Append("\t\t\t\tOwner(s): ").AppendLine();
                        // A null owner list prints no owner lines.
                        foreach (var owner in item.Owners ?? Enumerable.Empty<TrayItem>())
                        {
                            sb.Append("\t\t\t\t- \"").Append(owner.FileName).Append("\", ")
                                .Append(owner.Metadata.Name).Append(" | ")
                                .Append(owner.Metadata.CreatorName)
                                .AppendLine();
                        }
                    }
                }
            }

            // rtb stays hidden while cleared and filled, and is shown only once the full text is
            // set; the caret then goes to the start.
            rtb.Text = sb.ToString();
            rtb.Visible = true;
            rtb.Select(0, 0);
        }

        /// <summary>
        /// Refills DisplayedUsages for the Show mode only when it changed. The same list instance
        /// is reused, so an active sort is kept by Load. Mode 1 keeps usage counts above zero, mode
        /// 2 keeps zero, and any other mode keeps everything: counts 2, 0, 5 give two rows in Used
        /// and one in Unused.
        /// </summary>
        private void LoadResult(ScanResult scanResult, int showMode = 0)
        {
            if (showMode != scanResult.showMode)
            {
                scanResult.showMode = showMode;
                switch (showMode)
                {
                    case 1: scanResult.DisplayedUsages.Load(scanResult.Usages.Where(k => k._usageCount > 0)); break;
                    case 2: scanResult.DisplayedUsages.Load(scanResult.Usages.Where(k => k._usageCount == 0)); break;
                    case 0:
                    default:
                        showMode = 0;
                        scanResult.DisplayedUsages.Load(scanResult.Usages);
                        break;
                }
            }

            dgv.DataSource = scanResult.DisplayedUsages;
        }

        /// <summary>
        /// Acts only when exactly one row is selected and the right view is open; with the view
        /// closed, nothing is loaded until a double-click opens it.
        /// </summary>
        private void LoadFileSelection()
        {
            if (dgv.SelectedRows.Count == 1)
            {
                if (STATE_rightViewVisible)
                {
                    LoadTGIResults(dgv.SelectedRows[0].Index);
                }
            }
        }

        /// <summary>
        /// Makes the row's package active and lists the keys of its contents. ResourceKeys follows
        /// the order of ActiveFile.Contents, which dgvTGIs_CellValueNeeded and LoadTrayItemResults
        /// rely on when mapping a row index back to its content.
        /// </summary>
        private void LoadTGIResults(int rowIndex)
        {
            _viewInfo.ActiveFileSelection = rowIndex;
            _viewInfo.ActiveFile = _lastScan.DisplayedUsages[rowIndex];
            // A package with no contents gives an empty key list.
            _viewInfo.ResourceKeys = _viewInfo.ActiveFile.Contents?.Select(k => k.Content.Key).ToArray() ?? Array.Empty<ResourceKey>();

            if (dgvTGIs.DataSource != _viewInfo.ResourceKeys)
            {
                dgvTGIs.DataSource = _viewInfo.ResourceKeys;
            }
        }

        /// <summary>
        /// Lists the owners of every selected resource row of the active package. A tray item
        /// owning two of the selected resources appears twice, because owners are concatenated.
        /// With no active package the list is empty.
        /// </summary>
        private void LoadTrayItemResults()
        {
            _viewInfo.ResourceKeysSelection = dgvTGIs.SelectedRows.OfType<DataGridViewRow>().Select(k => k.Index).ToArray();
            _viewInfo.TrayItems = _viewInfo.ResourceKeysSelection.Where(k => _viewInfo.ActiveFile != null)
                .Select(k => _viewInfo.ActiveFile._contents[k])
                .SelectMany(k => k.Owners)
                .Select(k => TrayItemModel.Load(k))
                .ToArray();

            if (dgvTrayItems.DataSource != _viewInfo.TrayItems)
            {
                dgvTrayItems.DataSource = _viewInfo.TrayItems;
            }
        }

        /// <summary>
        /// For each selected household row, counts per sim how often the selected resource keys
        /// appear in that sim's data, matching on instance within each resource type. Rooms and
        /// blueprints add no sims. The first exception stops the scan; sims collected before it are
        /// still shown.
        /// </summary>
        private void LoadSimResults()
        {
            _viewInfo.TrayItemsSelection = dgvTrayItems.SelectedRows.OfType<DataGridViewRow>().Select(k => _viewInfo.TrayItems[k.Index]).ToArray();

            if (_viewInfo.TrayItemsSelection.Length > 0)
            {
                List<SimModel> results = new List<SimModel>();
                try
                {
                    foreach (DataGridViewRow tray in dgvTrayItems.SelectedRows)
                    {
                        if (_viewInfo.TrayItems[tray.Index].TrayItem.Metadata.Type == DRASANEX.Sims4.Network.Consts.ExchangeItemTypes.HouseHold)
                        {
                            // Groups the selected keys by resource type so each check below only
                            // looks at keys of its own type.
                            var keysByType = _viewInfo.ResourceKeysSelection.Select(k => _viewInfo.ResourceKeys[k])
                                .OrderBy(k => k.Instance).OrderBy(k => k.Type).ToArray()
                                .GroupBy(k => k.Type).ToDictionary(k => k.Key, k => k.ToArray());

                            var model = _viewInfo.TrayItems[tray.Index];
                            // The household's sims come from the binary parsed when the tray model
                            // was built.
                            SimData[] sims = model.Binary.HhContent.HhMetadata.FamilyAccount.Sims;
                            int[] usages = new int[sims.Length];
                            int simIndex = 0;
                            foreach (SimData sim in sims)
                            {
                                // Trait-data keys match in two ways: in the aspiration group, a
                                // key counts once when it equals the primary aspiration; in the
                                // trait group, it counts when the sim has that trait id.
                                if (keysByType.TryGetValue(Sims4.GameData.PackageHelper.FileTypes.TRAIT_DATA /*Aspiration LI*/, out ResourceKey[] keys))
                                {
                                    var primaryAspiration = sim.PrimaryAspiration;
                                    var traits = sim.Attributes.TraitTracker.TraitIds;

                                    for (int i = 0; i < keys.Length; i++)
                                    {
                                        if (keys[i].Group == Sims4.GameData.PackageHelper.FileGroups.SimAspiration /*Aspiration LI*/)
                                        {
                                            if (primaryAspiration == keys[i].Instance)
                                            {
                                                usages[simIndex]++;
                                                continue;
                                            }
                                        }
                                        else if (keys[i].Group == Sims4.GameData.PackageHelper.FileGroups.SimTrait /*Trait Logo*/ && Array.IndexOf(traits, keys[i].Instance) > -1)
                                        {
                                            usages[simIndex]++;
                                        }
                                    }
                                }

                                // Skin tones: the sim's own tone plus one per occult form; each
                                // form wearing the key's tone adds 1.
                                if (keysByType.TryGetValue(Sims4.GameData.PackageHelper.FileTypes.SKINTONE /*SkinTone*/, out keys))
                                {
                                    var skins = Enumerable.Repeat(sim.SkinTone, 1);
                                    if(sim.Attributes?.OccultTracker?.OccultSimInfos != null)
                                    {
                                        skins = skins.Concat(sim.Attributes.OccultTracker.OccultSimInfos.Select(k => k.SkinTone));
                                    }
                                    for (int i = 0; i < keys.Length; i++)
                                    {
                                        var count = skins.Count(skin => skin == keys[i].Instance);
                                        if(count > 0) { usages[simIndex] += count; }
                                    }
                                }

                                // CAS parts: every outfit that contains the part adds 1, and so
                                // does every genetic parts list, occult forms included. A part in
                                // three outfits and in the genetics counts 4.
                                if (keysByType.TryGetValue(Sims4.GameData.PackageHelper.FileTypes.CASPART /*CAS Part*/, out keys))
                                {
                                    IEnumerable<ulong[]> allOutfits = sim.Outfits.Outfits.Select(outfit => outfit.Parts.Ids);
                                    IEnumerable<IEnumerable<PartData>> allParts = Enumerable.Repeat(sim.GeneticData.PartsList.Parts.AsEnumerable(), 1);
                                    if (sim.Attributes?.OccultTracker?.OccultSimInfos != null)
                                    {
                                        allOutfits = allOutfits.Concat(sim.Attributes.OccultTracker.OccultSimInfos.SelectMany(k => k.Outfits.Outfits).Select(outfit => outfit.Parts.Ids));
                                        allParts = allParts.Concat(sim.Attributes.OccultTracker.OccultSimInfos.Select(k => k.GeneticData.PartsList.Parts));
                                    }

                                    for (int i = 0; i < keys.Length; i++)
                                    {
                                        int count = 0;
                                        count += allOutfits.Where(outfit => Array.IndexOf(outfit, keys[i].Instance) > -1).Count();
                                        count += allParts.Where(parts => parts.Select(part => part.Id).Contains(keys[i].Instance)).Count();

                                        if (count > 0) { usages[simIndex] += count; }
                                    }
                                }

                                // Sculpts: the facial and genetic sculpt arrays of the sim and of
                                // each occult form; each array containing the key adds 1.
                                if (keysByType.TryGetValue(Sims4.GameData.PackageHelper.FileTypes.SCULPT /*Sculpt*/, out keys))
                                {
                                    var sculpts = Enumerable.Repeat(sim.FacialAttributes.Sculpts, 1)
                                        .Concat(Enumerable.Repeat(sim.GeneticData.SculptsAndModsAttr.Sculpts, 1))
                                        .Concat(sim.Attributes?.OccultTracker?.OccultSimInfos != null ? sim.Attributes.OccultTracker.OccultSimInfos.Select(k => k.FacialAttributes.Sculpts) : Array.Empty<ulong[]>())
                                        .Concat(sim.Attributes?.OccultTracker?.OccultSimInfos != null ? sim.Attributes.OccultTracker.OccultSimInfos.Select(k => k.GeneticData.SculptsAndModsAttr.Sculpts) : Array.Empty<ulong[]>());

                                    for (int i = 0; i < keys.Length; i++)
                                    {
                                        var count = sculpts.Where(k => Array.IndexOf(k, keys[i].Instance) > -1).Count();
                                        if(count > 0) { usages[simIndex] += count; }
                                    }
                                }

                                // Slider modifiers: the face and body modifiers from the facial
                                // attributes and from the genetics; each collection containing the
                                // key's instance adds 1.
                                if (keysByType.TryGetValue(Sims4.GameData.PackageHelper.FileTypes.SLIDERMODIFIER /*Modifiers*/, out keys))
                                {
                                    var mods = Enumerable.Repeat(sim.FacialAttributes.FaceModifiers.Select(k => k.Key), 1)
                                    .Concat(Enumerable.Repeat(sim.FacialAttributes.BodyModifiers.Select(k => k.Key), 1))
                                    .Concat(Enumerable.Repeat(sim.GeneticData.SculptsAndModsAttr.FaceModifiers.Select(k => k.Key), 1))
                                    .Concat(Enumerable.Repeat(sim.GeneticData.SculptsAndModsAttr.BodyModifiers.Select(k => k.Key), 1));

                                    for (int i = 0; i < keys.Length; i++)
                                    {
                                        var count = mods.Where(ids => ids.Contains(keys[i].Instance)).Count();
                                        if (count > 0) { usages[simIndex] += count; }
                                    }
                                }

                                // The cached model is reused, and its count is overwritten with
                                // this selection's result.
                                var simModel = SimModel.Load(model, sim, simIndex);
                                simModel.ResourceUsageCount = usages[simIndex];
                                results.Add(simModel);
                                simIndex++;
                            }
                        }
                    }
                }
                catch (Exception) { }
                // Reached after the loop or after an exception, so partial results are kept.
                _viewInfo.Sims = results.ToArray();
            }
            else
            {
                _viewInfo.Sims = Array.Empty<SimModel>();
            }

            // A new array is built on each call, so the grid is rebound and DataBindingComplete
            // recolors the rows.
            if (dgvSims.DataSource != _viewInfo.Sims)
            {
                dgvSims.DataSource = _viewInfo.Sims;
            }
        }

        private void dgv_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Only a full reset, as raised after DataSource changes and ResetItems, needs every
            // visible row recolored.
            if (e.ListChangedType == ListChangedType.Reset)
            {
                SetFileRowColors(dgv.FirstDisplayedScrollingRowIndex, dgv.DisplayedRowCount(true));
            }
        }
        /// <summary>
        /// Rows scrolled into view are colored on demand.
        /// </summary>
        private void dgv_Scroll(object sender, ScrollEventArgs e)
        {
            SetFileRowColors(dgv.FirstDisplayedScrollingRowIndex, dgv.DisplayedRowCount(true));
        }

        private void ShowRightView()
        {
            // The guard makes repeated calls harmless; the splitter appears together with the
            // panel.
            if (!STATE_rightViewVisible)
            {
                STATE_rightViewVisible = true;
                panelRightView.Visible = true;
                splitter1.Visible = true;
            }
        }

        private void HideRightView()
        {
            if (STATE_rightViewVisible)
            {
                STATE_rightViewVisible = false;
                splitter1.Visible = false;
                panelRightView.Visible = false;
            }
        }

        /// <summary>
        /// Returns the requested state, so a caller can act only when the view was opened.
        /// </summary>
        private bool ToggleRightView(bool visible)
        {
            if (visible) { ShowRightView(); }
            else         { HideRightView(); }
            return visible;
        }

        private void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (index -1) are ignored. The double-click flips the right view, and the
            // rest runs only when that opened it.
            if (e.RowIndex > -1 && e.ColumnIndex > -1 && ToggleRightView(!STATE_rightViewVisible))
            {
                LoadTGIResults(e.RowIndex);
            }
        }

        private void dgv_SelectionChanged(object sender, EventArgs e)
        {
            LoadFileSelection();
        }

        private void _dgvSortHelper_ColumnSorting(object sender, DataGridViewColumnSortHelper.ColumnSortEventArgs e)
        {
            // Sorting reorders rows and moves the selection; LoadFileSelection must not run for
            // each intermediate selection.
            dgv.SelectionChanged -= dgv_SelectionChanged;
        }

        private void _dgvSortHelper_ColumnSorted(object sender, DataGridViewColumnSortHelper.ColumnSortEventArgs e)
        {
            dgv.SelectionChanged += dgv_SelectionChanged;
            // Rows moved during the sort, so the now-visible rows are recolored.
            SetFileRowColors(dgv.FirstDisplayedScrollingRowIndex, dgv.DisplayedRowCount(true));
        }

        private void dgvTGIs_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvTrayItems_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvTGIs_SelectionChanged(object sender, EventArgs e)
        {
            // Changing the selected resource keys rebuilds the owner list, which in turn triggers
            // the sim reload through dgvTrayItems_SelectionChanged.
            LoadTrayItemResults();
        }

        private void dgvTrayItems_SelectionChanged(object sender, EventArgs e)
        {
            LoadSimResults();
        }

        private void dgvTrayItems_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Supplies the two columns with no bound property: column 1 gets the tag name of the key's
        /// type, and column 4 gets the owner count of the matching content. Out-of-range rows and
        /// any exception leave the cell empty.
        /// </summary>
        private void dgvTGIs_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if(e.RowIndex < 0) { return; }
            if (_viewInfo.ResourceKeys == null || e.RowIndex >= _viewInfo.ResourceKeys.Length) { return; }
            try
            {
                if (e.ColumnIndex == 1)
                {
                    e.Value = ResourceTagNameConverter.ToString(_viewInfo.ResourceKeys[e.RowIndex].Type);
                }
                else if (e.ColumnIndex == 4)
                {
                    e.Value = _viewInfo.ActiveFile.Contents[e.RowIndex]._owners.Count;
                }
            }
            catch (Exception) { }
        }

        private void dgvTrayItems_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
        }
        private void dgvSims_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Every sim row is checked, because the sim list is small and fully rebuilt on each
            // binding.
            SetSimRowColors(0, dgvSims.Rows.Count);
        }

        #region AUTO SIZE MEMORY (SPLIT LEFT)

        /// <summary>
        /// Split position remembered when the left grid got squeezed below the splitter's MinExtra;
        /// -1 means it is not squeezed.
        /// </summary>
        private int splitter1_initialPosition = -1;
        /// <summary>
        /// Split position saved when the left mouse button is pressed, restored when the drag
        /// collapses the right view; -1 means none saved.
        /// </summary>
        private int splitter1_originalPosition = -1;

        private void panelLeftView_Resize(object sender, EventArgs e)
        {
            AdjustSplitterH(splitter1, ref splitter1_initialPosition);
        }

        /// <summary>
        /// Keeps at least MinExtra pixels for the left grid when the panel shrinks, by narrowing
        /// the right panel, and gives the width back when it grows. Squeezed: with a remembered
        /// position of 430, MinExtra 160 and Left at 120, SplitPosition becomes 430 - 40 = 390.
        /// Growing until Left is 180 gives 450, which is at least 430, so the memory resets to -1.
        /// </summary>
        private void AdjustSplitterH(Splitter splitter, ref int initialPos)
        {
            if (splitter.Left < splitter.MinExtra /* IsSplitterFixed */)
            {
                // Only set the return position the first
                // time we are 'stuck'; this will represent
                // the original splitter location.
                if (initialPos == -1) { initialPos = splitter.SplitPosition; }
            }
            else
            {
                // If we ever ARE in Normal mode, this logic
                // to work requires that the user NEVER resets
                // the splitter, but only drags it.
                if (initialPos == -1 || splitter.SplitPosition == initialPos) { return; }
            }

            // Since the splitter is unable to move, its position
            // is constant regardless what mode we are in.
            splitter.SplitPosition = initialPos - (splitter.MinExtra - splitter.Left);

            // Reset when we are back to normal mode.
            if (splitter.SplitPosition >= initialPos) { initialPos = -1; }
        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Equal split and mouse x is taken as the drag that collapses the panel: the right
            // view is hidden and the width saved on mouse down is restored for the next opening.
            if (e.SplitX == e.X)
            {
                HideRightView();
                splitter1.SplitPosition = splitter1_originalPosition;
                splitter1_originalPosition = -1;
            }
        }

        private void splitter1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only a left-button press starts a tracked drag; other buttons drop any saved
                // position.
                splitter1_originalPosition = splitter1.SplitPosition;
            }
            else if (splitter1_originalPosition != -1)
            {
                splitter1_originalPosition = -1;
            }
        }

        #endregion // SPLIT

        #region AUTO SIZE MEMORY (SPLIT RIGHT)

        /// <summary>
        /// Heights used to share the right panel's resizing between its three grids; 0 means
        /// nothing is recorded yet.
        /// </summary>
        private int panel2_originalHeight = 0;
        private int panel2_prevHeight = 0;

        private void panelRightView_VisibleChanged(object sender, EventArgs e)
        {
            // Recorded once, the first time the panel becomes visible, since a hidden panel's
            // height is not the one shown.
            if (panelRightView.Visible && panel2_originalHeight == 0)
            {
                panel2_originalHeight = panel2_prevHeight = panelRightView.Height;
            }
        }

        /// <summary>
        /// Splits each height change evenly across the top, bottom and middle grids. Growing by 60
        /// moves splitter2 and splitter3 by 20 each, and the filling middle grid takes the
        /// remaining 20. Integer division truncates: a change of 10 gives 3 each, leaving 4 for the
        /// middle grid.
        /// </summary>
        private void panelRightView_Resize(object sender, EventArgs e)
        {
            int currentHeight = panelRightView.Height;
            if (currentHeight != panel2_originalHeight && currentHeight != panel2_prevHeight)
            {
                int diff = (currentHeight - panel2_prevHeight) / 3;
                splitter2.SplitPosition += diff;
                splitter3.SplitPosition += diff;
                panel2_prevHeight = panelRightView.Height;
            }
        }

        #endregion // SPLIT 2

        #region DETAILED SORT ICONS

        /// <summary>
        /// Starts with the defaults 9, 7, 2 and 4 from HeaderGlyphInfo; GetGlyphInfo reads the
        /// framework's private values by reflection only when this is null.
        /// </summary>
        private HeaderGlyphInfo _glyphInfo = new HeaderGlyphInfo();
        private void GetGlyphInfo()
        {
            if(_glyphInfo == null)
            {
                try
                {
                    var fieldnames = new[] { "sortGlyphWidth", "sortGlyphHeight", "sortGlyphSeparatorWidth", "sortGlyphHorizontalMargin" };
                    var fields = typeof(DataGridViewColumnHeaderCell).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static);
                    HeaderGlyphInfo glyphInfo = new HeaderGlyphInfo();
                    for (int i = 0; i < 4; i++)
                    {
                        var fieldInfo = fields.FirstOrDefault(k => k.Name == fieldnames[i]);
                        if (fieldInfo != null)
                        {
                            // Unboxing needs the field to be a byte; any failure is caught and a
                            // default-valued instance is used.
                            byte value = (byte)fieldInfo.GetValue(null);
                            switch (i)
                            {
                                case 0: glyphInfo.sortGlyphWidth = value; break;
                                case 1: glyphInfo.sortGlyphHeight = value; break;
                                case 2: glyphInfo.sortGlyphSeparatorWidth = value; break;
                                case 3: glyphInfo.sortGlyphHorizontalMargin = value; break;
                            }
                        }
                    }
                    _glyphInfo = glyphInfo;
                }
                catch(Exception) { _glyphInfo = new HeaderGlyphInfo(); }
            }
        }

        private class HeaderGlyphInfo
        {
            public byte sortGlyphWidth = 9, sortGlyphHeight = 7, sortGlyphSeparatorWidth = 2, sortGlyphHorizontalMargin = 4;
        }

        private DataGridViewHelper _dataGridViewHelper = null;
        /// <summary>
        /// Caches one pen per color in a Hashtable for the helper's lifetime, so header painting
        /// does not create pens on each paint.
        /// </summary>
        private class DataGridViewHelper
        {
            private readonly Hashtable pens = new Hashtable();

            internal Pen GetCachedPen(Color color)
            {
                Pen pen = (Pen)pens[color];
                if (pen == null)
                {
                    pen = new Pen(color);
                    pens.Add(color, pen);
                }
                return pen;
            }

            /// <summary>
            /// Squared RGB distance, ignoring alpha: white against black gives 3 × 255² = 195075.
            /// </summary>
            internal static int ColorDistance(Color color1, Color color2)
            {
                int dR = color1.R - color2.R;
                int dG = color1.G - color2.G;
                int dB = color1.B - color2.B;
                return (dR * dR) + (dG * dG) + (dB * dB);
            }

            // makes some nice contrast for glyphs, header separatiors, etc...
            internal void GetContrastedPens(Color baseline, ref Pen darkPen, ref Pen lightPen)
            {
                // A baseline close to the system dark or light color would hide the glyph, so a
                // darker or lighter shade of the baseline is used instead. The thresholds are 2000
                // in high-contrast mode and 1000 otherwise: a gap of 20 on each channel (1200)
                // switches pens only in high contrast.
                int distDark = ColorDistance(baseline, SystemColors.ControlDark);
                int distLight = ColorDistance(baseline, SystemColors.ControlLightLight);

                if (SystemInformation.HighContrast)
                {
                    if (distDark < 2000)
                    {
                        darkPen = GetCachedPen(ControlPaint.DarkDark(baseline));
                    }
                    else
                    {
                        darkPen = GetCachedPen(SystemColors.ControlDark);
                    }
                    if (distLight < 2000)
                    {
                        lightPen = GetCachedPen(ControlPaint.LightLight(baseline));
                    }
                    else
                    {
                        lightPen = GetCachedPen(SystemColors.ControlLightLight);
                    }
                }
                else
                {
                    if (distDark < 1000)
                    {
                        darkPen = GetCachedPen(ControlPaint.Dark(baseline));
                    }
                    else
                    {
                        darkPen = GetCachedPen(SystemColors.ControlDark);
                    }
                    if (distLight < 1000)
                    {
                        lightPen = GetCachedPen(ControlPaint.Light(baseline));
                    }
                    else
                    {
                        lightPen = GetCachedPen(SystemColors.ControlLightLight);
                    }
                }
            }
        }

        /// <summary>
        /// Paints the header cell normally, then draws the sort triangle itself at the top edge,
        /// centered, and marks the event handled so the default glyph is not drawn. With a width of
        /// 9 and height of 7, ascending draws rows of 9, 7, 5 and 3 pixels from bottom to top, then
        /// a tip pixel, which forms an upward triangle.
        /// </summary>
        private void PaintColumnHeader(System.Windows.Forms.SortOrder sortOrder, System.Windows.Forms.DataGridViewColumn sortedColumn, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            if (sortOrder != System.Windows.Forms.SortOrder.None && sortedColumn.Index == e.ColumnIndex)
            {
                e.Paint(e.CellBounds, e.PaintParts);
                GetGlyphInfo();

                var cb = e.CellBounds;
                var column = sortedColumn;
                var cell = column.HeaderCell;
                var p = new Point(cb.X + (cb.Width - _glyphInfo.sortGlyphWidth) / 2, cb.Top - 1);
                if (cell.SortGlyphDirection != System.Windows.Forms.SortOrder.None)
                {
                    var g = e.Graphics;
                    System.Drawing.Pen lightPen = null;
                    System.Drawing.Pen darkPen = null;
                    (_dataGridViewHelper ?? (_dataGridViewHelper = new DataGridViewHelper())).GetContrastedPens(cell.Style.BackColor, ref darkPen, ref lightPen);

                    if (cell.SortGlyphDirection == System.Windows.Forms.SortOrder.Ascending)
                    {
                        // ascending (triangle from bottom to top)
                        for (int i = 0; i < _glyphInfo.sortGlyphWidth / 2; i++)
                        { g.DrawLine(darkPen, p.X + i, p.Y + _glyphInfo.sortGlyphHeight - i - 1, p.X + _glyphInfo.sortGlyphWidth - i - 1, p.Y + _glyphInfo.sortGlyphHeight - i - 1); }
                        g.DrawLine(darkPen, p.X + _glyphInfo.sortGlyphWidth / 2, p.Y + _glyphInfo.sortGlyphHeight - (_glyphInfo.sortGlyphWidth / 2) - 1, p.X + (_glyphInfo.sortGlyphWidth / 2), p.Y + _glyphInfo.sortGlyphHeight - (_glyphInfo.sortGlyphWidth / 2));
                    }
                    else
                    {
                        // descending (triangle from top to bottom)
                        for (int i = 0; i < _glyphInfo.sortGlyphWidth / 2; i++)
                        { g.DrawLine(darkPen, p.X + i, p.Y + i + 2, p.X + _glyphInfo.sortGlyphWidth - i - 1, p.Y + i + 2); }
                        g.DrawLine(darkPen, p.X + _glyphInfo.sortGlyphWidth / 2, p.Y + _glyphInfo.sortGlyphWidth / 2 + 1, p.X + (_glyphInfo.sortGlyphWidth / 2), p.Y + _glyphInfo.sortGlyphWidth / 2 + 2);
                    }
                }
                e.Handled = true;
            }
        }

        private void dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // dgv reports its own sorted column and order, which the binding-list sort sets.
            if (e.RowIndex == -1 && e.ColumnIndex != -1 && dgv.SortOrder != System.Windows.Forms.SortOrder.None && dgv.SortedColumn.Index == e.ColumnIndex)
            {
                PaintColumnHeader(dgv.SortOrder, dgv.SortedColumn, e);
            }
        }

        /// <summary>
        /// Shared by the three detail grids. These keep no built-in sorted column, so the sorted
        /// column is found by its non-None glyph, which dgvSims_ColumnHeaderMouseClick sets.
        /// </summary>
        private void dgvs_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex != -1)
            {
                var column = (sender as System.Windows.Forms.DataGridView).Columns.OfType<System.Windows.Forms.DataGridViewColumn>()
                    .FirstOrDefault(c => c.HeaderCell.SortGlyphDirection != System.Windows.Forms.SortOrder.None);
                if (column?.HeaderCell?.SortGlyphDirection is System.Windows.Forms.SortOrder order and not System.Windows.Forms.SortOrder.None && column.Index == e.ColumnIndex)
                {
                    PaintColumnHeader(order, column, e);
                }
            }
        }
        #endregion // SORT PAINT

        #region NATIVE CODES

        /// <summary>
        /// Sorts the sim array behind dgvSims by the clicked column. It starts ascending, inherits
        /// the direction of an already sorted column, and flips it when the same column is clicked
        /// again: with LastName ascending, clicking FirstName sorts it ascending, and a second
        /// click makes it descending.
        /// </summary>
        private void dgvSims_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Determine the clicked column's sort order.
            SortOrder newSortOrder = SortOrder.Ascending;

            var columnSort = dgvSims.Columns.OfType<DataGridViewColumn>()
                .FirstOrDefault(c => c.HeaderCell.SortGlyphDirection != System.Windows.Forms.SortOrder.None);
            if (columnSort != null)
            {
                newSortOrder = columnSort.HeaderCell.SortGlyphDirection;
                if (e.ColumnIndex == columnSort.Index)
                {
                    newSortOrder = newSortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                }
            }

            // With no sims loaded, nothing is sorted and the glyphs stay unchanged.
            if (_viewInfo.Sims == null) { return; }

            // Sort the selected column.
            if (e.ColumnIndex == 0) // LastName
            {
                if (newSortOrder == SortOrder.Descending)
                {
                    Array.Sort(_viewInfo.Sims, delegate (SimModel a, SimModel b)
                    {
                        // Negating the comparison reverses the order; names compare with the
                        // current culture.
                        return -a.LastName.CompareTo(b.LastName);
                    });
                }
                else
                {
                    Array.Sort(_viewInfo.Sims, delegate (SimModel a, SimModel b)
                    {
                        return a.LastName.CompareTo(b.LastName);
                    });
                }
            }
            else if (e.ColumnIndex == 1) // FirstName
            {
                if (newSortOrder == SortOrder.Descending)
                {
                    Array.Sort(_viewInfo.Sims, delegate (SimModel a, SimModel b)
                    {
                        return -a.FirstName.CompareTo(b.FirstName);
                    });
                }
                else
                {
                    Array.Sort(_viewInfo.Sims, delegate (SimModel a, SimModel b)
                    {
                        return a.FirstName.CompareTo(b.FirstName);
                    });
                }
            }
            else if (e.ColumnIndex == 2) // Household
            {
                if (newSortOrder == SortOrder.Descending)
                {
                    Array.Sort(_viewInfo.Sims, delegate (SimModel a, SimModel b)
                    {
                        int result = a.Household.CompareTo(b.Household);
                        // Households with the same name are kept grouped by tray file, using an
                        // ordinal tie-break.
                        if (result == 0) { result = string.CompareOrdinal(a.TrayItem.FileName, b.TrayItem.FileName); }
                        return -result;
                    });
                }
                else
                {
                    Array.Sort(_viewInfo.Sims, delegate (SimModel a, SimModel b)
                    {
                        int result = a.Household.CompareTo(b.Household);
                        if (result == 0) { result = string.CompareOrdinal(a.TrayItem.FileName, b.TrayItem.FileName); }
                        return result;
                    });
                }
            }
            else if (e.ColumnIndex == 3) // ResourceUsageCount
            {
                if (newSortOrder == SortOrder.Descending)
                {
                    Array.Sort(_viewInfo.Sims, delegate (SimModel a, SimModel b)
                    {
                        return -a.ResourceUsageCount.CompareTo(b.ResourceUsageCount);
                    });
                }
                else
                {
                    Array.Sort(_viewInfo.Sims, delegate (SimModel a, SimModel b)
                    {
                        return a.ResourceUsageCount.CompareTo(b.ResourceUsageCount);
                    });
                }
            }

            // The array is sorted in place, so the same reference is rebound through null to make
            // the grid re-read it, which also raises DataBindingComplete to recolor rows.
            dgvSims.DataSource = null;
            dgvSims.DataSource = _viewInfo.Sims;

            // Set the column header sort glyph to indicate the sort order.
            if (columnSort != null && columnSort.Index != e.ColumnIndex)
            {
                // Only one column shows a glyph at a time, because dgvs_CellPainting takes the
                // first column with one.
                columnSort.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            dgvSims.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = newSortOrder;
        }
        #endregion // NATIVE

        #region PERF

        private void PackageUsagesForm_ResizeBegin(object sender, EventArgs e)
        {
            // Removing first keeps exactly one subscription even if ResizeBegin fires again before
            // ResizeEnd.
            dgv.CellFormatting -= dgv_CellFormatting;
            dgv.CellFormatting += dgv_CellFormatting;
        }

        private void PackageUsagesForm_ResizeEnd(object sender, EventArgs e)
        {
            // After the resize, per-cell formatting stops, and the rows then visible get their
            // colors through row styles.
            dgv.CellFormatting -= dgv_CellFormatting;
            SetFileRowColors(dgv.FirstDisplayedScrollingRowIndex, dgv.DisplayedRowCount(true));
        }
        #endregion

        private void cbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enables the mode combo matching the source; a source without a case falls back to
            // Tray.
            switch(cbSource.SelectedIndex)
            {
                case 0: ToggleSourceMode(true, false); break; /*Tray*/
                case 1: ToggleSourceMode(false, true); break; /*Saves*/
                case 2: ToggleSourceMode(false, false); break; /*All*/ // Tray + Saves
                default: ToggleSourceMode(true, false); break;
            }
        }

        private void ToggleSourceMode(bool trayEnabled, bool savesEnabled)
        {
            lbTrayLabel.Enabled = trayEnabled;
            cbSourceTrayMode.Enabled = trayEnabled;

            lbSavesLabel.Enabled = savesEnabled;
            cbSourceSavesMode.Enabled = savesEnabled;

            // Scan is enabled only when at least one source is enabled.
            btnScan2.Enabled = trayEnabled | savesEnabled;
        }

        /// <summary>
        /// BindingList that sorts by rewriting its own item order. Sorting can read an alternate
        /// property (AltSortProperties) and use a per-property comparer (PropertyComparers), both
        /// keyed by the sorted property's name. Load replaces the contents while keeping the
        /// current sort, which LoadResult uses when switching Show modes.
        /// </summary>
        public class SortableBindingList<T> : BindingList<T>
        {
            /// <summary>
            /// Descriptors of T, used to read an alternate sort property by name.
            /// </summary>
            readonly PropertyDescriptorCollection _propertyDescriptors = TypeDescriptor.GetProperties(typeof(T));

            private bool _isSorted;
            private ListSortDirection _sortDirection;
            private PropertyDescriptor _sortProperty;

            public Dictionary<string, string> AltSortProperties { get; set; }
            public Dictionary<string, IComparer> PropertyComparers { get; set; }

            public SortableBindingList(IEnumerable<T> enumerable)
                : base(enumerable.ToList())
            {
            }
            
            public SortableBindingList()
            {
            }

            protected override bool SupportsSortingCore => true;
            protected override bool IsSortedCore => _isSorted;
            protected override ListSortDirection SortDirectionCore => _sortDirection;
            protected override PropertyDescriptor SortPropertyCore => _sortProperty;

            protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
            {
                _isSorted = true;
                _sortDirection = direction;
                _sortProperty = prop;
                ApplySortInternal(Items);
            }

            private void ApplySortInternal(IEnumerable<T> items)
            {
                try
                {
                    // The comparer is stored as a non-generic IComparer, so a typed sort method is
                    // built by reflection for the property's type. The invoke fails unless the
                    // comparer also implements IComparer of that type, and any failure falls back
                    // to the default sort.
                    if (PropertyComparers != null && PropertyComparers.TryGetValue(_sortProperty.Name, out var comparer) && comparer != null)
                    {
                        var applyComparerMethodInfo = new Action<IEnumerable<T>, IComparer<object>>(ApplySortInternalWithComparer<object>)
                                            .Method.GetGenericMethodDefinition().MakeGenericMethod(_sortProperty.PropertyType);
                        applyComparerMethodInfo.Invoke(this, new object[] { items, comparer });
                        return;
                    }
                }
                catch(Exception) { }

                ApplySortInternalDefault(items);
            }

            private void ApplySortInternalDefault(IEnumerable<T> items)
            {
                // With DisplayName mapped to Name, sorting the File column reads each item's Name
                // instead.
                var getter = (AltSortProperties != null && AltSortProperties.TryGetValue(_sortProperty.Name, out string altSortProp) && !string.IsNullOrEmpty(altSortProp)) ?
                    new Func<T, object>(n => _propertyDescriptors[altSortProp].GetValue(n)) : new Func<T, object>(n => _sortProperty.GetValue(n));

                // Lists over 10,000 items are sorted with PLINQ; OrderBy keeps the order, and
                // ResetItems materializes it into a list.
                if (Items.Count > 10_000)
                {
                    ResetItems(_sortDirection == ListSortDirection.Ascending ? items.AsParallel().OrderBy(getter) : items.AsParallel().OrderByDescending(getter));
                    return;
                }

                ResetItems(_sortDirection == ListSortDirection.Ascending ? items.OrderBy(getter) : items.OrderByDescending(getter));
            }

            private void ApplySortInternalWithComparer<TPropValue>(IEnumerable<T> items, IComparer<TPropValue> comparer)
            {
                var getter = (AltSortProperties != null && AltSortProperties.TryGetValue(_sortProperty.Name, out string altSortProp) && !string.IsNullOrEmpty(altSortProp)) ?
                    new Func<T, TPropValue>(n => (TPropValue)_propertyDescriptors[altSortProp].GetValue(n)) : new Func<T, TPropValue>(n => (TPropValue)_sortProperty.GetValue(n));

                if (Items.Count > 10_000)
                {
                    ResetItems(_sortDirection == ListSortDirection.Ascending ? items.AsParallel().OrderBy(getter, comparer) : items.AsParallel().OrderByDescending(getter, comparer));
                    return;
                }

                ResetItems(_sortDirection == ListSortDirection.Ascending ? items.OrderBy(getter, comparer) : items.OrderByDescending(getter, comparer));
            }

            protected override void RemoveSortCore()
            {
                // Clears the sorted flag and property, then notifies bound controls with a reset.
                _isSorted = false;
                _sortProperty = base.SortPropertyCore;
                ResetBindings();
            }

            /// <summary>
            /// Materializes items first, because sorting passes a lazy query over this list's own
            /// Items; clearing before enumerating it would lose them. Events are suppressed while
            /// rebuilding, and then one reset is raised.
            /// </summary>
            private void ResetItems(IEnumerable<T> items)
            {
                RaiseListChangedEvents = false;
                var clone = items.ToList();
                ClearItems();
                foreach (var resultItem in clone)
                {
                    Add(resultItem);
                }
                RaiseListChangedEvents = true;
                ResetBindings();
            }

            public SortableBindingList<T> Load(IEnumerable<T> items)
            {
                // When sorted, new items are ordered by the current property and direction;
                // otherwise they keep the given order.
                if (_isSorted) { ApplySortInternal(items); }
                else { ResetItems(items); }

                return this;
            }

            /// <summary>
            /// Linear search from startIndex; a startIndex equal to Count is allowed and returns
            /// -1, while any other out-of-range start throws.
            /// </summary>
            public int FindIndex(Func<T, bool> match, int startIndex = 0)
            {
                var count = Count;
                if (startIndex < 0 || startIndex > count)
                {
                    throw new ArgumentOutOfRangeException(nameof(startIndex));
                }

                for (var i = startIndex; i < count; i++)
                {
                    if (match(Items[i]))
                    {
                        return i;
                    }
                }

                return -1;
            }
        }
    }
}
