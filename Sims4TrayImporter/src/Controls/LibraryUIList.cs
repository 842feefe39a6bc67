/*
 * Shows the tray library as an owner-drawn virtual list, with a search box, three type toggle
 * buttons plus an ALL button, and a creator filter menu above the list. The filter controls copy
 * their state into the shared ContentListCommonCache.FilterOptions through UpdateDisplayedItems
 * and then ask MainForm to rebuild. Rows are built on demand from DisplayedItemsCache by position,
 * and lvContentList_DrawItem paints each one from the item's metadata and cached thumbnails.
 * ContentListCommonCache is the shared state: a DisplayedItemsCache index is also the list index,
 * and the cache also supplies the full-size image cache, the recent ids and the type icons.
 * CommonCache has to be set before the list has rows or a filter changes, and selection and
 * keyboard focus changes reach MainForm after a 150 ms delay rather than at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SeldaZa.Drawing;
using SeldaZa.Windows.Forms;
using DRASANEX.Sims4.Network.Consts;
using Sims4.UserData;
using Sims4TrayImporter.Dialogs;
using Sims4TrayImporter.Drawing;
using Sims4TrayImporter.Helpers;
using Sims4TrayImporter.Themes;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// Besides ILibraryUI, the class takes part in multiselect through ILbraryUIMultiselect,
    /// relabels itself through IUpdateLocale and restores its context menu through IMCControl. All
    /// of these act on the single lvContentList chosen in InitListView.
    /// </summary>
    internal class LibraryUIList
        : UserControl, ILibraryUI, ILbraryUIMultiselect, IUpdateLocale, IMCControl
    {
        /// <summary>
        /// Order matters here. InitListView picks from controls that InitializeComponent creates,
        /// and InitializeControlText reads the creator menu built there. IsMultiselectEnabled
        /// writes lvContentList.MultiSelect, so it can only run once InitListView has assigned
        /// lvContentList.
        /// </summary>
        public LibraryUIList()
        {
            InitializeComponent();
            //
            // My code
            InitListView();
            InitializeControlText();
            //
            IsMultiselectEnabled = false;
        }

        #region Private properties

        /// <summary>
        /// Built from the locale on first use and reset by UpdateLocale. Falls back to "you" when
        /// the localized text is blank.
        /// </summary>
        private string SelfUserNameDisplayString
        {
            get
            {
                if (selfUserNameDisplayString == null)
                {
                    selfUserNameDisplayString = StringsLocale.you;
                    if (string.IsNullOrWhiteSpace(selfUserNameDisplayString))
                    {
                        selfUserNameDisplayString = "you";
                    }
                }
                return selfUserNameDisplayString;
            }
        }

        #endregion // Private properties

        #region InitializeComponent extras

        /// <summary>
        /// Of the two lists built by the designer, only the Aero one is kept; the other list is
        /// detached and its column disposed. lvContentList and lvContentListColumn1 point at the
        /// kept controls from here on.
        /// </summary>
        private void InitListView()
        {
            // Layout is held off for both this control and leftLayout until the end, so detaching
            // the second list and resizing the column cause a single layout pass.
            SuspendLayout();
            leftLayout.SuspendLayout();
            //
            lvContentList = lvContentListAero;
            lvContentList.Visible = true;
            lvContentListXP.Visible = false;
            lvContentListXP.Parent = null;
            this.Controls.Remove(lvContentListXP);
            //
            lvContentListColumn1 = lvContentListAeroColumn1;
            // The dropped list's column is disposed and its field nulled, so only
            // lvContentListColumn1 refers to a live column.
            lvContentListXPColumn1.Dispose();
            lvContentListXPColumn1 = null;
            //
            lvContentList.VirtualMode = true;
            // lvContentList_DrawItem paints each row over the list's own selection background.
            lvContentListAero.OwnerDrawMode = ListViewAeroOwnerDrawMode.Items;
            // As on the XP list: a click anywhere on the row selects it (Mono only takes clicks on the empty label).
            lvContentList.FullRowSelect = true;
            // This first width uses ClientSize; SetThumbSize later replaces it with Width minus
            // the scroll bar minus one more pixel.
            lvContentList.Columns[0].Width =
                lvContentList.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            // Overrides the designer setting so no item tooltips are shown.
            lvContentList.ShowItemToolTips = false;
            // These handlers are wired here rather than in the designer. In virtual mode the list
            // holds no items of its own, so every row it shows, draws or returns through Items[]
            // comes from RetrieveVirtualItem.
            lvContentList.RetrieveVirtualItem +=
                new RetrieveVirtualItemEventHandler(lvContentList_RetrieveVirtualItem);
            lvContentList.CacheVirtualItems +=
                new CacheVirtualItemsEventHandler(lvContentList_CacheVirtualItems);
            lvContentList.SearchForVirtualItem +=
                new SearchForVirtualItemEventHandler(lvContentList_SearchForVirtualItem);
            lvContentList.DrawItem += new DrawListViewItemEventHandler(lvContentList_DrawItem);
            lvContentList.SizeChanged +=
                new EventHandler(lvContentList_SizeChanged);
            lvContentList.SelectedIndexChanged +=
                new EventHandler(lvContentList_SelectedIndexChanged);
            lvContentList.ItemActivate +=
                new EventHandler(lvContentList_ItemActivate);
            lvContentList.KeyDown +=
                new KeyEventHandler(LvContentList_KeyDown);
            //
            leftLayout.ResumeLayout();
            ResumeLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Sizing waits for OnLoad so it uses the real width and DPI of the list.
            SetThumbSize();
        }

        #endregion // InitializeComponent extras

        /// <summary>
        /// Clearing the cached strings makes the next paint and the next menu popup pick up the new
        /// language.
        /// </summary>
        public void UpdateLocale()
        {
            InitializeControlText();
            selfUserNameDisplayString = null;
            currentUserName = null;
        }

        /// <summary>
        /// Runs from the constructor and again from UpdateLocale, so it has to be repeatable. It
        /// only sets texts and tooltips and leaves the filter state alone.
        /// </summary>
        private void InitializeControlText()
        {
            searchTextBox.PlaceholderText = StringsLocale.ContentFilter_Search;
            //
            toolTip1.SetToolTip(cbShowHH, StringsLocale.ContentFilter_HH);
            toolTip1.SetToolTip(cbShowBP, StringsLocale.ContentFilter_BP);
            toolTip1.SetToolTip(cbShowRO, StringsLocale.ContentFilter_RO);
            toolTip1.SetToolTip(cbShowAll, StringsLocale.ContentFilter_ALL);
            //
            creatorChoiceTitle.Text = StringsLocale.DlgEdit_CreatedBy.ToUpper();
            creatorChoice1.Text = StringsLocale.ContentFilter_ALL;
            creatorChoice2.Text = StringsLocale.ContentFilter_ME;
            creatorChoice3.Text = StringsLocale.ContentFilter_OTHERS;
            creatorChoice4.Text = StringsLocale.ContentFilter_MAXIS;
            // The raw pattern is stored here; extraFiltersMenu_Popup fills in the user name with
            // string.Format when the menu opens.
            miChangeUserName.Text = StringsLocale.ContentFilter_ImNotUserX;
            // The button shows the checked creator choice in capitals, or the first choice when
            // none is checked.
            btnUserNameFilters.Text =
                (extraFiltersMenu.MenuItems.OfType<MenuItem>().FirstOrDefault(k => k.Checked) ??
                    creatorChoice1).Text.ToUpper();
            toolTip1.SetToolTip(btnUserNameFilters, StringsLocale.DlgEdit_CreatedBy);
            //
            miLibBrowse.Text = StringsLocale.FileView_Context1;
            miLibDelete.Text = StringsLocale.Delete;
        }

        #region ILibraryUI Members

        /// <summary>
        /// Fixed as List for this view. This is the value that UpdateDisplayedItems stores in the
        /// shared cache.
        /// </summary>
        [Browsable(false)]
        public ContentListViewMode ViewMode => ContentListViewMode.List;

        /// <summary>
        /// A plain field sits behind this property. DrawItem, the virtual item handlers and the
        /// filter handlers dereference it directly, while cbShowTypes_Paint skips painting as long
        /// as it is null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContentListCommonCache CommonCache
        {
            get => mCommonCache;
            set => mCommonCache = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MainForm MainForm
        {
            // Resolved once from the parent control or parent form and then cached. It stays null
            // if neither one is a MainForm.
            get
            {
                if (mMainForm == null)
                {
                    // A failed lookup is tried again on the next get, because the field stays null
                    // until a MainForm is found.
                    mMainForm = Parent as MainForm ?? ParentForm as MainForm;
                }
                return mMainForm;
            }
            // Assigning a value replaces the cached form and skips the lookup.
            set => mMainForm = value;
        }

        #region Single selection

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            // In multiselect mode the focused item wins if it is selected, then the first selected
            // index, then the focused item even when unselected. In single-select mode only a real
            // selection counts.
            get
            {
                // For example, with multiselect on, items 3 and 5 selected and item 7 focused but
                // unselected, the result is 3. With nothing selected, the result would be 7.
                if (IsMultiselectEnabled)
                {
                    if (lvContentList.FocusedItem?.Selected ?? false)
                    {
                        return lvContentList.FocusedItem.Index;
                    }
                    else if (lvContentList.SelectedIndices.Count > 0)
                    {
                        return lvContentList.SelectedIndices[0];
                    }
                    else if (lvContentList.FocusedItem != null)
                    {
                        return lvContentList.FocusedItem.Index;
                    }
                }
                else if (lvContentList.SelectedIndices.Count > 0)
                {
                    return lvContentList.SelectedIndices[0];
                }
                return -1;
            }
            set
            {
                // -1 clears the selection.
                if (value == -1)
                {
                    if (lvContentList.SelectedIndices.Count > 0)
                    {
                        lvContentList.SelectedIndices.Clear();
                    }
                    return;
                }
                //
                if (lvContentList.SelectedIndices.Count == 1 && lvContentList.SelectedIndices[0] == value)
                {
                    return;
                }
                // Add does not clear what is already selected, so with multiselect on the index
                // joins the existing selection.
                lvContentList.SelectedIndices.Add(value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TrayItem SelectedItem
        {
            get
            {
                int itemIndex = SelectedIndex;
                if (itemIndex != -1)
                {
                    // On a virtual list, Items[index] is filled by RetrieveVirtualItem, whose rows
                    // carry the TrayItem as their Tag.
                    return lvContentList.Items[itemIndex].Tag as TrayItem;
                }
                return null;
            }
            // An item not in DisplayedItemsCache gives -1, which clears the selection.
            set => SelectedIndex = GetItemIndex(value);
        }

        #endregion // Single selection

        #region Proxied ListView methods & properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Scrollable
        {
            get => lvContentList.Scrollable;
            set => lvContentList.Scrollable = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int VirtualListSize
        {
            get => lvContentList.VirtualListSize;
            set => lvContentList.VirtualListSize = value;
        }

        public void BeginUpdate() => lvContentList.BeginUpdate();

        public void EndUpdate() => lvContentList.EndUpdate();

        public void EnsureItemVisible(int itemIndex) => lvContentList.EnsureVisible(itemIndex);

        /// <summary>
        /// Only repaints the rows with their current ListViewItems and tags; lvContentCache is kept
        /// as it is.
        /// </summary>
        public void RefreshItems() => lvContentList.Invalidate();

        /// <summary>
        /// Dropping the cache makes the next CacheVirtualItems or RetrieveVirtualItem rebuild rows
        /// from the current DisplayedItemsCache.
        /// </summary>
        public void ResetContentCache() => lvContentCache = null;

        /// <summary>
        /// Only the focused item is reselected, and other selected items are left as they are. With
        /// no focused item, nothing happens.
        /// </summary>
        public void RestoreSelection()
        {
            if (lvContentList.FocusedItem != null)
            {
                lvContentList.FocusedItem.Selected = true;
            }
        }

        #endregion // Proxied ListView methods & properties

        #region Helper methods

        /// <summary>
        /// The list index and the DisplayedItemsCache index are the same number, because every row
        /// is built from DisplayedItemsCache by position.
        /// </summary>
        public int GetItemIndex(TrayItem item)
        {
            return mCommonCache.DisplayedItemsCache.IndexOf(item);
        }

        /// <summary>
        /// Any index other than -1 must be a valid row, since Items[index] is read directly.
        /// </summary>
        public void SetFocusedItem(int index)
        {
            // -1 removes focus from whichever item had it.
            if (index == -1)
            {
                if (lvContentList.FocusedItem != null)
                {
                    lvContentList.FocusedItem.Focused = false;
                }
            }
            else
            {
                lvContentList.Items[index].Focused = true;
            }
        }

        public void SetFocusedItem(TrayItem item)
        {
            SetFocusedItem(GetItemIndex(item));
        }

        /// <summary>
        /// SelectedIndex is set first. A value of -1 clears the selection and then skips scrolling
        /// and focusing, which both need a real row.
        /// </summary>
        public void SelectItem(int index, bool ensureVisible = true, bool focused = true)
        {
            SelectedIndex = index;
            if (index != -1)
            {
                if (ensureVisible)
                {
                    EnsureItemVisible(index);
                }
                if (focused)
                {
                    lvContentList.Items[index].Focused = true;
                }
            }
        }

        /// <summary>
        /// Both Select and Focus are called on the target control. Filter goes to the households
        /// button, the first of the type toggles.
        /// </summary>
        public void SetFocusedPart(ContentListFocusedPart part)
        {
            switch (part)
            {
                case ContentListFocusedPart.Items:
                    lvContentList.Select();
                    lvContentList.Focus();
                    break;

                case ContentListFocusedPart.Search:
                    searchTextBox.Select();
                    searchTextBox.Focus();
                    break;

                case ContentListFocusedPart.Filter:
                    cbShowHH.Select();
                    cbShowHH.Focus();
                    break;
            }
        }

        /// <summary>
        /// With allowEvents false, the handlers are detached while the saved options are copied in.
        /// Otherwise the first checkbox change would call UpdateDisplayedItems, and that would
        /// write the not-yet-applied checkbox states back over the same FilterOptions.
        /// </summary>
        public void ReloadFilterOptions(bool allowEvents = false)
        {
            // This options object is the one shared through the cache, so the checkbox handlers
            // write into the same instance that is read here.
            ContentFilterOptions opts = mCommonCache.FilterOptions;
            if (!allowEvents)
            {
                searchTextBox.LaunchSearch -= searchTextBox_LaunchSearch;
                cbShowHH.CheckedChanged -= cbShowContent_CheckedChanged;
                cbShowBP.CheckedChanged -= cbShowContent_CheckedChanged;
                cbShowRO.CheckedChanged -= cbShowContent_CheckedChanged;
            }
            searchTextBox.Text = opts.SearchText;
            cbShowHH.Checked = opts.ShowHHType;
            cbShowBP.Checked = opts.ShowBPType;
            cbShowRO.Checked = opts.ShowROType;
            // The ALL button only shows as pressed when all three types are on.
            cbShowAll.Checked = (opts.ShowHHType && opts.ShowBPType && opts.ShowROType);
            if (!allowEvents)
            {
                searchTextBox.LaunchSearch += searchTextBox_LaunchSearch;
                cbShowHH.CheckedChanged += cbShowContent_CheckedChanged;
                cbShowBP.CheckedChanged += cbShowContent_CheckedChanged;
                cbShowRO.CheckedChanged += cbShowContent_CheckedChanged;
            }
        }

        #endregion // Helper methods

        #endregion // ILibraryUI Members

        #region ILbraryUIMultiselect Members

        /// <summary>
        /// There is no field of its own: the value lives in the ListView's MultiSelect property,
        /// and the constructor sets it to false.
        /// </summary>
        [DefaultValue(true)]
        public bool IsMultiselectEnabled
        {
            get => lvContentList.MultiSelect;
            set
            {
                if (value != lvContentList.MultiSelect)
                {
                    lvContentList.MultiSelect = value;
                }
            }
        }

        #region Multiple selection

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int[] SelectedIndices
        {
            // With no focused item the result is empty, even if indices are selected. In
            // multiselect mode every selected index is returned; otherwise it falls back to the
            // single-selection rule.
            get
            {
                ListViewItem focusedItem = lvContentList.FocusedItem;
                if (focusedItem == null || focusedItem.Index == -1)
                {
                    return Array.Empty<int>();
                }
                // For example, with multiselect on and items 2, 4 and 9 selected, the result is
                // those three in the order SelectedIndices lists them. With none selected, it
                // falls back to SelectedIndex, which then gives the focused item.
                if (IsMultiselectEnabled)
                {
                    int[] selectedItems = GetSelectedIndices();
                    if (selectedItems.Length > 0)
                    {
                        return selectedItems;
                    }
                }
                //
                int index = SelectedIndex;
                if (index == -1)
                {
                    return Array.Empty<int>();
                }
                return new int[] { index };
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TrayItem[] SelectedItems
        {
            get
            {
                ListViewItem focusedItem = lvContentList.FocusedItem;
                if (focusedItem == null || focusedItem.Index == -1)
                {
                    return Array.Empty<TrayItem>();
                }
                // Same rule as SelectedIndices, but the multiselect branch maps indices through
                // DisplayedItemsCache, while the fallback goes through SelectedItem and the row's
                // Tag.
                if (IsMultiselectEnabled)
                {
                    TrayItem[] selectedItems = GetSelectedItems();
                    if (selectedItems.Length > 0)
                    {
                        return selectedItems;
                    }
                }
                //
                TrayItem item = SelectedItem;
                if (item == null)
                {
                    return Array.Empty<TrayItem>();
                }
                return new TrayItem[] { item };
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TrayItem FocusedItem
        {
            get
            {
                int index = -1;
                if (lvContentList.FocusedItem?.Selected ?? false)
                {
                    index = lvContentList.FocusedItem.Index;
                }
                else if (lvContentList.SelectedIndices.Count > 0)
                {
                    index = lvContentList.SelectedIndices[0];
                }
                else if (lvContentList.FocusedItem != null)
                {
                    index = lvContentList.FocusedItem.Index;
                }
                //
                if (index != -1)
                {
                    // Uses the same priority as SelectedIndex in multiselect mode, but maps the
                    // index through DisplayedItemsCache instead of the ListViewItem tag.
                    return mCommonCache.DisplayedItemsCache[index];
                }
                return null;
            }
            // An item missing from DisplayedItemsCache gives -1 there, which takes the focus away
            // from the current item.
            set => SetFocusedItem(value);
        }

        public void SelectItems(int[] indices, bool ensureVisible = true, int focusedIndex = -1)
        {
            // The old selection is cleared first, so the given indices replace it rather than add
            // to it. Scrolling goes to indices[0], which is the first one given and not
            // necessarily the lowest. A focusedIndex of -1 leaves the focus where it was.
            lvContentList.SelectedIndices.Clear();
            foreach (int index in indices)
            {
                lvContentList.SelectedIndices.Add(index);
            }
            if (ensureVisible && indices.Length > 0)
            {
                EnsureItemVisible(indices[0]);
            }
            if (focusedIndex != -1)
            {
                SetFocusedItem(focusedIndex);
            }
        }

        #endregion // Multiple selection

        #endregion // ILbraryUIMultiselect Members

        #region Listview events

        /// <summary>
        /// Holds thumbnails scaled for this control, keyed by TrayItem. It is created on the first
        /// paint and filled by lvContentList_DrawItem as items are drawn, each copy scaled to the
        /// row height at the time it was first drawn.
        /// </summary>
        Dictionary<TrayItem, ContentListCommonCache.ImageInfo> contentImageCache = null;
        /// <summary>
        /// Rows cached by position, offset by firstItem. They hold TrayItem references, so
        /// ResetContentCache must run whenever DisplayedItemsCache is rebuilt, or rows would point
        /// at the old items.
        /// </summary>
        ListViewItem[] lvContentCache = null;
        /// <summary>
        /// The list index of lvContentCache[0]. For example, firstItem 10 with 10 cached rows
        /// covers indices 10 to 19.
        /// </summary>
        int firstItem = 0;
        /// <summary>
        /// Created from the first drawn row's font and then kept for all rows.
        /// </summary>
        Font lv_titlefont = null;
        /// <summary>
        /// -1 means not measured yet. The first row drawn sets both values from the item font, and
        /// the title height is then replaced once lv_titlefont exists.
        /// </summary>
        int lv_titlefont_height = -1;
        int lv_itemfont_height = -1;

        //
        // ListView - events
        //

        private void lvContentList_RetrieveVirtualItem(object sender,
            RetrieveVirtualItemEventArgs e)
        {
            // First, check our cache; if the correct range is already cached, 
            // just assign the item from the cache.
            if (lvContentCache != null && e.ItemIndex >= firstItem &&
                e.ItemIndex < firstItem + lvContentCache.Length)
            {
                e.Item = lvContentCache[e.ItemIndex - firstItem];
                return;
            }
            //
            int itemIndex = e.ItemIndex;
            // On a miss the row is built but not stored, so each miss makes a fresh ListViewItem.
            // Its text is empty because DrawItem paints everything from Tag, and Name holds the
            // file name without its folder.
            e.Item = new ListViewItem("")
            {
                Name = Path.GetFileName(mCommonCache.DisplayedItemsCache[itemIndex].FileName),
                Tag = mCommonCache.DisplayedItemsCache[itemIndex],
                ToolTipText = mCommonCache.DisplayedItemsCache[itemIndex].Metadata.Description,
            };
        }

        /// <summary>
        /// Builds ListViewItems for the range the list is about to show. EndIndex is inclusive:
        /// StartIndex 10 and EndIndex 19 give 10 items covering 10 to 19.
        /// </summary>
        private void lvContentList_CacheVirtualItems(object sender,
            CacheVirtualItemsEventArgs e)
        {
            // If we have a cache,
            if (lvContentCache != null &&
                // and it's the correct range,
                e.StartIndex >= firstItem && e.EndIndex <= firstItem + lvContentCache.Length)
            {
                // no need to cache items again.
                return;
            }
            //
            firstItem = e.StartIndex;
            int itemCount = e.EndIndex - e.StartIndex + 1;
            // The previous block is replaced completely, even where the new range overlaps it.
            lvContentCache = new ListViewItem[itemCount];
            //
            int itemIndex = 0;
            for (int i = 0; i < itemCount; i++)
            {
                itemIndex = (i + firstItem);
                //
                TrayItem item = mCommonCache.DisplayedItemsCache[itemIndex];
                //
                lvContentCache[i] = new ListViewItem("")
                {
                    Name = Path.GetFileName(item.FileName),
                    Tag = item,
                    ToolTipText = item.Metadata.Description,
                };
            }
        }

        private void lvContentList_SearchForVirtualItem(object sender,
            SearchForVirtualItemEventArgs e)
        {
        }

        #endregion // Listview events
 
        #region Listview rendering

        /// <summary>
        /// The ImageList holds 1 px wide images whose height sets the row height of the list. Rows
        /// are 60 px at 96 DPI, scaled by the vertical DPI: at 144 DPI they become 90 px.
        /// </summary>
        private void SetThumbSize()
        {
            // One pixel less than the space left beside the scroll bar. For example, a 264 px wide
            // list with a 17 px scroll bar gives 246.
            int cx = lvContentList.Width - SystemInformation.VerticalScrollBarWidth - 1;
            // The column width leaves room for the vertical scroll bar, so no horizontal scroll
            // bar appears.
            lvContentListColumn1.Width = cx;
            using (Graphics graphics = lvContentList.CreateGraphics())
            {
                float hScale = graphics.DpiX / 96.0F;
                float vScale = graphics.DpiY / 96.0F;
                Padding textMetrics = new Padding(
                    (int)(3.0F * hScale),
                    (int)(3.0F * vScale),
                    (int)(3.0F * hScale),
                    (int)(3.0F * vScale));
                float cellSize = (60.0f * vScale);
                Size size = new Size(1, (int)cellSize);
                // Setting ImageSize again only when it changed avoids needless row re-measuring on
                // every resize.
                if (contentSizeFixer.ImageSize != size)
                {
                    contentSizeFixer.ImageSize = size;
                }
            }
        }

        /// <summary>
        /// Each resize recomputes both the column width and the row height.
        /// </summary>
        private void lvContentList_SizeChanged(object sender, EventArgs e)
        {
            SetThumbSize();
        }

        /// <summary>
        /// Paints one row by hand: thumbnail square on the left, title line with a type icon, then
        /// a creator line with status icons and a date line. Font heights are measured from the
        /// first row drawn and reused for every later row.
        /// </summary>
        private void lvContentList_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Every row that reaches this handler comes from the virtual item handlers, which put
            // the TrayItem in Tag; item.Metadata is read from it right away.
            TrayItem item = e.Item.Tag as TrayItem;
            int margins = 4;
            Rectangle rc = e.Bounds;
            // With margins of 4, a row at (0, 0) sized 250 x 90 gives a content rectangle at (4,
            // 4) sized 242 x 82.
            rc.Inflate(-margins, -margins);
            int vPad = 0;

            // To list recent items
            if (mCommonCache.RecentItems.IndexOf(item.Metadata.Id) != -1)
            {
                Rectangle rcc = e.Bounds;
                rcc.Inflate(-1, -1);
                using (var recentOverlay = new SolidBrush(Color.FromArgb(48, 76, 255, 0)))
                {
                    e.Graphics.FillRectangle(recentOverlay, rcc);
                }
            }

            // Only the first row drawn sets these values, so later rows reuse its measurements.
            if (lv_itemfont_height == -1)
            {
                lv_itemfont_height = e.Item.Font.Height;
                lv_titlefont_height = lv_itemfont_height;
            }
            bool valid = false;
            bool imgModded = false;
            // Any exception from the lookup, file search, load, scaling or drawing lands in the
            // empty catch below. valid then stays false, and the row is shaded as bad.
            try
            {
                // Thumb
                //
                if (contentImageCache == null)
                {
                    // Sized up front to the number of rows in the list.
                    contentImageCache =
                        new Dictionary<TrayItem, ContentListCommonCache.ImageInfo>(
                            lvContentList.VirtualListSize);
                }
                // Thumbnails are looked up in three steps: this control's scaled copies, then the
                // shared full-size cache, then a file search next to the item. A scaled copy is
                // stored per item, so each thumbnail is scaled once and not on every paint.
                ContentListCommonCache.ImageInfo imageIO;
                // An entry that exists but holds no image counts as missing, in both caches, so
                // the lookup is repeated on the next paint.
                if (!(contentImageCache.TryGetValue(item, out imageIO) && imageIO.image != null))
                {
                    ContentListCommonCache.ImageInfo imageI;
                    if (!(mCommonCache.ItemImageCacheNew.TryGetValue(item, out imageI) && imageI.image != null))
                    {
                        // The range test relies on the household, build and room thumbnail types
                        // being consecutive in ExchangeItemTypes. Households use ".hhi", builds
                        // ".bpi", and any other type in the range ".rmi".
                        if (item.Metadata.Type >= ExchangeItemTypes.HouseholdThumbnail &&
                            item.Metadata.Type <= ExchangeItemTypes.RoomThumbnail)
                        {
                            string ext = (item.Metadata.Type == ExchangeItemTypes.HouseholdThumbnail ? ".hhi" :
                                (item.Metadata.Type == ExchangeItemTypes.BuildThumbnail ? ".bpi" : ".rmi"));
                            // Each '?' matches one character, and the id is written as 16
                            // lower-case hex digits. For example, a household with id 0x1A matches
                            // "0x??????02!0x000000000000001a.hhi". Only the item's own folder is
                            // searched, and the first match wins.
                            string imgFound = Directory.EnumerateFiles(Path.GetDirectoryName(item.FileName),
                                $"0x??????02!0x{item.Metadata.Id.ToString("x16")}{ext}",
                                SearchOption.TopDirectoryOnly).FirstOrDefault();
                            // With no match, the shared cache gets no entry for the item.
                            if (imgFound != null)
                            {
                                int image_version;
                                // The loaded image also goes into the shared cache, so later
                                // paints reuse it without searching the folder again.
                                imageI.image = Sims4.UserData.Utility.LoadImageWithAlpha(imgFound, out image_version);
                                imageI.version = image_version;
                                mCommonCache.ItemImageCacheNew[item] = imageI;
                            }
                        }
                    }
                    // Version and flags are copied from the full-size entry; only the image is
                    // replaced by a scaled copy.
                    imageIO.version = imageI.version;
                    imageIO.flags = imageI.flags;
                    // FitInside keeps the aspect ratio inside a box 75 px wide and as tall as the
                    // content rectangle, which is 82 px for a 90 px row.
                    imageIO.image = imageI.image.GetScaledImage(
                        new Size(75, rc.Height),
                        ImageScaleMode.FitInside, InterpolationMode.High);
                    contentImageCache[item] = imageIO;
                }
                if (imageIO.image != null)
                {
                    Rectangle rcIm = rc;
                    // The thumbnail is drawn as a square whose side is the row height set in
                    // contentSizeFixer.
                    rcIm.Width = contentSizeFixer.ImageSize.Height;
                    ImageStretcher.DrawImageStretched(e.Graphics, imageIO.image, rcIm,
                        ImageStretchMode.UniformToFill, ImageStretchDirection.Both);
                    // Slightly red content
                    imgModded = (imageIO.version < 0);
                    valid = true;
                }
            }
            catch
            {
            }
            // An item flagged Invalid is shaded as bad even when its thumbnail loaded.
            if (valid && item.StateFlags.HasFlag(TrayItemStates.Invalid))
            {
                valid = false;
            }
            // Bad package
            if (!valid)
            {
                // LightPink at half alpha covers the whole row, inset by one pixel. This also
                // covers rows whose thumbnail could not be loaded.
                Rectangle rcb = e.Bounds;
                rcb.Inflate(-1, -1);
                using (var illegalItem = new SolidBrush(Color.FromArgb(127, Color.LightPink)))
                {
                    e.Graphics.FillRectangle(illegalItem, rcb);
                }
            }
            // Move cursor
            rc.X += contentSizeFixer.ImageSize.Height + 2;
            rc.Width -= contentSizeFixer.ImageSize.Height + 2;

            // Display personal info (name, tgi)
            if (lv_titlefont == null)
            {
                // Scaled by 1.2 from the first row's font. Its height plus one then replaces the
                // item-font height stored above.
                lv_titlefont = FontHelper.Scale(e.Item.Font, 1.2f, true);
                lv_titlefont_height = lv_titlefont.Height + 1;
            }
            rc.Y = rc.Y;
            // The text rectangle is now one title line high. The three gaps computed next use the
            // row's full height, not this rectangle.
            rc.Height = lv_titlefont_height;
            // Splits the leftover row height into three equal gaps around the title, creator and
            // date lines. For example, a 90 px row with a 19 px title and 15 px text gives (90 - 2
            // - 49) / 3 = 13 px per gap.
            vPad = (e.Item.Bounds.Height - (margins / 2) - (lv_titlefont_height + lv_itemfont_height * 2)) / 3;

            // Margins for status images
            rc.Width -= lv_titlefont_height + 2;

            // Overflowing text shadow
            if (!lv_titlefont.Bold)
            {
                // The shadow pass uses the same rectangle and trimming, with the text colour at
                // alpha 96. It runs only when the title font is not bold.
                using (var nameShadowBrush = new SolidBrush(Color.FromArgb(96, e.Item.ForeColor)))
                {
                    e.Graphics.DrawString(item.Metadata.Name, lv_titlefont, nameShadowBrush, rc, new StringFormat(StringFormatFlags.NoWrap)
                    {
                        // This fixes the shadow's cut off.
                        Trimming = StringTrimming.EllipsisCharacter
                    });
                }
            }
            // Overflowing text main
            using (var nameMainBrush = new SolidBrush(e.Item.ForeColor))
            {
                e.Graphics.DrawString(item.Metadata.Name, lv_titlefont, nameMainBrush, rc, new StringFormat(StringFormatFlags.NoWrap)
                {
                    Trimming = StringTrimming.EllipsisCharacter
                });
            }
            // Unwrap margins again
            rc.Width += lv_titlefont_height + 2;
            // Icons
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            // The type icon is a square at the right end of the text area, as wide and as tall as
            // the title line. It sits in the space the title text was kept clear of.
            Rectangle rcTyp = new Rectangle(rc.Right - rc.Height, rc.Y,
                rc.Height, rc.Height);
            if (mCommonCache != null)
            {
                // The cast relies on ContentImage sharing its values with the item types in
                // ExchangeItemTypes.
                Image imgType = mCommonCache.GetContentImage((ContentImage)item.Metadata.Type);
                if (imgType != null)
                {
                    e.Graphics.DrawImage(imgType, rcTyp);
                }
            }
            //
            int iconSz = 14;
            // The full text width is kept so the date line can use it again after the creator line
            // was narrowed.
            int textRight = rc.Width;
            // Stays 0 when no extra icon applies.
            int extraIconsWidth = 0;
            //
            List<ContentImage> extraIcons = new List<ContentImage>();
            // Icons are queued in the order Featured, ModdedContent, ModdedImage, and the first
            // one queued is placed rightmost.
            if (item.Metadata.MtxIds?.Length > 0)
            {
                extraIcons.Add(ContentImage.Featured);
            }
            if ((item.Metadata.Metadata?.IsModdedContent ?? false))
            {
                extraIcons.Add(ContentImage.ModdedContent);
            }
            if (imgModded || (item.Metadata.Metadata?.IsImageModdedContent ?? false))
            {
                extraIcons.Add(ContentImage.ModdedImage);
            }
            if (extraIcons.Count > 0 && mCommonCache != null)
            {
                int right = rc.Right;
                // Icons are placed right to left, 14 px each with a 1 px gap. Whatever lies left
                // of the last icon becomes the width of the creator text, so the name is trimmed
                // before it reaches them.
                foreach (ContentImage feat in extraIcons)
                {
                    Image img = mCommonCache.GetContentImage(feat);
                    // An image the cache does not have takes no space.
                    if (img == null)
                    {
                        continue;
                    }
                    // For example, with rc.Right at 250 and two icons, the first is drawn at x 236
                    // and the second at 221. right ends at 220, so the creator text gets 220 -
                    // rc.X.
                    right -= iconSz;
                    // Icons sit on the creator line, one title height plus one gap below the top
                    // of the text area.
                    e.Graphics.DrawImage(img, new Rectangle(right, rc.Y + lv_titlefont_height + vPad, iconSz, iconSz));
                    right -= 1;
                }
                extraIconsWidth = right - rc.X;
            }
            // The quality modes are put back before the text is drawn.
            e.Graphics.InterpolationMode = InterpolationMode.Default;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;

            rc.Y += lv_titlefont_height + vPad;
            rc.Width = extraIconsWidth;

            // Creator
            string creator = item.Metadata.ModifierName ?? item.Metadata.CreatorName;
            TrayItemUtility.CreatorInfo creatorInfo = TrayItemUtility.GetCreatorInfo(item);
            //
            Brush creatorBrush;
            // An item by the current user shows the localized "you" in OrangeRed instead of the
            // name. Names that fail the player check show as "--".
            if (creator == CommonCache.FilterOptions.UserName)
            {
                // The match uses ordinary string equality, which is case-sensitive; a null creator
                // also matches a null UserName.
                creator = SelfUserNameDisplayString;
                creatorBrush = Brushes.OrangeRed;
            }
            else
            {
                if (!TrayItemUtility.CreatorInfo.IsValidPlayer(creator, default))
                {
                    creator = "--";
                }
                creatorBrush = ControlBrushes.CommandNormal;
            }
            // Overflowing text main
            e.Graphics.DrawString(creator, e.Item.Font, creatorBrush, rc, new StringFormat(StringFormatFlags.NoWrap)
            {
                Trimming = StringTrimming.EllipsisCharacter
            });

            // Date
            rc.Y += lv_itemfont_height + vPad;
            rc.Width = textRight;
            // ToShortDateString formats with the current thread culture.
            e.Graphics.DrawString(item.Metadata.ItemTimestamp.TimestampToDateTime(true).ToShortDateString(),
                e.Item.Font, SystemBrushes.GrayText, rc);

            //
            e.DrawDefault = false;
        }

        #endregion // Listview rendering

        #region Private methods

        /// <summary>
        /// Copies the current search text and type toggles into the shared FilterOptions before the
        /// main form rebuilds the list from them. ModifiedByViewMode records which view made the
        /// change.
        /// </summary>
        private void UpdateDisplayedItems()
        {
            mCommonCache.ModifiedByViewMode = ViewMode;

            // All four values are copied on every call, so the options match the whole filter bar
            // whichever control triggered the call. MainForm.UpdateDisplayedItems then runs with
            // them.
            mCommonCache.FilterOptions.SearchText = searchTextBox.Text;
            mCommonCache.FilterOptions.ShowHHType = cbShowHH.Checked;
            mCommonCache.FilterOptions.ShowBPType = cbShowBP.Checked;
            mCommonCache.FilterOptions.ShowROType = cbShowRO.Checked;
            //
            MainForm.UpdateDisplayedItems();
        }

        #endregion // Private methods

        #region Form events

        /// <summary>
        /// Raised by the search box itself, which has AutoLaunchSearch on in the designer.
        /// </summary>
        private void searchTextBox_LaunchSearch(object sender, EventArgs e)
        {
            UpdateDisplayedItems();
        }

        /// <summary>
        /// cbShowAll has AutoCheck off, so a click does not toggle it. Clicking it while it is
        /// pressed does nothing, and clicking it while released turns all three types on. The type
        /// handlers are detached so the three changes cause one refresh rather than three.
        /// </summary>
        private void cbShowAllContent_Click(object sender, EventArgs e)
        {
            if (!cbShowAll.Checked)
            {
                cbShowHH.CheckedChanged -= cbShowContent_CheckedChanged;
                cbShowBP.CheckedChanged -= cbShowContent_CheckedChanged;
                cbShowRO.CheckedChanged -= cbShowContent_CheckedChanged;
                cbShowHH.Checked = true;
                cbShowBP.Checked = true;
                cbShowRO.Checked = true;
                cbShowAll.Checked = true;
                // Focus moves from the ALL button to the list.
                lvContentList.Select();
                lvContentList.Focus();
                // One refresh runs after all three types are on, and the handlers are attached
                // again only after it.
                UpdateDisplayedItems();
                cbShowHH.CheckedChanged += cbShowContent_CheckedChanged;
                cbShowBP.CheckedChanged += cbShowContent_CheckedChanged;
                cbShowRO.CheckedChanged += cbShowContent_CheckedChanged;
            }
        }

        /// <summary>
        /// Each type toggle refreshes the list at once, then syncs the ALL button to the new
        /// combination.
        /// </summary>
        private void cbShowContent_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for each single toggle. Nothing keeps at least one type on, so all three can
            // end up off, and FilterOptions then gets three false values.
            UpdateDisplayedItems();
            cbShowAll.Click -= cbShowAllContent_Click;
            // For example, turning RO off releases ALL, and turning the last missing type back on
            // presses it again.
            cbShowAll.Checked = (cbShowHH.Checked && cbShowBP.Checked && cbShowRO.Checked);
            cbShowAll.Click += cbShowAllContent_Click;
        }

        /// <summary>
        /// btnUserNameFilters has AutoCheck off, so a click only opens the menu and never changes
        /// the button's pressed state.
        /// </summary>
        private void btnUserNameFilters_Click(object sender, EventArgs e)
        {
            Control btn = sender as Control;
            // The menu opens at the bottom-right corner of the button and extends to the left,
            // under the button.
            extraFiltersMenu.Show(btn, new Point(btn.Width, btn.Height), LeftRightAlignment.Left);
        }

        /// <summary>
        /// The "change user" entry appears only once a non-blank user name exists. Its text is
        /// formatted again only when the name differs from the last one used; UpdateLocale clears
        /// currentUserName so a language change also triggers it.
        /// </summary>
        private void extraFiltersMenu_Popup(object sender, EventArgs e)
        {
            // Checked each time the menu opens, so a name set through the dialog shows up in the
            // entry on the next popup.
            if (!string.IsNullOrWhiteSpace(mCommonCache.FilterOptions.UserName))
            {
                miChangeUserNameSeparator.Visible = true;
                if (currentUserName != mCommonCache.FilterOptions.UserName)
                {
                    currentUserName = mCommonCache.FilterOptions.UserName;
                    miChangeUserName.Text = string.Format(StringsLocale.ContentFilter_ImNotUserX,
                        currentUserName);
                }
                miChangeUserName.Visible = true;
            }
        }

        /// <summary>
        /// A click on the choice that is already checked is ignored.
        /// </summary>
        private void creatorChoices_Click(object sender, EventArgs e)
        {
            // Senders that are not menu items skip this check and fall through to option 0.
            MenuItem mi = sender as MenuItem;
            if (mi != null && mi.Checked == true)
            {
                return;
            }
            //
            int optionIndex = 0;
            if (sender == creatorChoice1)
            {
                optionIndex = 0;
            }
            else if (sender == creatorChoice2)
            {
                optionIndex = 1;
            }
            else if (sender == creatorChoice3)
            {
                optionIndex = 2;
            }
            else if (sender == creatorChoice4)
            {
                optionIndex = 3;
            }
            //
            if (optionIndex == 1 || optionIndex == 2)
            {
                // ME and OTHERS need a user name, so the dialog is shown when none is stored.
                // Cancelling it leaves the menu, the button and the filter unchanged.
                if (string.IsNullOrWhiteSpace(mCommonCache.FilterOptions.UserName))
                {
                    if (!SelectUserName(out _))
                        return;
                }
            }
            //
            for (int i = 1; i < 5; i++)
            {
                // Menu positions 1 to 4 hold the four choices after the title at 0, so option i -
                // 1 sits at position i. Choosing OTHERS (2) checks position 3 and unchecks the
                // rest.
                extraFiltersMenu.MenuItems[i].Checked = ((i - 1) == optionIndex);
            }
            // The button shows the new choice's text in capitals, for example OTHERS.
            btnUserNameFilters.Text = extraFiltersMenu.MenuItems[optionIndex + 1].Text.ToUpper();
            // The cast relies on UserNameOption following the menu order: ALL, ME, OTHERS, MAXIS
            // as 0 to 3.
            mCommonCache.FilterOptions.UserNameOption = (UserNameOption)optionIndex;
            UpdateDisplayedItems();
            // Repaints the rows so the creator lines redraw, for instance after a name was entered
            // in the dialog.
            lvContentList.Invalidate();
        }

        /// <summary>
        /// The list is refreshed only when the dialog was accepted and the name actually changed.
        /// </summary>
        private void miChangeUserName_Click(object sender, EventArgs e)
        {
            // SelectUserName stores the new name before it returns, so the comparison is between
            // the newly stored name and the old one it captured.
            if (SelectUserName(out string oldUserName) &&
                mCommonCache.FilterOptions.UserName != oldUserName)
            {
                UpdateDisplayedItems();
                // Repaints the rows so the highlighted own-name creator follows the new name.
                RefreshItems();
            }
        }

        /// <summary>
        /// The old name is captured before the dialog, so callers can tell whether it changed.
        /// Cancel returns false and keeps the stored name.
        /// </summary>
        private bool SelectUserName(out string oldUserName)
        {
            UserNameDialog unDlg = new UserNameDialog();
            unDlg.CommonCache = CommonCache;
            oldUserName = CommonCache.FilterOptions.UserName;
            if (unDlg.ShowDialog(this))
            {
                CommonCache.FilterOptions.UserName = unDlg.UserName;
                return true;
            }
            return false;
        }

        #endregion // Form events

        #region IMCControl Members

        public void SetMCState(bool enabled)
        {
            InitMC(enabled);
        }

        #region My code

        private void InitMC(bool enabled)
        {
            // Restore missing MC context menu
            if (lvContentList.ContextMenu == null)
            {
                lvContentList.ContextMenu = lvContextMenu;
            }
        }

        #endregion // My code

        #endregion // IMCControl Members

        #region Region 'Content items' extras

        /// <summary>
        /// Created on the first selection change and then reused, so every later selection change
        /// goes through the same delayer.
        /// </summary>
        EventDelayer delayEvent = null;

        /// <summary>
        /// In multiselect mode, an empty selection while an item has focus is undone by reselecting
        /// that item, so at least one item stays selected. That assignment raises this event again,
        /// and that second call does the update.
        /// </summary>
        private void lvContentList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsMultiselectEnabled && lvContentList.SelectedIndices.Count == 0 &&
                lvContentList.FocusedItem != null)
            {
                lvContentList.FocusedItem.Selected = true;
                return;
            }
            if (delayEvent == null)
            {
                delayEvent = new EventDelayer();
            }
            // Main form updates are handed to delayEvent with a 150 ms delay instead of running on
            // every selection change.
            delayEvent.DelayEvent(150, () =>
            {
                MainForm.InvalidateItemSelection();
                MainForm.ToggleItemCommandsEnabled(true);
            });
        }

        private void lvContentList_ItemActivate(object sender, EventArgs e)
        {
        }

        #endregion // Region 'Content items' extras

        /// <summary>
        /// Both commands need a focused item, so they are greyed out without one.
        /// </summary>
        private void lvContextMenu_Popup(object sender, EventArgs e)
        {
            ListViewItem focusedItem = lvContentList.FocusedItem;
            if (focusedItem == null || focusedItem.Index == -1)
            {
                miLibBrowse.Enabled = false;
                miLibDelete.Enabled = false;
                return;
            }
            miLibBrowse.Enabled = true;
            miLibDelete.Enabled = true;
        }

        private void miLibBrowse_Click(object sender, EventArgs e)
        {
            ListViewItem focusedItem = lvContentList.FocusedItem;
            if (focusedItem == null || focusedItem.Index == -1)
            {
                return;
            }
            // With multiselect, every selected item is browsed; otherwise, or when nothing is
            // selected, only the focused item is browsed, even if it is unselected.
            if (IsMultiselectEnabled)
            {
                TrayItem[] selectedItems = GetSelectedItems();
                if (selectedItems.Length > 0)
                {
                    TrayFilesHelper.BrowseItems(selectedItems, true);
                    return;
                }
            }
            // The focused row's index maps straight into DisplayedItemsCache.
            TrayFilesHelper.BrowseItem(
                mCommonCache.DisplayedItemsCache[focusedItem.Index], true);
        }

        private void miLibDelete_Click(object sender, EventArgs e)
        {
            ListViewItem focusedItem = lvContentList.FocusedItem;
            if (focusedItem == null || focusedItem.Index == -1)
            {
                return;
            }
            // Same choice as browsing: all selected items in multiselect mode, else the focused
            // item. The main form performs the deletion.
            if (IsMultiselectEnabled)
            {
                TrayItem[] selectedItems = GetSelectedItems();
                if (selectedItems.Length > 0)
                {
                    DeleteItems(selectedItems);
                    return;
                }
            }
            DeleteItems(
                mCommonCache.DisplayedItemsCache[focusedItem.Index]);
        }

        /// <summary>
        /// Copies the selected indices into an array, in the order the ListView reports them.
        /// Nothing selected gives an empty array.
        /// </summary>
        private int[] GetSelectedIndices()
        {
            var sel = lvContentList.SelectedIndices; // selected indices
            if (sel.Count > 0)
            {
                int[] items = new int[sel.Count];
                for (int i = 0; i < sel.Count; i++)
                {
                    items[i] = sel[i];
                }
                return items;
            }
            return new int[0];
        }

        /// <summary>
        /// Same walk as GetSelectedIndices, with each index mapped to its TrayItem in
        /// DisplayedItemsCache.
        /// </summary>
        private TrayItem[] GetSelectedItems()
        {
            var sel = lvContentList.SelectedIndices; // selected indices
            if (sel.Count > 0)
            {
                TrayItem[] items = new TrayItem[sel.Count];
                for (int i = 0; i < sel.Count; i++)
                {
                    items[i] = mCommonCache.DisplayedItemsCache[sel[i]];
                }
                return items;
            }
            return new TrayItem[0];
        }

        /// <summary>
        /// params lets a single focused item be passed as it is; it reaches MainForm as a
        /// one-element array.
        /// </summary>
        private void DeleteItems(params TrayItem[] trayItems)
        {
            MainForm.DeleteItems(trayItems);
        }

        /// <summary>
        /// A separate delayer from the one used by SelectedIndexChanged, so pending key updates and
        /// pending selection updates are scheduled on different instances.
        /// </summary>
        EventDelayer delayEvent2 = null;

        /// <summary>
        /// Only modifier key combinations with navigation keys count here: Keys.Space through
        /// Keys.Select covers Space, PageUp, PageDown, End, Home, the arrows and Select. Plain keys
        /// already change the selection and reach SelectedIndexChanged.
        /// </summary>
        private void LvContentList_KeyDown(object sender, KeyEventArgs e)
        {
            if (!IsMultiselectEnabled)
            {
                return;
            }
            // Keys that another handler already marked as handled or suppressed are skipped as
            // well.
            if (e.Handled || e.SuppressKeyPress || e.Modifiers == Keys.None)
            {
                return;
            }
            if (e.KeyCode < Keys.Space || e.KeyCode > Keys.Select)
            {
                return;
            }
            ListViewItem focusedItem = lvContentList.FocusedItem;
            if (focusedItem == null || focusedItem.Index == -1)
            {
                return;
            }
            if (delayEvent2 == null)
            {
                delayEvent2 = new EventDelayer();
            }
            // UpdateFocus runs 150 ms later and reads the focus as it is at that moment, not as it
            // was at the key press.
            delayEvent2.DelayEvent(150, UpdateFocus);
        }

        /// <summary>
        /// Focus can move without selecting, for example with Ctrl and an arrow key, so the main
        /// form is only told when the focused item is also selected.
        /// </summary>
        private void UpdateFocus()
        {
            ListViewItem focusedItem = lvContentList.FocusedItem;
            if (focusedItem == null || focusedItem.Index == -1)
            {
                return;
            }
            if (focusedItem.Selected)
            {
                MainForm.InvalidateItemSelection();
                MainForm.ToggleItemCommandsEnabled(true);
            }
        }

        // Options Filter rendering
        private void cbShowTypes_Paint(object sender, PaintEventArgs e)
        {
            // Skipped in the designer and before the cache is set, because the icons come from the
            // cache.
            if (DesignMode || mCommonCache == null)
            {
                return;
            }
            CheckBox checkBox = sender as CheckBox;
            ContentImage contentImage;
            // Each of the four buttons maps to its own type icon. Any other CheckBox wired to this
            // handler is left without an icon.
            if (checkBox == cbShowHH)
            {
                contentImage = ContentImage.TypeHH;
            }
            else if (checkBox == cbShowBP)
            {
                contentImage = ContentImage.TypeBP;
            }
            else if (checkBox == cbShowRO)
            {
                contentImage = ContentImage.TypeRO;
            }
            else if (checkBox == cbShowAll)
            {
                contentImage = ContentImage.TypeALL;
            }
            else
            {
                return;
            }
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            int width = checkBox.Width;
            int height = checkBox.Height;
            // A square icon as tall as the button, centred and shrunk 3 px per side. For example,
            // a 36 x 22 button gives a 16 x 16 icon at (10, 3).
            Rectangle rc = new Rectangle((width - height) / 2, 0, height, height);
            rc.Inflate(-3, -3);
            // The mouse test uses the clip rectangle of this paint, with the mouse position turned
            // into the button's client coordinates.
            bool cursorOver = e.ClipRectangle.Contains(
                checkBox.PointToClient(Control.MousePosition));
            // Unchecked types are drawn at half opacity unless the mouse is over the button.
            if (!checkBox.Checked && !cursorOver)
            {
                using (var imageAttributes = new ImageAttributes())
                {
                    // The preset colour matrix gives the reduced opacity, and the attributes
                    // object lives only for this one draw.
                    imageAttributes.SetColorMatrix(ColorMatrixPresets.AlphaBlend50);
                    e.Graphics.DrawImage(mCommonCache.GetContentImage(contentImage), rc, imageAttributes);
                }
            }
            else
            {
                e.Graphics.DrawImage(mCommonCache.GetContentImage(contentImage), rc);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.leftLayout = new System.Windows.Forms.TableLayoutPanel();
            this.searchTextBox = new SeldaZa.Windows.Forms.SearchTextBox();
            this.listContainer = new System.Windows.Forms.Panel();
            this.lvContentListXP = new System.Windows.Forms.ListView();
            this.lvContentListXPColumn1 = new System.Windows.Forms.ColumnHeader();
            this.contentSizeFixer = new System.Windows.Forms.ImageList(this.components);
            this.lvContentListAero = new SeldaZa.Windows.Forms.ListViewAeroNew();
            this.lvContentListAeroColumn1 = new System.Windows.Forms.ColumnHeader();
            this.sorterContainer = new System.Windows.Forms.TableLayoutPanel();
            this.filterFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.cbShowHH = new System.Windows.Forms.CheckBox();
            this.cbShowBP = new System.Windows.Forms.CheckBox();
            this.cbShowRO = new System.Windows.Forms.CheckBox();
            this.cbShowAll = new System.Windows.Forms.CheckBox();
            this.btnUserNameFilters = new System.Windows.Forms.CheckBox();
            this.lvContextMenu = new System.Windows.Forms.ContextMenu();
            this.miLibBrowse = new System.Windows.Forms.MenuItem();
            this.miLibDelete = new System.Windows.Forms.MenuItem();
            this.extraFiltersMenu = new System.Windows.Forms.ContextMenu();
            this.creatorChoiceTitle = new System.Windows.Forms.MenuItem();
            this.creatorChoice1 = new System.Windows.Forms.MenuItem();
            this.creatorChoice2 = new System.Windows.Forms.MenuItem();
            this.creatorChoice3 = new System.Windows.Forms.MenuItem();
            this.creatorChoice4 = new System.Windows.Forms.MenuItem();
            this.miChangeUserNameSeparator = new System.Windows.Forms.MenuItem();
            this.miChangeUserName = new System.Windows.Forms.MenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.leftLayout.SuspendLayout();
            this.listContainer.SuspendLayout();
            this.sorterContainer.SuspendLayout();
            this.filterFlowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // leftLayout
            // 
            this.leftLayout.ColumnCount = 1;
            this.leftLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.leftLayout.Controls.Add(this.searchTextBox, 0, 0);
            this.leftLayout.Controls.Add(this.listContainer, 0, 2);
            this.leftLayout.Controls.Add(this.sorterContainer, 0, 1);
            this.leftLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftLayout.Location = new System.Drawing.Point(0, 0);
            this.leftLayout.Name = "leftLayout";
            this.leftLayout.RowCount = 3;
            this.leftLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.leftLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.leftLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.leftLayout.Size = new System.Drawing.Size(264, 544);
            this.leftLayout.TabIndex = 2;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTextBox.AutoLaunchSearch = true;
            this.searchTextBox.Location = new System.Drawing.Point(0, 4);
            this.searchTextBox.Margin = new System.Windows.Forms.Padding(0, 4, 0, 6);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.PlaceholderText = "Search ...";
            this.searchTextBox.Size = new System.Drawing.Size(264, 23);
            this.searchTextBox.TabIndex = 3;
            this.searchTextBox.LaunchSearch += new System.EventHandler(this.searchTextBox_LaunchSearch);
            // 
            // listContainer
            // 
            this.listContainer.Controls.Add(this.lvContentListXP);
            this.listContainer.Controls.Add(this.lvContentListAero);
            this.listContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listContainer.Location = new System.Drawing.Point(0, 64);
            this.listContainer.Margin = new System.Windows.Forms.Padding(0);
            this.listContainer.Name = "listContainer";
            this.listContainer.Size = new System.Drawing.Size(264, 480);
            this.listContainer.TabIndex = 35;
            // 
            // lvContentListXP
            // 
            this.lvContentListXP.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvContentListXP.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvContentListXPColumn1});
            this.lvContentListXP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvContentListXP.FullRowSelect = true;
            this.lvContentListXP.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvContentListXP.HideSelection = false;
            this.lvContentListXP.Location = new System.Drawing.Point(0, 0);
            this.lvContentListXP.MultiSelect = false;
            this.lvContentListXP.Name = "lvContentListXP";
            this.lvContentListXP.OwnerDraw = true;
            this.lvContentListXP.ShowItemToolTips = true;
            this.lvContentListXP.Size = new System.Drawing.Size(264, 480);
            this.lvContentListXP.SmallImageList = this.contentSizeFixer;
            this.lvContentListXP.TabIndex = 0;
            this.lvContentListXP.UseCompatibleStateImageBehavior = false;
            this.lvContentListXP.View = System.Windows.Forms.View.Details;
            this.lvContentListXP.VirtualMode = true;
            this.lvContentListXP.Visible = false;
            // 
            // lvContentListXPColumn1
            // 
            this.lvContentListXPColumn1.Text = "Name";
            this.lvContentListXPColumn1.Width = 240;
            // 
            // contentSizeFixer
            // 
            this.contentSizeFixer.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.contentSizeFixer.ImageSize = new System.Drawing.Size(1, 60);
            this.contentSizeFixer.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lvContentListAero
            // 
            this.lvContentListAero.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvContentListAero.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvContentListAeroColumn1});
            this.lvContentListAero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvContentListAero.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvContentListAero.Location = new System.Drawing.Point(0, 0);
            this.lvContentListAero.MultiSelect = false;
            this.lvContentListAero.Name = "lvContentListAero";
            this.lvContentListAero.ShowItemToolTips = true;
            this.lvContentListAero.Size = new System.Drawing.Size(264, 480);
            this.lvContentListAero.SmallImageList = this.contentSizeFixer;
            this.lvContentListAero.TabIndex = 0;
            this.lvContentListAero.View = System.Windows.Forms.View.Details;
            this.lvContentListAero.VirtualMode = true;
            // 
            // lvContentListAeroColumn1
            // 
            this.lvContentListAeroColumn1.Text = "Name";
            this.lvContentListAeroColumn1.Width = 240;
            // 
            // sorterContainer
            // 
            this.sorterContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sorterContainer.AutoSize = true;
            this.sorterContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.sorterContainer.ColumnCount = 2;
            this.sorterContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.sorterContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sorterContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.sorterContainer.Controls.Add(this.filterFlowLayout, 0, 0);
            this.sorterContainer.Controls.Add(this.btnUserNameFilters, 1, 0);
            this.sorterContainer.Location = new System.Drawing.Point(0, 36);
            this.sorterContainer.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.sorterContainer.Name = "sorterContainer";
            this.sorterContainer.RowCount = 1;
            this.sorterContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.sorterContainer.Size = new System.Drawing.Size(264, 25);
            this.sorterContainer.TabIndex = 0;
            // 
            // filterFlowLayout
            // 
            this.filterFlowLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterFlowLayout.AutoSize = true;
            this.filterFlowLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.filterFlowLayout.Controls.Add(this.cbShowHH);
            this.filterFlowLayout.Controls.Add(this.cbShowBP);
            this.filterFlowLayout.Controls.Add(this.cbShowRO);
            this.filterFlowLayout.Controls.Add(this.cbShowAll);
            this.filterFlowLayout.Location = new System.Drawing.Point(0, 0);
            this.filterFlowLayout.Margin = new System.Windows.Forms.Padding(0);
            this.filterFlowLayout.Name = "filterFlowLayout";
            this.filterFlowLayout.Size = new System.Drawing.Size(159, 25);
            this.filterFlowLayout.TabIndex = 0;
            this.filterFlowLayout.WrapContents = false;
            // 
            // cbShowHH
            // 
            this.cbShowHH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbShowHH.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbShowHH.Checked = true;
            this.cbShowHH.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowHH.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.cbShowHH.FlatAppearance.BorderSize = 0;
            this.cbShowHH.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.cbShowHH.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.cbShowHH.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbShowHH.ForeColor = System.Drawing.Color.Gray;
            this.cbShowHH.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbShowHH.Location = new System.Drawing.Point(3, 0);
            this.cbShowHH.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
            this.cbShowHH.Name = "cbShowHH";
            this.cbShowHH.Size = new System.Drawing.Size(36, 22);
            this.cbShowHH.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cbShowHH, "Households");
            this.cbShowHH.UseVisualStyleBackColor = true;
            this.cbShowHH.CheckedChanged += new System.EventHandler(this.cbShowContent_CheckedChanged);
            this.cbShowHH.Paint += new System.Windows.Forms.PaintEventHandler(this.cbShowTypes_Paint);
            // 
            // cbShowBP
            // 
            this.cbShowBP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbShowBP.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbShowBP.Checked = true;
            this.cbShowBP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowBP.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.cbShowBP.FlatAppearance.BorderSize = 0;
            this.cbShowBP.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.cbShowBP.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.cbShowBP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbShowBP.ForeColor = System.Drawing.Color.Gray;
            this.cbShowBP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbShowBP.Location = new System.Drawing.Point(42, 0);
            this.cbShowBP.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
            this.cbShowBP.Name = "cbShowBP";
            this.cbShowBP.Size = new System.Drawing.Size(36, 22);
            this.cbShowBP.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cbShowBP, "Lots");
            this.cbShowBP.UseVisualStyleBackColor = true;
            this.cbShowBP.CheckedChanged += new System.EventHandler(this.cbShowContent_CheckedChanged);
            this.cbShowBP.Paint += new System.Windows.Forms.PaintEventHandler(this.cbShowTypes_Paint);
            // 
            // cbShowRO
            // 
            this.cbShowRO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbShowRO.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbShowRO.Checked = true;
            this.cbShowRO.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowRO.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.cbShowRO.FlatAppearance.BorderSize = 0;
            this.cbShowRO.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.cbShowRO.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.cbShowRO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbShowRO.ForeColor = System.Drawing.Color.Gray;
            this.cbShowRO.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbShowRO.Location = new System.Drawing.Point(81, 0);
            this.cbShowRO.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
            this.cbShowRO.Name = "cbShowRO";
            this.cbShowRO.Size = new System.Drawing.Size(36, 22);
            this.cbShowRO.TabIndex = 2;
            this.toolTip1.SetToolTip(this.cbShowRO, "Rooms");
            this.cbShowRO.UseVisualStyleBackColor = true;
            this.cbShowRO.CheckedChanged += new System.EventHandler(this.cbShowContent_CheckedChanged);
            this.cbShowRO.Paint += new System.Windows.Forms.PaintEventHandler(this.cbShowTypes_Paint);
            // 
            // cbShowAll
            // 
            this.cbShowAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbShowAll.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbShowAll.AutoCheck = false;
            this.cbShowAll.Checked = true;
            this.cbShowAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowAll.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.cbShowAll.FlatAppearance.BorderSize = 0;
            this.cbShowAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.cbShowAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.cbShowAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbShowAll.ForeColor = System.Drawing.Color.Gray;
            this.cbShowAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbShowAll.Location = new System.Drawing.Point(120, 0);
            this.cbShowAll.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.cbShowAll.Name = "cbShowAll";
            this.cbShowAll.Size = new System.Drawing.Size(36, 22);
            this.cbShowAll.TabIndex = 3;
            this.toolTip1.SetToolTip(this.cbShowAll, "All");
            this.cbShowAll.UseVisualStyleBackColor = true;
            this.cbShowAll.Click += new System.EventHandler(this.cbShowAllContent_Click);
            this.cbShowAll.Paint += new System.Windows.Forms.PaintEventHandler(this.cbShowTypes_Paint);
            // 
            // btnUserNameFilters
            // 
            this.btnUserNameFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUserNameFilters.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnUserNameFilters.AutoCheck = false;
            this.btnUserNameFilters.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.btnUserNameFilters.FlatAppearance.BorderSize = 0;
            this.btnUserNameFilters.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnUserNameFilters.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnUserNameFilters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUserNameFilters.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnUserNameFilters.Location = new System.Drawing.Point(162, 0);
            this.btnUserNameFilters.Margin = new System.Windows.Forms.Padding(3, 0, 0, 3);
            this.btnUserNameFilters.Name = "btnUserNameFilters";
            this.btnUserNameFilters.Size = new System.Drawing.Size(102, 22);
            this.btnUserNameFilters.TabIndex = 5;
            this.btnUserNameFilters.Text = "ALL";
            this.btnUserNameFilters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.btnUserNameFilters, "Created by...");
            this.btnUserNameFilters.UseVisualStyleBackColor = false;
            this.btnUserNameFilters.Click += new System.EventHandler(this.btnUserNameFilters_Click);
            // 
            // lvContextMenu
            // 
            this.lvContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miLibBrowse,
            this.miLibDelete});
            this.lvContextMenu.Popup += new System.EventHandler(this.lvContextMenu_Popup);
            // 
            // miLibBrowse
            // 
            this.miLibBrowse.Index = 0;
            this.miLibBrowse.Text = "Browse files";
            this.miLibBrowse.Click += new System.EventHandler(this.miLibBrowse_Click);
            // 
            // miLibDelete
            // 
            this.miLibDelete.Index = 1;
            this.miLibDelete.Text = "Delete";
            this.miLibDelete.Click += new System.EventHandler(this.miLibDelete_Click);
            // 
            // extraFiltersMenu
            // 
            this.extraFiltersMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.creatorChoiceTitle,
            this.creatorChoice1,
            this.creatorChoice2,
            this.creatorChoice3,
            this.creatorChoice4,
            this.miChangeUserNameSeparator,
            this.miChangeUserName});
            this.extraFiltersMenu.Popup += new System.EventHandler(this.extraFiltersMenu_Popup);
            // 
            // creatorChoiceTitle
            // 
            this.creatorChoiceTitle.DefaultItem = true;
            this.creatorChoiceTitle.Enabled = false;
            this.creatorChoiceTitle.Index = 0;
            this.creatorChoiceTitle.ShowShortcut = false;
            this.creatorChoiceTitle.Text = "USERNAME";
            // 
            // creatorChoice1
            // 
            this.creatorChoice1.Checked = true;
            this.creatorChoice1.Index = 1;
            this.creatorChoice1.RadioCheck = true;
            this.creatorChoice1.ShowShortcut = false;
            this.creatorChoice1.Text = "ALL";
            this.creatorChoice1.Click += new System.EventHandler(this.creatorChoices_Click);
            // 
            // creatorChoice2
            // 
            this.creatorChoice2.Index = 2;
            this.creatorChoice2.RadioCheck = true;
            this.creatorChoice2.ShowShortcut = false;
            this.creatorChoice2.Text = "ME";
            this.creatorChoice2.Click += new System.EventHandler(this.creatorChoices_Click);
            // 
            // creatorChoice3
            // 
            this.creatorChoice3.Index = 3;
            this.creatorChoice3.RadioCheck = true;
            this.creatorChoice3.ShowShortcut = false;
            this.creatorChoice3.Text = "OTHERS";
            this.creatorChoice3.Click += new System.EventHandler(this.creatorChoices_Click);
            // 
            // creatorChoice4
            // 
            this.creatorChoice4.Index = 4;
            this.creatorChoice4.RadioCheck = true;
            this.creatorChoice4.ShowShortcut = false;
            this.creatorChoice4.Text = "MAXIS";
            this.creatorChoice4.Visible = false;
            this.creatorChoice4.Click += new System.EventHandler(this.creatorChoices_Click);
            // 
            // miChangeUserNameSeparator
            // 
            this.miChangeUserNameSeparator.Index = 5;
            this.miChangeUserNameSeparator.ShowShortcut = false;
            this.miChangeUserNameSeparator.Text = "-";
            this.miChangeUserNameSeparator.Visible = false;
            // 
            // miChangeUserName
            // 
            this.miChangeUserName.Index = 6;
            this.miChangeUserName.ShowShortcut = false;
            this.miChangeUserName.Text = "I\'m not {0}";
            this.miChangeUserName.Visible = false;
            this.miChangeUserName.Click += new System.EventHandler(this.miChangeUserName_Click);
            // 
            // LibraryUIList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.leftLayout);
            this.Name = "LibraryUIList";
            this.Size = new System.Drawing.Size(264, 544);
            this.leftLayout.ResumeLayout(false);
            this.leftLayout.PerformLayout();
            this.listContainer.ResumeLayout(false);
            this.sorterContainer.ResumeLayout(false);
            this.sorterContainer.PerformLayout();
            this.filterFlowLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private SeldaZa.Windows.Forms.SearchTextBox searchTextBox;
        private System.Windows.Forms.TableLayoutPanel leftLayout;
        private System.Windows.Forms.Panel listContainer;
        private System.Windows.Forms.ListView lvContentListXP;
        private System.Windows.Forms.ColumnHeader lvContentListXPColumn1;
        private SeldaZa.Windows.Forms.ListViewAeroNew lvContentListAero;
        private System.Windows.Forms.ColumnHeader lvContentListAeroColumn1;
        private System.Windows.Forms.TableLayoutPanel sorterContainer;
        private System.Windows.Forms.FlowLayoutPanel filterFlowLayout;
        private System.Windows.Forms.CheckBox cbShowHH;
        private System.Windows.Forms.CheckBox cbShowBP;
        private System.Windows.Forms.CheckBox cbShowRO;
        private System.Windows.Forms.ImageList contentSizeFixer;
        private System.Windows.Forms.ContextMenu lvContextMenu;
        private System.Windows.Forms.MenuItem miLibBrowse;
        private System.Windows.Forms.MenuItem miLibDelete;
        private ContextMenu extraFiltersMenu;
        private MenuItem creatorChoiceTitle;
        private MenuItem creatorChoice1;
        private MenuItem creatorChoice2;
        private MenuItem creatorChoice3;
        private MenuItem creatorChoice4;
        private ToolTip toolTip1;
        private MenuItem miChangeUserNameSeparator;
        private MenuItem miChangeUserName;
        private CheckBox cbShowAll;
        private CheckBox btnUserNameFilters;

        #endregion // Component Designer generated code

        /// <summary>
        /// Cached by the MainForm getter after the first successful lookup through the parent.
        /// </summary>
        MainForm mMainForm = null;
        #endregion // Component Designer generated code

        /// <summary>
        /// Points at lvContentListAero after InitListView; the members use this field rather than
        /// the designer names.
        /// </summary>
        ListView lvContentList = null;
        /// <summary>
        /// The kept list's only column; SetThumbSize resizes it to fill the width left beside the
        /// scroll bar.
        /// </summary>
        ColumnHeader lvContentListColumn1 = null;
        ContentListCommonCache mCommonCache = null;
        /// <summary>
        /// The name last formatted into miChangeUserName. A null value makes the next popup format
        /// the text again.
        /// </summary>
        string currentUserName;
        string selfUserNameDisplayString;
    }
}
