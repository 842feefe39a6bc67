/*
 * A Windows Forms view that lists the custom content files referenced by the selected tray item.
 * It has a file list and an info list, a preview side panel and a strip of five cascading filter
 * combo boxes. Setting SelectedItem detaches the CCFilter, hands it the new item, reloads the
 * files and reattaches it. After that, every filter change rebuilds both lists while keeping their
 * group expand states. Modal dialogs are watched: the custom-folder settings are snapshotted when
 * one opens and compared when it closes, so a change reloads the files. GroupItemsOLD sorts
 * references into origin buckets and links duplicate copies, and the side panel docks right or
 * bottom depending on width.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.ResourceKeys;
using Sims4.GameData.Enums;
using Sims4.GameData.PackageHelper;
using Sims4.UserData;
using Sims4TrayImporter.CCTracking;
using Sims4TrayImporter.Properties;
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SeldaZa;
using SeldaZa.Utils;
using SeldaZa.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Sims4TrayImporter.TraitData;
using ExchangeItemTypes = DRASANEX.Sims4.Network.Consts.ExchangeItemTypes;
using Process = System.Diagnostics.Process;

using ListViewItem = System.Windows.Forms.ListViewItem;
using ResourceKey = DRASANEX.Sims4.Network.ResourceKeys.ResourceKey;

namespace Sims4TrayImporter.Controls
{
    internal partial class CCFileView : UserControl, ITrayItemView, IUpdateLocale, ITabStripControllerView
    {
        //Win messages
        public const int LVM_FIRST = 0x1000;
        /// <summary>
        /// List-view scroll message, 0x1000 + 20 = 0x1014, for sending to the list controls through
        /// the Win32 message API.
        /// </summary>
        public const int LVM_SCROLL = LVM_FIRST + 20;
        private int sortedColumn = -1;

        // Default State
        private int State0_None = 0x00;

        // List Item StateImages
        private int State1_None = 0x01; // default or unknown
        /// <summary>
        /// These values are state image indices for list items. They are kept as a fixed set so
        /// that the image list built by CreateStateImages lines up with them.
        /// </summary>
        private int State2_Red = 0x02; // has importable conflicts
        private int State3_Orange = 0x03; // possible in-game replacementnot
        private int State4_Yellow = 0x04; // has importable overrides
        private int State5_Green = 0x05; // nothing to import
        private int State6_Blue = 0x06; // reserved
        private int State7_Purple = 0x07; // reserved
        private int State8_Gray = 0x08; // already in library or duplicated group

        // List Item Text Colors
        private Color StateText_Black = SystemColors.ControlText;
        private Color StateText_Gray = Color.DimGray;
        private Color StateText_Red = Color.Red;
        private Color StateText_Green = Color.Green;

        // List Item Text Colors
        private Color StateBg_Red = Color.MistyRose;
        private Color StateBg_Gray = Color.WhiteSmoke;
        private Color StateBg_Green = Color.Honeydew;

        /// <summary>
        /// Read from settings in the constructor and again whenever the view becomes visible. It is
        /// compared in Application_LeaveThreadModal to tell whether the custom search toggle
        /// changed while a dialog was open.
        /// </summary>
        private bool STATE_customFoldersEnabled;
        /// <summary>
        /// Snapshot of the custom search folders taken when a modal dialog opens. It is the
        /// baseline compared against the settings when the dialog closes.
        /// </summary>
        private string[] STATE_customFolderList;
        private int STATE_mergedCCMessageCount;
        private TrayItem _trayitem;
        private bool _hasFiles;

        // current selected data
        private List<ResourceKeyRef> cc_items;

        private CCItemInfo store_item;
        private Hashtable store_itemsNEW;
        /// <summary>
        /// Becomes true once the state images have been created, so CreateStateImages runs only for
        /// the first non-null tray item.
        /// </summary>
        private bool STATE_isStateImageListSet;
        /// <summary>
        /// Cleared by LoadFiles so the info list is rebuilt for the newly loaded content.
        /// </summary>
        private bool STATE_isInfoListLoaded;
        private Image[] stateImages;
        private bool STATE_customThumbsEnabled;
        /// <summary>
        /// Wrappers that raise SelectionChanged for the two lists in place of the list's own
        /// SelectedIndexChanged, and the handlers below subscribe to them.
        /// </summary>
        private ListViewDelaySelection lvFileListDelaySelection;
        private ListViewDelaySelection lvCCInfoListDelaySelection;
        
        /// <summary>
        /// Holds the current tray item and its available key references. Its option collections
        /// feed the five filter combo boxes by position.
        /// </summary>
        private CCFilter filter;
        private string[] sizeFormats;

        // cc detail browser
        private string userModDir;
        private Dictionary<ulong, BodyType> bodyTypes;
        private string stringFILENOTFOUND;
        private CCList cc_list;
        private string docPath;

        //Cancel
        private bool STATE_isFindCCRunning;
        private bool STATE_isCancelledByExternalSource;
        private CancellationTokenSource STATE_canceler;

        private Dictionary<int, ListSortDirection> sortedColumns;
        private CCList.SortItemOrder sortOrder;

        private TabStripController _controller;
        private ToolStripItem[] _tabStripCommands;

        private ContextPopup[] _contextPopups;
        private ContextMenu[] _contextMenus;

        private CCItem prevSelectedItem;
        private ItemPreview prevItemPreviewData;
        private bool STATE_hasPreviewImage;

        /// <summary>
        /// Static, so one instance is shared by every CCFileView in the process.
        /// </summary>
        private static TraitManager traitParser;

        private IContainer components;
        private ListViewAeroNew lvFileList;
        private ColumnHeader colFileName;
        private ColumnHeader colFileLocation;
        private ColumnHeader colFileType;
        private Label lbPreview;
        private ImageList filelistSizeFixer;
        private SaveFileDialog saveFileDialog1;
        private SelectFolderDialog selectFolderDialog1;
        private ColumnHeader colFileInstance;
        private Panel listHost;
        private ListViewAeroNew lvCCInfoList;
        private ColumnHeader colInfoName;
        private ColumnHeader colInfoAuthor;
        private ColumnHeader colInfoUrl;
        private LinkLabel linkDetails;
        private Label lbFileTypeTitle;
        private Label lbFileType;
        private Label lbDesc;
        private Label lbName;
        private Label lbPrice;
        private ImageBox swatchImageBox1;
        private ImageBox imageBox1;
        private TableLayoutPanel layoutPreview;
        private TableLayoutPanel layoutHeader;
        private ToolTip toolTip1;
        private ColumnHeader colFileSize;
        private ImageList imDots;
        private TextBox tbName;
        private RichTextBox tbDesc;
        private TableLayoutPanel layoutPreviewExtra;
        private TableLayoutPanel layoutFooter;
        private OpenFileDialog openFileDialog1;
        private ComboBox filterBoxDEPRECATED;
        private Panel panel1;
        private FlowLayoutPanel layoutSwatches;
        private ToolTip toolTip2;
        private ProgressBar progressBar1;
        private ColumnHeader colInfoType;
        private ColumnHeader colFileAuthor;
        private ColumnHeader colFileUrl;
        private ToolStrip summaryBar;
        private ToolStripLabel hintTitleLabel;
        private ToolStripLabel hintMessageLabel;
        private StatusStrip statusBar;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStrip headerToolStrip;
        private ToolStripButton btnXFolder;
        private Panel asideLayout;
        private Panel contentLayout;
        private ToolStrip filterStrip;
        private ToolStripComboBoxAero filterFileType;
        private ToolStripComboBoxAero filterSim;
        private ToolStripComboBoxAero filterOccult;
        private ToolStripComboBoxAero filterOutfit;
        private ToolStripComboBoxAero filterOutfitIndex;
        private ToolStripButton filterClearBtn;

        /// <summary>
        /// Builds the controls and attaches a context menu preset to each list. Custom folders and
        /// custom thumbnails are forced off when the app settings report SafeMode, and otherwise
        /// come from the user settings. The filter is created last and subscribed to
        /// FiltersChanged, after the filter strip has been laid out and disabled.
        /// </summary>
        public CCFileView()
        {
            InitializeComponent();

            var font = lbFileTypeTitle.Font;
            // Bold copy of the title label's font; the new Font is derived from the existing one
            // so only the style changes.
            var titlefont = new Font(lbFileTypeTitle.Font, lbFileTypeTitle.Font.Style | FontStyle.Bold);
            lbFileTypeTitle.Font = titlefont;

            lvFileList.ContextMenu = CreateContextMenu(CCContextMenu.ListPreset.Files);
            lvCCInfoList.ContextMenu = CreateContextMenu(CCContextMenu.ListPreset.Info);

            lvFileListDelaySelection = new ListViewDelaySelection(lvFileList, null);
            lvFileListDelaySelection.SelectionChanged += lvFileListDelaySelection_SelectionChanged;

            lvCCInfoListDelaySelection = new ListViewDelaySelection(lvCCInfoList, null);
            lvCCInfoListDelaySelection.SelectionChanged += lvCCInfoListDelaySelection_SelectionChanged;

            if (!(bool)AppSettings.Default.Properties["SafeMode"])
            {
                STATE_customFoldersEnabled = Settings.Default.GetValueOrDefault<bool>("CustomSearchEnabled");
                STATE_customThumbsEnabled = Settings.Default.GetValueOrDefault<bool>("CustomThumbsEnabled");
            }
            else
            {
                STATE_customFoldersEnabled = false;
                STATE_customThumbsEnabled = false;
            }

            // The rich text box menu captions come from one localized string split on '|'
            // characters.
            RTBContextMenuGenerator.GenerateSystem(tbDesc, RTBContextMenuCommands.SelectAllAndCopySingleLines | RTBContextMenuCommands.SelectAll, RTBContextMenuOptions.None,
                StringsLocale.RTB_menu.Split(new[] { '|' }));

            // One renderer instance is shared by the summary bar, status bar and filter strip so
            // all three draw alike.
            var vsr = new SummaryStripRenderer();
            summaryBar.Renderer = vsr;
            statusBar.Renderer = vsr;
            filterStrip.Renderer = vsr;

            var tsr = new ToolStripFlatRenderer();
            tsr.FlatAppearance.BorderSize = 0;
            headerToolStrip.Renderer = tsr;

            CreateSummary();
            InitFilterView();

            filter = new CCFilter();
            filter.FiltersChanged += Filter_FiltersChanged;
        }

        #region ITrayItemView Members

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TrayItem SelectedItem
        {
            get
            {
                return _trayitem;
            }
            set
            {
                if (value != _trayitem)
                {
                    _trayitem = value;

                    // State images are created lazily on the first non-null item and never again,
                    // because STATE_isStateImageListSet guards the call.
                    if (value != null && !STATE_isStateImageListSet)
                        CreateStateImages();

                    // If the filter is currently attached to a lot, it disables its filters and event handling
                    // until the new CCList has finished assembling its cc item info list. It takes the new value
                    // (even if the value is null) first, as a search that ends at once builds the filter view from it.
                    filter.IsAttached = false;
                    filter.TrayItem = value;

                    LoadFiles();

                    // Then attaching it re-enables event handling.
                    filter.IsAttached = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Lays the filter strip out as a one-row, six-column table and starts it fully disabled.
        /// BuildFilterView enables the combo boxes later, once the filter has key references to
        /// offer.
        /// </summary>
        private void InitFilterView()
        {
            filterStrip.BackColor = this.BackColor;
            filterStrip.SuspendLayout();
            filterStrip.LayoutStyle = ToolStripLayoutStyle.Table;
            var settings = filterStrip.LayoutSettings as TableLayoutSettings;
            settings.ColumnCount = 6;
            settings.RowCount = 1;
            // Four percentage columns of equal weight (0.25 each) share the remaining width among
            // the first four combo boxes. A fixed 85-pixel column and an auto-sized column follow
            // them.
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.25f));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.25f));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.25f));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.25f));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 85f));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            // Set combobox auto-resize
            filterStrip.Items[0].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            filterStrip.Items[1].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            filterStrip.Items[2].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            filterStrip.Items[3].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            filterStrip.Items[4].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            filterStrip.Items[5].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            filterStrip.ResumeLayout();
            // Disable inactive comboboxes
            filterStrip.Items[0].Enabled = false;
            filterStrip.Items[1].Enabled = false;
            filterStrip.Items[2].Enabled = false;
            filterStrip.Items[3].Enabled = false;
            filterStrip.Items[4].Enabled = false;
            filterStrip.Enabled = false;
            // Add clear for button
            filterClearBtn.Click += FilterClearBtn_Click;
        }

        /// <summary>
        /// 'Clear' Filter button click event.
        /// Resets the filter state.
        /// </summary>
        private void FilterClearBtn_Click(object sender, EventArgs e)
        {
            // Manually remove event handling because collections will all deselect at once
            filterFileType.SelectedIndexChanged -= Filters_SelectedIndexChanged;
            // Every combo box is unhooked before its index is reset. Otherwise each reset would
            // trigger ToggleFilters and push a selection into the filter option lists one at a
            // time.
            filterSim.SelectedIndexChanged -= Filters_SelectedIndexChanged;
            filterOccult.SelectedIndexChanged -= Filters_SelectedIndexChanged;
            filterOutfit.SelectedIndexChanged -= Filters_SelectedIndexChanged;
            filterOutfitIndex.SelectedIndexChanged -= Filters_SelectedIndexChanged;

            filter?.Reset();

            // Set all selected indexes to 0
            foreach (var filterItem in filterStrip.Items.OfType<ToolStripComboBox>().Skip(1).Take(5))
            {
                filterItem.SelectedIndex = 0;
            }
            // Disable inactive filters
            ToggleFilters(_trayitem.Metadata.Type == ExchangeItemTypes.Household ? filterSim : filterFileType); // Filter subsequent fields

            // Rebuilds the lists once, after the filter has been reset and the indices changed,
            // rather than once per combo box.
            ApplyFilters();

            // Re-add event Handling
            filterFileType.SelectedIndexChanged += Filters_SelectedIndexChanged;
            filterSim.SelectedIndexChanged += Filters_SelectedIndexChanged;
            filterOccult.SelectedIndexChanged += Filters_SelectedIndexChanged;
            filterOutfit.SelectedIndexChanged += Filters_SelectedIndexChanged;
            filterOutfitIndex.SelectedIndexChanged += Filters_SelectedIndexChanged;
        }

        /// <summary>
        /// Raised by CCFilter whenever its selections change; each change leads to a full list
        /// rebuild.
        /// </summary>
        private void Filter_FiltersChanged(object sender, EventArgs e)
        {
            ApplyFilters();
        }

        /// <summary>
        /// Rebuilds both lists from the filter's currently available key references. Group collapse
        /// states are captured first and restored last, because rebuilding the file list recreates
        /// its groups. The info list is reloaded only while it is visible, which avoids work for a
        /// hidden list.
        /// </summary>
        private void ApplyFilters()
        {
            var fileGroupStates = StoreGroupStates(lvFileList);
            var infoGroupStates = StoreGroupStates(lvCCInfoList);

            // this also creates the CC Listiew groups
            SortContentFilesOLD(filter.TrayItem, filter.KeyRefList.AvailableKeyRefs);
            AppendCCInfos();

            if (lvCCInfoList.Visible)
                LoadCCInfos();

            RestoreGroupStates(lvFileList, fileGroupStates);
            RestoreGroupStates(lvCCInfoList, infoGroupStates);
        }

        /// <summary>
        /// Binds combo box i to filter.AllCollections[i] for i from 0 to 4, resets each to its
        /// first entry and stores the collection in Tag. Filters_SelectedIndexChanged reads the
        /// collection back from Tag.
        /// </summary>
        private void BuildFilterView()
        {
            // if only one item of the index options, index options are redundant
            var hasItems = (filter?.KeyRefList?.AvailableKeyRefs != null &&
                            filter.KeyRefList.AvailableKeyRefs.Count > 0);
            // The second combo box is only useful when there is more than one sim option. For
            // example, a Sims.Items length of 1 leaves it disabled even when key references exist.
            var hasIndices = (hasItems && filter?.Sims?.Items?.Length > 1);
            for (var i = 0; i < 5; ++i)
            {
                var combo = filterStrip.Items[i] as ToolStripComboBox;
                try
                {
                    // Unhooked while rebinding so that setting DataSource and SelectedIndex = 0
                    // does not feed selections back into the filter.
                    combo.SelectedIndexChanged -= Filters_SelectedIndexChanged;

                    combo.BeginUpdate();
                    // DataSource is set to null before DisplayMember and ValueMember change, and
                    // the real source is assigned afterwards.
                    combo.ComboBox.DataSource = null;
                    combo.ComboBox.DisplayMember = "DisplayText";
                    combo.ComboBox.ValueMember = "Value";
                    combo.ComboBox.DataSource = filter.AllCollections[i].Items;
                    combo.SelectedIndex = 0;
                    combo.Tag = filter.AllCollections[i];
                }
                finally
                {
                    // Only the first two combo boxes can start enabled: the first when items
                    // exist, the second when there are also several sim options. The rest stay
                    // disabled until ToggleFilters opens them one by one.
                    combo.Enabled = i == 0 ? hasItems : i == 1 ? hasIndices : false;
                    combo.EndUpdate();
                    // In finally, so the handler is reattached and EndUpdate is called even when
                    // binding throws.
                    combo.SelectedIndexChanged += Filters_SelectedIndexChanged;
                }
            }
            filterStrip.Enabled = hasItems;
        }

        /// <summary>
        /// Rebinds the same five collections as BuildFilterView, but leaves SelectedIndex, Tag and
        /// the enabled states as they are.
        /// </summary>
        private void RefreshFilterView()
        {
            // Combobox Datasources that have been set will not automatically update with new data in the datasource property.
            // Method: Clear the datasource, then repopulate it.
            for (var i = 0; i < 5; ++i)
            {
                var combo = filterStrip.Items[i] as ToolStripComboBox;
                try
                {
                    combo.SelectedIndexChanged -= Filters_SelectedIndexChanged;

                    combo.BeginUpdate();
                    combo.ComboBox.DataSource = null;
                    combo.ComboBox.DisplayMember = "DisplayText";
                    combo.ComboBox.ValueMember = "Value";
                    combo.ComboBox.DataSource = filter.AllCollections[i].Items;
                }
                finally
                {
                    combo.EndUpdate();
                    combo.SelectedIndexChanged += Filters_SelectedIndexChanged;
                }
            }
        }

        /// <summary>
        /// Handles a change in any of the five combo boxes by cascading the enable states, then
        /// passing the new index to the option list stored in the combo box's Tag.
        /// </summary>
        private void Filters_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as ToolStripComboBox;

            // disable all filter options below the currently selected item if
            // new value is not the default 'Show All'
            if (filterStrip.Items.IndexOf(combo) > 0)
            {
                ToggleFilters(combo);
            }
            (combo.Tag as ICCFilterOptionList).SelectedIndex = combo.SelectedIndex;
        }

        /// <summary>
        /// For a combo box past the first position, this walks the strip items after it and stops
        /// before the last item. Only the item directly after it is enabled, and only when the
        /// active combo box has moved off index 0; every other item in that range is disabled. For
        /// example, with the active item at position 1 and a non-zero selection, position 2 is
        /// enabled and positions 3 and 4 are disabled.
        /// </summary>
        private void ToggleFilters(ToolStripComboBox activeItem)
        {
            var currentIndex = filterStrip.Items.IndexOf(activeItem);
            if (currentIndex > 0)
            {
                var enableState = activeItem.SelectedIndex > 0;
                for (int count = filterStrip.Items.Count - 1, i = currentIndex + 1; i < count; ++i)
                {
                    filterStrip.Items[i].Enabled = i < currentIndex || (enableState && i == currentIndex + 1);
                }
            }
        }

        #region Control Overrides

        /// <summary>
        /// Compares the control width with the total width of the file list columns to decide where
        /// the side panel docks.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            var listWidth = 0;
            foreach (ColumnHeader col in lvFileList.Columns)
            {
                // Each column adds one extra pixel. For example, three columns of 100, 200 and 50
                // give 353, and the side panel docks right only when the client width exceeds 353
                // plus the panel's minimum width.
                listWidth += col.Width + 1;
            }
            if (ClientSize.Width > listWidth + asideLayout.MinimumSize.Width)
            {
                // The dock and padding are reassigned only when the dock style actually changes,
                // which avoids repeated layout passes during a resize.
                if (asideLayout.Dock != DockStyle.Right)
                {
                    asideLayout.Dock = DockStyle.Right;
                    asideLayout.Padding = new Padding(10, 0, 0, 0);
                    contentLayout.Padding = new Padding(0, 0, 0, 3);
                }
            }
            else if (asideLayout.Dock != DockStyle.Bottom)
            {
                asideLayout.Dock = DockStyle.Bottom;
                asideLayout.Padding = new Padding(0, 0, 0, 0);
                contentLayout.Padding = new Padding(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Design mode is skipped so the designer never subscribes to application-wide events.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.IsDesignMode())
                return;

            if (Visible)
            {
                // Re-reads the custom search toggle each time the view is shown, giving
                // Application_LeaveThreadModal a current baseline to compare against.
                STATE_customFoldersEnabled = Settings.Default.GetValueOrDefault<bool>("CustomSearchEnabled");

                //Stamp the modal state so we can detect a change for folder settings
                Application.EnterThreadModal -= Application_EnterThreadModal;
                Application.EnterThreadModal += Application_EnterThreadModal;
                Application.LeaveThreadModal -= Application_LeaveThreadModal;
                Application.LeaveThreadModal += Application_LeaveThreadModal;
            }
            else
            {
                //Disable everything while hidden
                Application.EnterThreadModal -= Application_EnterThreadModal;
                Application.LeaveThreadModal -= Application_LeaveThreadModal;
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            filterStrip.BackColor = BackColor;
        }

        #endregion

        #region MODAL OVERRIDE EVENTS

        private void Application_EnterThreadModal(object sender, EventArgs e)
        {
            //Ignore if invisible
            if (!Visible)
                return;

            // Starts from an empty array, so a missing setting or an exception while copying
            // leaves an empty baseline rather than the previous one.
            STATE_customFolderList = new string[0];

            try
            {
                StringCollection c = Settings.Default.CustomSearchFolders;
                if (c != null)
                {
                    STATE_customFolderList = new string[c.Count];
                    c.CopyTo(STATE_customFolderList, 0);
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Reloads the files when a closing modal dialog has changed either the custom search
        /// toggle or the custom folder list.
        /// </summary>
        private void Application_LeaveThreadModal(object sender, EventArgs e)
        {
            // cannot deal with modal while running searching files
            if (STATE_isFindCCRunning)
                return;

            //Ignore if invisible
            if (!Visible)
                return;

            var requeryRequired = false;

            var tempSearchEnabled = Settings.Default.GetValueOrDefault<bool>("CustomSearchEnabled");
            if (STATE_customFoldersEnabled != tempSearchEnabled)
            {
                requeryRequired = true;
                STATE_customFoldersEnabled = tempSearchEnabled;
            }

            try
            {
                // Build a quick array from the cached settings property
                StringCollection collection = Settings.Default.CustomSearchFolders;

                string[] list;
                if (collection != null)
                {
                    list = new string[collection.Count];
                    collection.CopyTo(list, 0);
                }
                else
                {
                    list = new string[0];
                }

                // Build another quick array from the last fetched property
                var orig = STATE_customFolderList ?? new string[0];

                // Look for a new value
                var jsonParseResult = orig.Union(list).Except(orig.Intersect(list)).FirstOrDefault();
                if (jsonParseResult != null)
                    requeryRequired = true;
            }
            catch (Exception)
            {
                // ignored
            }

            if (requeryRequired)
            {
                LoadFiles();
            }
        }

        #endregion

        #region LIST CONTROL EVENTS

        /// <summary>
        /// Activating an item with a focused entry opens a browse of the files.
        /// </summary>
        private void lvFileList_ItemActivate(object sender, EventArgs e)
        {
            if (lvFileList.FocusedItem != null)
            {
                BrowseFiles(false);
            }
        }

        private void lvFileList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs after the delayed selection settles. The first selected item's CCItem tag is shown
        /// in the preview; when nothing is selected, or the tag is not a CCItem, the remembered
        /// selection and the preview are cleared.
        /// </summary>
        private void lvFileListDelaySelection_SelectionChanged(object sender, EventArgs e)
        {
            if (lvFileList.SelectedIndices.Count > 0)
            {
                var mytag = lvFileList.SelectedItems[0].Tag as CCItem;
                if (mytag != null)
                {
                    // source is listview, not cache
                    LoadItemInfo(mytag, false);
                    return;
                }
            }
            prevSelectedItem = null;
            ResetItemInfo();
        }

        #endregion
        
        /// <summary>
        /// Group files by their origin (mods, overrides, missing, custom paths, packs and originals), then by location.
        /// Also stores a direct reference to the master copy ('Parent') and an array references to other copies ('Duplicates')
        /// to help decide on interface state.
        /// </summary>
        /// <param name="cc_items">The resource references to group.</param>
        private Dictionary<string, Dictionary<string, List<ResourceKeyRef>>> GroupItemsOLD(IEnumerable<ResourceKeyRef> cc_items)
        {
            // Seven buckets keyed by name, each mapping a file location to the references found
            // there. Every bucket exists even when it stays empty.
            var pool = new Dictionary<string, Dictionary<string, List<ResourceKeyRef>>>
            {
                {"Mods - Matched", new Dictionary<string, List<ResourceKeyRef>>()},
                {"Mods - Overrides", new Dictionary<string, List<ResourceKeyRef>>()},
                {"Mods - Missing", new Dictionary<string, List<ResourceKeyRef>>()},
                {"Custom Paths", new Dictionary<string, List<ResourceKeyRef>>()},
                {"Internals", new Dictionary<string, List<ResourceKeyRef>>()},
                {"Packs - Missing", new Dictionary<string, List<ResourceKeyRef>>()},
                {"Originals", new Dictionary<string, List<ResourceKeyRef>>()},
            };

            // The first reference seen for each ResourceKey becomes the master; later references
            // with the same key are treated as its copies.
            var uniques = new Dictionary<ResourceKey, ResourceKeyRef>(10);
            foreach (var fileItem in cc_items)
            {
                if (uniques.TryGetValue(fileItem.Key, out var copy))
                {
                    // Set the flag that this file has copies
                    fileItem.IsDuplicate = true;
                    copy.IsDuplicate = true;

                    // Add this file to the master item's list of duplicates
                    if (copy.Duplicates == null)
                        copy.Duplicates = new List<ResourceKeyRef>();
                    // The Contains check keeps the same reference object from being listed twice
                    // when it appears more than once in the input.
                    if (!copy.Duplicates.Contains(fileItem))
                    {
                        copy.Duplicates.Add(fileItem);
                    }

                    // Cross-assign the Master and other copy references
                    fileItem.DuplicateMaster = copy;

                    // Game data copies become the parent of the other copy
                    if (copy.Origin >= FileOrigin.DataClient)
                        fileItem.Parent = copy;
                    if (fileItem.Origin >= FileOrigin.DataClient && copy.Origin != fileItem.Origin)
                        copy.Parent = fileItem;
                }
                else
                    uniques[fileItem.Key] = fileItem;

                // The bucket is chosen at the moment each reference is reached. A Parent assigned
                // to an earlier master by a later copy does not move that master into another
                // bucket.
                var path = fileItem.Location;
                var origin = fileItem.Origin;


                Dictionary<string, List<ResourceKeyRef>> origins;
                // An empty location goes to the missing bucket. Deltas is the exception, because
                // the pack check below handles it.
                if (string.IsNullOrWhiteSpace(path) && origin != FileOrigin.Deltas)
                {
                    // catch broken packages without a location
                    origins = pool["Mods - Missing"];
                }
                else if (origin == FileOrigin.Custom)
                {
                    origins = pool["Custom Paths"];
                }
                else if (origin == FileOrigin.Unknown)
                {
                    // Unknown is usually a broken file link ( means couldn't find the package file path)
                    origins = pool["Custom Paths"];
                }
                else if (fileItem.Parent != null && origin < FileOrigin.DataClient)
                {
                    // Override folder takes priority if file is duplicate and
                    // the original or duplicate is in Mods folder
                    origins = pool["Mods - Overrides"];
                }
                else
                {
                    switch (origin)
                    {
                        case FileOrigin.DataClient:
                        case FileOrigin.DataSimulation:
                            origins = pool["Originals"];
                            break;
                        case FileOrigin.Deltas:
                            // A delta file counts as original only when its pack folder is found
                            // among the game root directories; otherwise it is listed as a missing
                            // pack.
                            origins = CheckIfPackIsInstalled( path )
                                ? pool["Originals"]
                                : pool["Packs - Missing"];
                            break;
                        default:
                            origins = pool["Mods - Matched"];
                            break;
                    }
                }

                // Save to folder group keyed by the file location
                var key = path ?? "";
                if (!origins.TryGetValue(key, out var list))
                    origins[key] = list = new List<ResourceKeyRef>(1);
                list.Add(fileItem);
            }
            return pool;
        }

        /// <summary>
        /// Returns true only when the folder name above the given file matches the end of a game
        /// root directory, and that directory contains ClientFullBuild0.package. A null or blank
        /// location, a null directory list, no match or any exception gives false.
        /// </summary>
        private bool CheckIfPackIsInstalled( string location )
        {
            try
            {
                string packname = null;
                if( !string.IsNullOrWhiteSpace( location ) )
                {
                    // Trailing separators are trimmed first, so the directory name is taken from
                    // the file's parent. For example, C:\Game\PackA\file.package yields PackA.
                    packname = Path.GetFileName( Path.GetDirectoryName( location.TrimEnd( new char[] { '/','\\' } ) ) );
                }

                if( packname != null )
                {
                    // main game install directory
                    var path = ResourceFinder3.GetGameDirectories( GameDirectories.GameRoot )?.FirstOrDefault(k => k.EndsWith(packname, StringComparison.InvariantCultureIgnoreCase) );
                    if( path != null
                        && File.Exists( Path.Combine( path, "ClientFullBuild0.package" ) ) )
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
            return false;
        }

        /// <summary>
        /// Marks the info list as stale before reloading the content, so the info list is rebuilt
        /// for the new files.
        /// </summary>
        private void LoadFiles()
        {
            STATE_isInfoListLoaded = false;

            LoadContent();
        }
    }
}
