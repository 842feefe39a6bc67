/*
 * Turns a WinForms ToolStrip into a tab strip whose layout is driven by pipe-separated string tags
 * on its items. Init installs the nested renderer and calls InitItems, which parses the tags into
 * left, right, stretch and tab lists plus the close and overflow buttons, then hooks item events;
 * adding or removing strip items reruns InitItems unless BeginUpdate is in effect. Tab selection
 * is kept exclusive through the SelectedTabIndex and SelectedTabItem setters and the click and
 * checked handlers, and two flags stop their own Checked writes from re-entering.
 * UpdateStretchItems runs on resize, text and visibility changes: it hides right-hand items that
 * no longer fit and shares the spare width among stretch items. Each time the overflow button
 * opens, its table drop-down is rebuilt from hidden task items, view commands and a context
 * submenu.
 */
using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Themes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using SeldaZa.Drawing;

namespace Sims4TrayImporter
{
    /// <summary>
    /// Disposal detaches the resize handler and drops the list references; the ToolStrip passed to
    /// the constructor is not disposed here.
    /// </summary>
    internal class TabStripController: IDisposable
    {
        /// <summary>
        /// Strip being managed; set once in the constructor and cleared by Dispose.
        /// </summary>
        ToolStrip toolStrip;
        /// <summary>
        /// Same renderer instance that is assigned to the strip and, through InitItems, to the
        /// overflow drop-down.
        /// </summary>
        ToolStripRenderer renderer;
        /// <summary>
        /// Buttons tagged TAB, in strip order; SelectedTabIndex is an index into this list, not
        /// into toolStrip.Items.
        /// </summary>
        List<ToolStripButton> tabItems;
        /// <summary>
        /// LEFT-tagged items; UpdateStretchItems always reserves their width while they are
        /// Available.
        /// </summary>
        List<ToolStripItem> leftItems;
        /// <summary>
        /// RIGHT-tagged items; UpdateStretchItems hides them from the last one backwards when space
        /// runs out, and the overflow drop-down offers matching task items for them.
        /// </summary>
        List<ToolStripItem> rightItems;
        /// <summary>
        /// STRETCH-tagged items that share whatever width is left after left, right, close and
        /// overflow items.
        /// </summary>
        List<ToolStripItem> stretchItems;
        /// <summary>
        /// OVERFLOW-tagged drop-down button; overwritten with the OVERFLOWMENU button when one is
        /// tagged.
        /// </summary>
        ToolStripDropDownButton overflowItem;
        /// <summary>
        /// OVERFLOWMENU-tagged button; when present it is also OverflowButton and
        /// UpdateStretchItems keeps it visible even when nothing overflows.
        /// </summary>
        ToolStripDropDownButton overflowMenuItem;
        /// <summary>
        /// CLOSE-tagged item; its width is reserved on the right while it is Available, and the
        /// last CLOSE item parsed wins.
        /// </summary>
        ToolStripItem closeItem;

        /// <summary>
        /// -1 means no tab is selected; after a reparse it may point past the end of tabItems.
        /// </summary>
        int selectedTabIndex = -1;
        /// <summary>
        /// True only while TabItem_Click runs, so the CheckedChanged events raised by its own
        /// Checked writes are ignored.
        /// </summary>
        bool STATE_tabClicked;
        /// <summary>
        /// True while a setter or TabItem_CheckedChanged rewrites Checked states, so the resulting
        /// CheckedChanged events do not cascade back into TabItem_CheckedChanged.
        /// </summary>
        bool STATE_disabledCheckedEvents;

        /// <summary>
        /// View that supplies overflow commands and the context popup; set through TabView, which
        /// keeps its handler registration in step.
        /// </summary>
        ITabStripControllerView _tabView;
        /// <summary>
        /// Items must already carry their tags, because Init parses them immediately; items added
        /// later are picked up through ItemAdded.
        /// </summary>
        public TabStripController(ToolStrip toolStrip)
        {
            this.toolStrip = toolStrip;
            Init();
        }

        public ToolStrip ToolStrip => toolStrip;
        /// <summary>
        /// Exposes the renderer that Init created, so callers can reuse it on other strips.
        /// </summary>
        public ToolStripRenderer Renderer => renderer;

        /// <summary>
        /// The setter takes an index into TabItems with no range check: -1 or an out-of-range value
        /// throws from the list indexer, so clearing the selection goes through SelectedTabItem =
        /// null instead.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set
            {
                if (selectedTabIndex != value)
                {
                    // Raised before the first Checked write so that TabItem_CheckedChanged returns
                    // early and the events below are raised exactly once.
                    STATE_disabledCheckedEvents = true;
                    // The new tab is checked before the others are cleared, so at no point are all
                    // tabs unchecked.
                    tabItems[value].Checked = true;
                    foreach (var btn in tabItems)
                    {
                        if (btn != tabItems[value] && btn.Checked)
                            btn.Checked = false;
                    }
                    // Stored before the events fire so handlers read the new index and item.
                    selectedTabIndex = value;
                    // Index event first, then item event; every selection path in this class
                    // raises the two in this order.
                    OnSelectedTabIndexChanged(EventArgs.Empty);
                    OnSelectedTabItemChanged(EventArgs.Empty);
                    STATE_disabledCheckedEvents = false;
                }
            }
        }

        /// <summary>
        /// Getter returns null both when nothing is selected and when a reparse has shrunk tabItems
        /// below the stored index.
        /// </summary>
        public ToolStripButton SelectedTabItem
        {
            get
            {
                if (selectedTabIndex == -1)
                    return null;

                // InitItems builds a new tabItems list but keeps selectedTabIndex, so the stored
                // index can exceed the new count.
                if (selectedTabIndex >= tabItems.Count)
                    return null;

                return tabItems[selectedTabIndex];
            }
            // Null clears every check and raises both events even if nothing was selected; a
            // button that is already checked changes nothing and raises nothing.
            set 
            {
                STATE_disabledCheckedEvents = true;
                // Clearing path: index goes to -1 before the events fire.
                if (value == null)
                {
                    selectedTabIndex = -1;
                    foreach (var btn in tabItems)
                    {
                        if (btn.Checked)
                            btn.Checked = false;
                    }
                    OnSelectedTabIndexChanged(EventArgs.Empty);
                    OnSelectedTabItemChanged(EventArgs.Empty);
                }
                else if (!value.Checked)
                {
                    // Same order as SelectedTabIndex: check the target first, then clear the rest.
                    value.Checked = true;
                    foreach (var btn in tabItems)
                    {
                        if (btn != value && btn.Checked)
                            btn.Checked = false;
                    }
                    // A button that is not in tabItems gives -1 here, so afterwards
                    // SelectedTabItem reads null even though that button is checked.
                    selectedTabIndex = tabItems.IndexOf(value);
                    OnSelectedTabIndexChanged(EventArgs.Empty);
                    OnSelectedTabItemChanged(EventArgs.Empty);
                }
                // Cleared on every path, including the no-op path for an already checked button.
                STATE_disabledCheckedEvents = false;
            }
        }

        /// <summary>
        /// Returns the current list; a reference held across a reparse keeps pointing to the old
        /// list, because InitItems replaces it.
        /// </summary>
        public IReadOnlyList<ToolStripButton> TabItems => tabItems;

        /// <summary>
        /// Raised together with SelectedTabItemChanged for selection changes from the setters, from
        /// tab clicks and from Checked changes made directly on a tab button.
        /// </summary>
        public event EventHandler SelectedTabIndexChanged;
        public event EventHandler SelectedTabItemChanged;

        /// <summary>
        /// Switching the view moves the overflow DropDownOpening registration from the old view to
        /// the new one and rebuilds CommandItems from the new view.
        /// </summary>
        public ITabStripControllerView TabView
        {
            get => _tabView;
            set
            {
                // Assigning the same view again does nothing, so CommandItems is not rebuilt.
                if (value != _tabView)
                {
                    // The old view hands back the handler it registered so it can be detached;
                    // nothing is detached when there is no overflow button.
                    if (_tabView != null && OverflowButton != null)
                    {
                        var handler = _tabView.UnregisterOverflowDropDown(this);
                        if (handler != null)
                            OverflowButton.DropDownOpening -= handler;
                    }

                    // Stored before registration so the controller already reports the new view
                    // while the view registers itself.
                    _tabView = value;

                    if (value != null)
                    {
                        // Back-reference set before RegisterOverflowDropDown so the view can use
                        // its Controller there.
                        value.Controller = this;
                        if (OverflowButton != null)
                        {
                            var handler = value.RegisterOverflowDropDown(this);
                            if (handler != null)
                            {
                                // Removing before adding keeps exactly one subscription when the
                                // view returns a delegate that is already attached.
                                OverflowButton.DropDownOpening -= handler;
                                OverflowButton.DropDownOpening += handler;
                            }
                        }
                    }
                    // Runs for a null view too, so CommandItems becomes an empty list rather than
                    // null; CreateTabStripCommands is called once per assignment and the result is
                    // copied into a new list.
                    CommandItems = new List<ToolStripItem>(value?.CreateTabStripCommands() ?? Array.Empty<ToolStripItem>());
                }
            }
        }

        /// <summary>
        /// Raises SelectedTabIndexChanged; every selection path calls this first, then
        /// OnSelectedTabItemChanged.
        /// </summary>
        protected void OnSelectedTabIndexChanged(EventArgs e)
        {
            SelectedTabIndexChanged?.Invoke(this, e);
        }
        protected void OnSelectedTabItemChanged(EventArgs e)
        {
            SelectedTabItemChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The OVERFLOWMENU button takes precedence over the OVERFLOW button; null when neither tag
        /// is present.
        /// </summary>
        public ToolStripDropDownButton OverflowButton => overflowMenuItem ?? overflowItem;

        /// <summary>
        /// Pool of items shown in the overflow drop-down in place of right-hand items that do not
        /// fit, matched by the "name:" value in their tags; null or empty leaves out the task row.
        /// </summary>
        public List<ToolStripItem> TaskItems { get; set; }
        /// <summary>
        /// Commands shown one per row in the overflow drop-down; the TabView setter replaces this
        /// list.
        /// </summary>
        public List<ToolStripItem> CommandItems { get; set; }

        /// <summary>
        /// The renderer is set before InitItems because InitItems copies toolStrip.Renderer onto
        /// the overflow drop-down.
        /// </summary>
        private void Init()
        {
            // Drop-downs of strip items open below the item and extend to its left.
            toolStrip.DefaultDropDownDirection = ToolStripDropDownDirection.BelowLeft;
            toolStrip.Renderer = this.renderer = new TabStripRenderer();

            // Parses the tags and sizes items before any resize or item event is hooked.
            InitItems();

            // Each subscription in this class is preceded by a removal of the same handler, so
            // repeated Init or InitItems calls leave one subscription, not several.
            toolStrip.Resize -= ToolStrip_Resize;
            toolStrip.Resize += ToolStrip_Resize;

            // Adding or removing strip items triggers a full reparse through these handlers.
            toolStrip.ItemAdded -= ToolStrip_ItemAdded;
            toolStrip.ItemAdded += ToolStrip_ItemAdded;
            toolStrip.ItemRemoved -= ToolStrip_ItemRemoved;
            toolStrip.ItemRemoved += ToolStrip_ItemRemoved;
        }


        /// <summary>
        /// Rebuilds the four lists from scratch; closeItem, overflowItem and overflowMenuItem are
        /// not cleared here, so they keep their last assigned buttons across reparses.
        /// </summary>
        private void InitItems()
        {
            tabItems = new List<ToolStripButton>();
            leftItems = new List<ToolStripItem>();
            rightItems = new List<ToolStripItem>();
            stretchItems = new List<ToolStripItem>();

            // Only the strip's top-level items are parsed; items inside drop-downs are not
            // examined.
            ParseTags(toolStrip.Items);

            // Each tab gets four handlers: click and CheckedChanged for selection, visibility and
            // text changes for relayout.
            foreach(var tabItem in tabItems)
            {
                tabItem.CheckedChanged -= TabItem_CheckedChanged;
                tabItem.CheckedChanged += TabItem_CheckedChanged;

                tabItem.Click -= TabItem_Click;
                tabItem.Click += TabItem_Click;

                tabItem.VisibleChanged -= TabItem_VisibleChanged;
                tabItem.VisibleChanged += TabItem_VisibleChanged;

                tabItem.TextChanged -= TabItem_TextChanged;
                tabItem.TextChanged += TabItem_TextChanged;
            }
            // Only split buttons among the right-hand items get mouse tracking for
            // SetSplitButtonState.
            foreach (var item in rightItems)
            {
                if (item is ToolStripSplitButton)
                {
                    item.MouseEnter -= Item_MouseReset;
                    item.MouseLeave -= Item_MouseReset;
                    item.MouseMove -= Item_MouseMove;
                    item.MouseEnter += Item_MouseReset;
                    item.MouseLeave += Item_MouseReset;
                    item.MouseMove += Item_MouseMove;
                }
            }

            // Without an OVERFLOW or OVERFLOWMENU item no drop-down is built and no opening
            // handler is attached.
            if (OverflowButton != null)
            {
                // Any other drop-down type is replaced, because OverflowButton_DropDownOpening
                // reads table layout settings that only an OverflowDropDown provides.
                if (OverflowButton.DropDown == null || !(OverflowButton.DropDown is OverflowDropDown))
                {
                    // The new drop-down joins the strip's container when it has one, so it is
                    // disposed along with that container.
                    OverflowButton.DropDown = new OverflowDropDown(toolStrip.Container);
                }
                // Shares the custom renderer so menu items in the drop-down get the
                // overflow-specific drawing, which the renderer recognises by an OverflowDropDown
                // parent.
                OverflowButton.DropDown.Renderer = toolStrip.Renderer;

                // Handlers attached to this button are removed again in ToolStrip_ItemRemoved when
                // the button leaves the strip.
                OverflowButton.DropDownOpening -= OverflowButton_DropDownOpening;
                OverflowButton.DropDownOpening += OverflowButton_DropDownOpening;
                OverflowButton.DropDownClosed -= OverflowButton_DropDownClosed;
                OverflowButton.DropDownClosed += OverflowButton_DropDownClosed;
            }

            // Sizes are recomputed immediately after every reparse.
            UpdateStretchItems();
        }

        /// <summary>
        /// Prefix that marks an item's name inside its tag; for example, in "T|name:home" the name
        /// is "home", and the prefix itself is matched case-insensitively.
        /// </summary>
        const string TAGNAME = "name:";

        /// <summary>
        /// Splits each item's Tag on '|' and matches every token exactly and case-sensitively
        /// against a short or a long form, so "T|R|S" means tab, right and stretch; tokens not
        /// listed, such as "name:home" or "BTN", are ignored here.
        /// </summary>
        private void ParseTags(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                // Flags accumulate across the tokens of one item and are applied once, after every
                // token has been read.
                ItemTags itemTags = ItemTags.None;

                // An item whose Tag is null or not a string yields no tokens and ends up in no
                // list.
                string[] tags = (item.Tag as string)?.Split('|') ?? Array.Empty<string>();
                foreach (string tag in tags)
                {
                    switch (tag)
                    {
                        case "H":
                        case "HIDE":
                            itemTags |= ItemTags.Hide;
                            break;

                        case "T":
                        case "TAB":
                            itemTags |= ItemTags.Tab;
                            break;

                        case "R":
                        case "RIGHT":
                            // LEFT and RIGHT exclude each other and the first one in the tag wins:
                            // "L|R" is left, "R|L" is right.
                            if ((itemTags & ItemTags.Left) != 0) break;
                            itemTags |= ItemTags.Right;
                            break;

                        case "S":
                        case "STRETCH":
                            itemTags |= ItemTags.Stretch;
                            break;

                        case "O":
                        case "OVERFLOW":
                            itemTags |= ItemTags.Overflow;
                            break;

                        case "M":
                        case "OVERFLOWMENU":
                            itemTags |= ItemTags.OverflowMenu;
                            break;

                        case "C":
                        case "CLOSE":
                            itemTags |= ItemTags.CloseButton;
                            break;

                        case "F":
                        case "FIXED":
                            itemTags |= ItemTags.Fixed;
                            break;

                        case "L":
                        case "LEFT":
                            // Mirror of the RIGHT case, so an earlier RIGHT blocks a later LEFT.
                            if ((itemTags & ItemTags.Right) == 0)
                                itemTags |= ItemTags.Left;
                            break;
                    }
                }
                // HIDE keeps the item out of every list and also out of the close and overflow
                // fields.
                if ((itemTags & ItemTags.Hide) == 0)
                {
                    // An item is in at most one of the left and right lists; an item with neither
                    // can still be a stretch item or a tab.
                    if ((itemTags & ItemTags.Left) != 0)
                    {
                        if (!leftItems.Contains(item))
                            leftItems.Add(item);
                    }
                    else if ((itemTags & ItemTags.Right) != 0)
                    {
                        if (!rightItems.Contains(item))
                            rightItems.Add(item);
                    }
                    // Stretch membership is independent of side, so a stretch item can also be a
                    // left or right item.
                    if ((itemTags & ItemTags.Stretch) != 0 &&
                        !stretchItems.Contains(item))
                    {
                        stretchItems.Add(item);
                    }
                    // A TAB tag on anything other than a ToolStripButton throws, and the items
                    // after it are not parsed.
                    if ((itemTags & ItemTags.Tab) != 0)
                    {
                        if (item is ToolStripButton btn)
                        {
                            if (!tabItems.Contains(item))
                                tabItems.Add(btn);
                        }
                        else
                        {
                            throw new Exception("OVERFLOW element must be of type ToolStripDropDownButton.");
                        }
                    }
                    // A later CLOSE item replaces an earlier one; its visibility changes rerun
                    // UpdateStretchItems.
                    if ((itemTags & ItemTags.CloseButton) != 0)
                    {
                        closeItem = item;
                        closeItem.VisibleChanged -= CloseItem_VisibleChanged;
                        closeItem.VisibleChanged += CloseItem_VisibleChanged;
                    }
                    // OVERFLOW is skipped once an OVERFLOWMENU button is known, and OVERFLOWMENU
                    // sets both fields, so within one parse the OVERFLOWMENU button wins whichever
                    // order the items come in.
                    if ((itemTags & ItemTags.Overflow) != 0 &&
                        overflowMenuItem == null)
                    {
                        if (item is ToolStripDropDownButton btn)
                            overflowItem = btn;
                        else
                            throw new Exception("OVERFLOW element must be of type ToolStripDropDownButton.");
                    }
                    // Sets both fields, so OverflowButton and the always-visible rule in
                    // UpdateStretchItems both refer to this button.
                    if ((itemTags & ItemTags.OverflowMenu) != 0)
                    {
                        if (item is ToolStripDropDownButton btn)
                        {
                            overflowMenuItem = btn;
                            overflowItem = btn;
                        }
                        else
                            throw new Exception("OVERFLOW element must be of type ToolStripDropDownButton.");
                    }
                }
            }
        }

        /// <summary>
        /// Nesting depth of BeginUpdate calls; item add and remove events reparse only while this
        /// is zero.
        /// </summary>
        int _beginUpdateCount;
        /// <summary>
        /// Calls nest; each must be matched by EndUpdate before reparsing resumes.
        /// </summary>
        public void BeginUpdate()
        {
            _beginUpdateCount++;
        }
        /// <summary>
        /// Calls made when the count is already zero are ignored; the single reparse for the whole
        /// batch happens when the outermost EndUpdate brings the count back to zero.
        /// </summary>
        public void EndUpdate()
        {
            if(_beginUpdateCount > 0)
            {
                if (--_beginUpdateCount == 0)
                {
                    InitItems();
                }
            }
        }

        private void OverflowButton_DropDownClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Every added item triggers a full reparse of the strip, which is why batches of additions
        /// belong between BeginUpdate and EndUpdate.
        /// </summary>
        private void ToolStrip_ItemAdded(object sender, ToolStripItemEventArgs e)
        {
            if(_beginUpdateCount == 0)
            {
                InitItems();
            }
        }

        /// <summary>
        /// Detaches the controller's handlers from the removed item before the reparse, because
        /// InitItems only visits items still in the strip.
        /// </summary>
        private void ToolStrip_ItemRemoved(object sender, ToolStripItemEventArgs e)
        {
            // The branches are exclusive by type, because a ToolStripDropDownButton does not
            // derive from ToolStripButton.
            if (e.Item is ToolStripButton btn)
            {
                btn.CheckedChanged -= TabItem_CheckedChanged;
            }
            else if (e.Item is ToolStripDropDownButton item)
            {
                item.DropDownOpening -= OverflowButton_DropDownOpening;
                item.DropDownClosed -= OverflowButton_DropDownClosed;
            }
            // Removing a handler that was never attached is a no-op for .NET events, so these
            // lines run safely for any removed item.
            e.Item.Click -= TabItem_Click;
            e.Item.VisibleChanged -= TabItem_VisibleChanged;
            e.Item.TextChanged -= TabItem_TextChanged;

            // The reparse waits for EndUpdate when an update is in progress.
            if(_beginUpdateCount == 0)
            {
                InitItems();
            }
        }

        /// <summary>
        /// One value shared by every tracked split button; mouse enter and leave on any of them
        /// reset it to 0.
        /// </summary>
        int splitButtonState = 0; // 0 - Normal, 1 - Selected, 2 - DropDownButtonSelected

        /// <summary>
        /// Rebuilds the drop-down on every opening as a table: the first row holds task items for
        /// right-hand items that are hidden or cut off, then an optional separator, one full-width
        /// row per available command, and finally a separator and the context submenu; there is one
        /// column per overflowing item and every row after the first spans all of them.
        /// </summary>
        private void OverflowButton_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripDropDownButton overflowButton = sender as ToolStripDropDownButton;

            // Layout is suspended while items are cleared and placed, so the table lays out once,
            // at ResumeLayout.
            var dropDown = overflowButton.DropDown;
            // Task and command items are reused instances and are added again on each opening.
            dropDown.SuspendLayout();
            dropDown.Items.Clear();

            // The cast relies on the OverflowDropDown installed by InitItems, whose table layout
            // provides TableLayoutSettings.
            var layoutSettings = dropDown.LayoutSettings as TableLayoutSettings;

            // Styles are cleared so cell positions and spans from the previous opening do not
            // carry over.
            layoutSettings.ColumnStyles.Clear();
            layoutSettings.RowStyles.Clear();

            // Becomes true only when at least one task item is placed, and decides whether the
            // separator after the task row is added.
            bool hasItems = false;
            int colCount = 0;
            int rowCount = 0;

            // Подсчет столбцов
            ToolStripItem[] overflowItems;
            // The null-conditional comparison is false for a null list as well as for an empty
            // one.
            if (rightItems?.Count > 0)
            {
                // X where the overflow button's outer margin begins; for example a button at Left
                // 400 with a left margin of 2 gives 398, and a right-hand item whose Right plus
                // right margin is 399 counts as overflowing.
                var left = overflowButton.Bounds.Left - overflowButton.Margin.Left;
                // Items already hidden by UpdateStretchItems are not Available, so they are always
                // included.
                overflowItems = rightItems.Where(k => !k.Available ||
                    (k.Bounds.Right + k.Margin.Right) > (left)).ToArray();
                // One column per overflowing item, including items that later find no matching
                // task item; at least one column.
                colCount = Math.Max(1, overflowItems.Length);
                // The task row is counted whenever right-hand items exist, even if none of them
                // overflow.
                rowCount++;
            }
            else
                overflowItems = Array.Empty<ToolStripItem>();

            // Keeps at least one column when there are no right-hand items, so the full-width
            // spans below have a column to cover.
            if (colCount == 0)
                colCount = 1;


            // One row per command, counted before unavailable commands are filtered out.
            if (CommandItems != null)
                rowCount += CommandItems.Count;
            // Подсчет строк

            if (overflowItems.Length > 0)
            {
                // Reserves the separator row between the task row and the commands when both
                // exist.
                if (CommandItems?.Count > 0)
                    rowCount++;
            }

            // Two rows: a separator and the context submenu.
            if (_tabView?.ContextPopup?.Items.Count > 0)
                rowCount += 2;
            // Column and row counts are set before any cell position is assigned below.
            layoutSettings.ColumnCount = colCount;
            layoutSettings.RowCount = rowCount;


            // Running cell position: col walks across the task row, row moves down one per
            // full-width entry.
            int col = 0, row = 0;

            // The task row is built only when something overflows and TaskItems is supplied.
            if (overflowItems.Length > 0)
            {
                // An overflowing item with no same-named task item gets no cell; its column stays
                // empty.
                if (TaskItems?.Count > 0)
                {
                    // Count of task items actually placed; it decides whether the task row is
                    // kept.
                    int taskItemsWan = 0;
                    foreach (var item in overflowItems)
                    {
                        // Matching goes by the "name:" value: a strip item tagged "R|name:save"
                        // pairs with the first task item tagged "name:save"; an item without a
                        // name gives "" and pairs with the first task item that also has no name.
                        var tag = GetTagName(item.Tag as string);
                        var newitem = TaskItems.FirstOrDefault(k => GetTagName(k.Tag as string) == tag);
                        if (newitem != null)
                        {
                            // The task item mirrors the enabled state of the strip item it stands
                            // in for.
                            newitem.Enabled = item.Enabled;
                            // AutoSize is turned off so the fixed sizes below stay put: split
                            // buttons are 50 by 32 with a 16-pixel arrow part, other items 34 by
                            // 32.
                            newitem.AutoSize = false;
                            newitem.Margin = new Padding(1, 0, 1, 0);
                            // Drop-down task items also get their drop-down direction set; plain
                            // items only get their size.
                            if (newitem is ToolStripDropDownItem dropItem)
                            {
                                if(newitem is ToolStripSplitButton splitItem)
                                {
                                    splitItem.Size = new System.Drawing.Size(50, 32);
                                    splitItem.DropDownButtonWidth = 16;

                                    // Mouse tracking for split task items is reattached on each
                                    // opening; the removal first keeps a single subscription.
                                    splitItem.MouseEnter -= Item_MouseReset;
                                    splitItem.MouseLeave -= Item_MouseReset;
                                    splitItem.MouseEnter += Item_MouseReset;
                                    splitItem.MouseLeave += Item_MouseReset;
                                    splitItem.MouseMove -= Item_MouseMove;
                                    splitItem.MouseMove += Item_MouseMove;
                                }
                                else
                                {
                                    newitem.Size = new System.Drawing.Size(34, 32);
                                }
                                // Nested drop-downs of task items open below and extend to the
                                // left, like the strip's own.
                                dropItem.DropDownDirection = ToolStripDropDownDirection.BelowLeft;
                            }
                            else
                            {
                                newitem.Size = new System.Drawing.Size(34, 32);
                            }

                            // Task items are added in rightItems order, left to right in row 0.
                            dropDown.Items.Add(newitem);
                            // col advances only for placed items, so the task items sit in
                            // adjacent cells from column 0.
                            layoutSettings.SetCellPosition(newitem, new TableLayoutPanelCellPosition(col++, row));
                            taskItemsWan++;
                        }
                    }

                    // The row advances only when at least one task item was placed; otherwise
                    // commands start in row 0.
                    if (taskItemsWan > 0)
                    {
                        row++;
                        hasItems = true;
                    }
                }
            }

            // The separator spans every column, so it runs under the whole task row.
            if (hasItems)
            {
                // Fixed 7-pixel height instead of automatic sizing, the same height
                // AdjustOverflowItems gives separators.
                var sep = new ToolStripSeparator()
                {
                    AutoSize = false,
                    Height = 7
                };
                dropDown.Items.Add(sep);
                // Occupies its own row, column 0, then row advances.
                layoutSettings.SetCellPosition(sep, new TableLayoutPanelCellPosition(0, row++));
                layoutSettings.SetColumnSpan(sep, colCount);
                sep.Dock = DockStyle.Fill;
            }

            // AdjustOverflowItems sets these while placing commands and the context submenu; they
            // are read after all items are placed.
            bool showShortCuts = false;
            int shortcutWidth = 0;
            // Collects everything added after the task row, so the shortcut padding pass below can
            // revisit it.
            var addedItems = new List<ToolStripItem>();

            if (CommandItems?.Count > 0)
            {
                // Pre-sizes the list for the commands about to be added.
                addedItems.Capacity += CommandItems.Count;
                foreach (var item in CommandItems)
                {
                    // Unavailable commands are neither added nor given a row.
                    if (item.Available)
                    {
                        addedItems.Add(item);
                        dropDown.Items.Add(item);
                        AdjustOverflowItems(item, layoutSettings, colCount,
                            ref row, ref showShortCuts, ref shortcutWidth);
                    }
                }
            }

            // Built only when the view has a context popup with items.
            if (_tabView?.ContextPopup?.Items.Count > 0)
            {
                // A new separator and a new submenu are created on each opening, so the submenu
                // always reflects the current ContextPopup.
                var newitems = new ToolStripItem[]
                {
                    new ToolStripSeparator(),
                    CreateContextMenu(),
                };
                // Both items go through AdjustOverflowItems, so each takes a full-width row.
                foreach (var item in newitems)
                {
                    addedItems.Add(item);
                    dropDown.Items.Add(item);

                    AdjustOverflowItems(item, layoutSettings, colCount,
                        ref row, ref showShortCuts, ref shortcutWidth);
                }
            }

            // A second pass, because the widest shortcut is known only after every item has been
            // measured.
            if (showShortCuts && shortcutWidth > 0)
            {
                foreach (var item in addedItems) 
                {
                    if (item.Available)
                    {
                        if (item is ToolStripMenuItem)
                        {
                            // Every menu item gets the same right padding: for example a 60-pixel
                            // shortcut gives 30 + 60 + 20 = 110, and OnRenderItemText then draws
                            // the shortcut in the last 110 - 30 = 80 pixels, taking 30 as the left
                            // padding that AdjustOverflowItems sets on text items.
                            var pad = item.Padding;
                            pad.Right = 30 + shortcutWidth + 20;
                            item.Padding = pad;
                        }
                    }
                }
            }

            // Lays the table out once, now that every cell position and span is set.
            dropDown.ResumeLayout();
        }

        /// <summary>
        /// Places the item in the next row spanning all columns, applies separator or text padding,
        /// and reports through the ref parameters whether it has a shortcut and how wide its
        /// display string measures.
        /// </summary>
        private void AdjustOverflowItems(ToolStripItem item, TableLayoutSettings layoutSettings, int colCount,
            ref int row, ref bool showShortCuts, ref int shortcutWidth)
        {
            // row is passed by ref, so the caller's next item lands in the following row.
            layoutSettings.SetCellPosition(item, new TableLayoutPanelCellPosition(0, row++));
            layoutSettings.SetColumnSpan(item, colCount);
            item.Dock = DockStyle.Fill;

            // Separators get the same fixed 7-pixel height as the separator after the task row.
            if (item is ToolStripSeparator)
            {
                // AutoSize has to be off for the explicit height to take effect.
                item.AutoSize = false;
                item.Height = 7;
            }
            else if ((item.DisplayStyle & ToolStripItemDisplayStyle.Text) == ToolStripItemDisplayStyle.Text)
            {
                // Matches both Text and ImageAndText display styles.
                item.ImageAlign = ContentAlignment.MiddleLeft;
                item.TextAlign = ContentAlignment.MiddleLeft;
                // The 30-pixel left padding leaves room for the check image drawn at x = 5, and
                // OnRenderItemText places text at Padding.Left inside the overflow drop-down.
                item.Padding = new Padding(30, 3, 30, 3);
            }

            // Only menu items are considered for the shortcut column.
            if (item is ToolStripMenuItem menuitem)
            {
                // A display string is measured and can widen the column; ShortcutKeys without a
                // display string only set the flag, leaving the width unchanged.
                if (!string.IsNullOrWhiteSpace(menuitem.ShortcutKeyDisplayString))
                {
                    showShortCuts = true;

                    // Measured with the item's own font and no extra padding, so the width is the
                    // bare text width.
                    var shortcutSize = TextRenderer.MeasureText(
                        menuitem.ShortcutKeyDisplayString, item.Font, Size.Empty,
                        TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
                    // Keeps the maximum over all items seen during this opening.
                    if (shortcutSize.Width > shortcutWidth)
                    {
                        shortcutWidth = shortcutSize.Width;
                    }
                }
                else if (menuitem.ShortcutKeys != Keys.None)
                {
                    showShortCuts = true;
                }
            }
        }

        /// <summary>
        /// Builds a submenu titled with the popup text and showing StringsLocale.RightClick in its
        /// shortcut column; the popup and collapse handlers tie its opening and closing to the
        /// view's ContextPopup callbacks.
        /// </summary>
        private ToolStripMenuItem CreateContextMenu()
        {
            var item = new ToolStripMenuItem(_tabView.ContextPopup.Text)
            {
                ShortcutKeyDisplayString = StringsLocale.RightClick
            };
            // These handlers belong to a submenu created for this opening, which is discarded at
            // the next rebuild.
            item.DropDownOpening += ContextMenu_Popup;
            item.DropDownClosed += ContextMenu_Collapse;
            // The command tree is converted recursively into menu items.
            item.DropDownItems.AddRange(CreateContextMenuItems(_tabView.ContextPopup.Items.ToArray()));
            // The submenu opens below and extends to the right.
            item.DropDownDirection = ToolStripDropDownDirection.BelowRight;

            return item;
        }

        /// <summary>
        /// Converts commands recursively: a command whose Text is "-" becomes a separator and
        /// anything else a menu item; Name and Tag (the action name) are copied so UpdateItemStates
        /// and ContextMenuItem_Click can find the command again. Null input gives an empty array.
        /// </summary>
        private ToolStripItem[] CreateContextMenuItems(params ContextCommand[] commands)
        {
            if (commands != null)
            {
                var res = new List<ToolStripItem>(commands.Length);
                for (var i = 0; i < commands.Length; i++)
                {
                    // The "-" text is compared exactly, so only a command whose whole text is "-"
                    // becomes a separator.
                    if (commands[i].Text == "-")
                    {
                        // Separators keep the command's name and state but get no click handler
                        // and no children.
                        var item = new ToolStripSeparator
                        {
                            Name = commands[i].Name,
                            Text = "-",
                            Enabled = commands[i].IsEnabled,
                            Visible = commands[i].IsVisible,
                            Tag = commands[i].ActionName
                        };
                        res.Add(item);
                    }
                    else
                    {
                        // The initial checked, enabled and visible states come from the command;
                        // UpdateItemStates refreshes them when the menu opens.
                        var item = new ToolStripMenuItem
                        {
                            Name = commands[i].Name,
                            Text = commands[i].Text,
                            Checked = commands[i].IsChecked,
                            Enabled = commands[i].IsEnabled,
                            Visible = commands[i].IsVisible,
                            Tag = commands[i].ActionName
                        };
                        // Every menu item, including ones with children, reports clicks through
                        // ContextMenuItem_Click.
                        item.Click += ContextMenuItem_Click;
                        // Children become a nested drop-down built by the same method.
                        if (commands[i].Items.Count > 0)
                        {
                            item.DropDownItems.AddRange(CreateContextMenuItems(commands[i].Items.ToArray()));
                        }
                        res.Add(item);
                    }
                }
                return res.ToArray();
            }
            return new ToolStripItem[0];
        }

        /// <summary>
        /// Walks the command tree alongside the menu and copies text, enabled, visible and checked
        /// state onto items found by name, recursing into submenus.
        /// </summary>
        private void UpdateItemStates(ContextCommand contextPopup, ToolStripMenuItem contextMenu)
        {
            // Only direct children are looked up at each level; deeper levels are reached through
            // the recursion.
            foreach (var item in contextPopup.Items)
            {
                // Find returns an empty array, not null, when nothing matches, and rejects an
                // empty key, so unnamed commands and missing items are both skipped.
                var contextItem = string.IsNullOrEmpty(item.Name) ? null : contextMenu.DropDownItems.Find(item.Name, false).FirstOrDefault();
                if (contextItem != null)
                {
                    contextItem.Text = item.Text;
                    contextItem.Enabled = item.IsEnabled;
                    contextItem.Visible = item.IsVisible;

                    // Separators receive text, enabled and visible state only; checked state and
                    // children apply to menu items.
                    if (contextItem is ToolStripMenuItem tmi)
                    {
                        tmi.Checked = item.IsChecked;
                        if (item.Items?.Count > 0)
                        {
                            UpdateItemStates(item, tmi);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The popup's action and handler run before the menu is synced, so any command changes
        /// they make show up in this opening.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            // The popup is read from the current view at the time the submenu opens.
            ContextPopup contextPopup = _tabView.ContextPopup;
            contextPopup.PopupAction?.Invoke(_tabView.ContextPopup);
            contextPopup.PopupHandler?.Invoke(_tabView.ContextPopup, EventArgs.Empty);

            // sender is the submenu that is opening, whose direct children match the popup's
            // top-level commands.
            UpdateItemStates(contextPopup, sender as ToolStripMenuItem);

        }
        /// <summary>
        /// Mirrors ContextMenu_Popup for closing: the action first, then the handler.
        /// </summary>
        private void ContextMenu_Collapse(object sender, EventArgs e)
        {
            _tabView.ContextPopup.CollapseAction?.Invoke(_tabView.ContextPopup);
            _tabView.ContextPopup.CollapseHandler?.Invoke(_tabView.ContextPopup, EventArgs.Empty);
        }

        /// <summary>
        /// The menu item's Name is the only link back to its command; when FindItem returns null
        /// the click does nothing.
        /// </summary>
        private void ContextMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripItem;
            string name = menuItem.Name;
            // The lookup starts from the view's current ContextPopup.
            ContextCommand command = _tabView.ContextPopup.FindItem(name, true);
            if (command != null)
            {
                command.ClickAction?.Invoke(command);
                command.ClickHandler?.Invoke(command, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clicking the tab that is already checked does nothing and raises no events.
        /// </summary>
        private void TabItem_Click(object sender, EventArgs e)
        {
            // Set first so the CheckedChanged events raised by the writes below are ignored.
            STATE_tabClicked = true;
            var tabButton = sender as ToolStripButton;
            // This branch checks the clicked tab, unchecks every other tab, records the index and
            // raises both events.
            if (!tabButton.Checked)
            {
                tabButton.Checked = true;
                foreach (var btn in tabItems)
                {
                    // Other tabs are set unchecked without first testing their state.
                    if (btn != tabButton)
                        btn.Checked = false;
                }
                // Index of the clicked tab within tabItems.
                selectedTabIndex = tabItems.IndexOf(tabButton);
                OnSelectedTabIndexChanged(EventArgs.Empty);
                OnSelectedTabItemChanged(EventArgs.Empty);
            }
            STATE_tabClicked = false;
        }
        /// <summary>
        /// Handles Checked changes made from outside the controller, such as code setting a tab's
        /// Checked directly: the sender becomes the selected tab and every other tab is unchecked.
        /// </summary>
        private void TabItem_CheckedChanged(object sender, EventArgs e)
        {
            // Returns for changes caused by TabItem_Click, the setters or this handler's own
            // unchecking.
            if (STATE_tabClicked || STATE_disabledCheckedEvents)
                return;

            // Set so the unchecks below do not re-enter this handler for each tab.
            STATE_disabledCheckedEvents = true;
            var tabButton = sender as ToolStripButton;
            foreach (var btn in tabItems)
            {
                if (btn != tabButton)
                    btn.Checked = false;
            }
            // Index within tabItems, taken from the tab that raised the event.
            selectedTabIndex = tabItems.IndexOf(tabButton);
            OnSelectedTabIndexChanged(EventArgs.Empty);
            OnSelectedTabItemChanged(EventArgs.Empty);
            STATE_disabledCheckedEvents = false;
        }

        private void TabItem_AvailableChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps a separator next to a tab in step with the tab's visibility: the one directly
        /// before it is preferred, otherwise the one directly after. For strip items [Sep, TabA,
        /// Sep, TabB], hiding TabA hides only the first separator.
        /// </summary>
        private void TabItem_VisibleChanged(object sender, EventArgs e)
        {
            var tabButton = sender as ToolStripButton;
            // Position in the whole strip, since separators are looked up by their neighbours
            // there, not in tabItems.
            int toolStripBtnIndex = toolStrip.Items.IndexOf(tabButton);
            if (toolStripBtnIndex != -1)
            {
                int separatorIndex = -1;
                // A separator before the tab is tried first; the one after is used only when no
                // separator precedes it.
                if (toolStripBtnIndex > 0 && toolStrip.Items[toolStripBtnIndex - 1] is ToolStripSeparator)
                    separatorIndex = toolStripBtnIndex - 1;
                else if (toolStripBtnIndex + 1 < toolStrip.Items.Count &&
                    toolStrip.Items[toolStripBtnIndex + 1] is ToolStripSeparator)
                    separatorIndex = toolStripBtnIndex + 1;
                // A tab with no adjacent separator changes only its own visibility.
                if (separatorIndex != -1)
                    toolStrip.Items[separatorIndex].Visible = tabButton.Visible;

                // Any tab visibility change alters how much width is left for stretch items.
                UpdateStretchItems();
            }
        }

        /// <summary>
        /// A text change can change the tab's width, so the layout is recomputed.
        /// </summary>
        private void TabItem_TextChanged(object sender, EventArgs e)
        {
            UpdateStretchItems();
        }

        /// <summary>
        /// The close item's width is reserved only while it is Available, so showing or hiding it
        /// changes the spare width.
        /// </summary>
        private void CloseItem_VisibleChanged(object sender, EventArgs e)
        {
            UpdateStretchItems();
        }

        /// <summary>
        /// Layout runs immediately, then once more after 250 milliseconds through an EventDelayer.
        /// </summary>
        private void ToolStrip_Resize(object sender, EventArgs e)
        {
            UpdateStretchItems();
            // A new EventDelayer is created for every resize event.
            new Sims4TrayImporter.Controls.EventDelayer().DelayEvent(250,
                () => UpdateStretchItems());
        }

        /// <summary>
        /// Updates the shared split-button state from the pointer position on every mouse move over
        /// a tracked split button.
        /// </summary>
        private void Item_MouseMove(object sender, MouseEventArgs e)
        {
            SetSplitButtonState(sender as ToolStripSplitButton, e.Location);
        }

        /// <summary>
        /// Entering or leaving any tracked split button resets the state to normal.
        /// </summary>
        private void Item_MouseReset(object sender, EventArgs e)
        {
            splitButtonState = 0;
        }

        /// <summary>
        /// Works out 0 (not hovered), 1 (hovered on the main part) or 2 (hovered on the arrow part)
        /// and invalidates the button only when the state changes, so plain mouse movement does not
        /// repaint it.
        /// </summary>
        private void SetSplitButtonState(ToolStripSplitButton splitButton, Point mousePosition, bool refresh = true)
        {
            var buttonBounds = splitButton.Bounds;
            // Moved to the origin because mouse positions in item mouse events are relative to the
            // item.
            buttonBounds.Offset(-buttonBounds.X, -buttonBounds.Y);
            int newState = 0;
            // Only a selected (hovered) button can be in state 1 or 2.
            if (splitButton.Selected)
            {
                var dropDownBounds = buttonBounds;
                // The test rectangle starts at the arrow part's left edge and extends by the whole
                // button width, so any point right of that edge falls inside it.
                dropDownBounds.Offset(splitButton.DropDownButtonBounds.Location);
                // The button's own DropDownButtonSelected must also agree before state 2 is
                // chosen.
                if (splitButton.DropDownButtonSelected && dropDownBounds.Contains(mousePosition))
                    newState = 2;
                else
                    newState = 1;
            }
            else
            {
                newState = 0;
            }

            // A repeated state causes no write and no invalidation.
            if (splitButtonState != newState)
            {
                splitButtonState = newState;
                if (refresh)
                    splitButton.Invalidate();
            }
        }

        /// <summary>
        /// Hides right-hand items from the last one backwards until the rest fit, then shares the
        /// width left over evenly among the STRETCH items. Does nothing when there are no stretch
        /// items. Without an overflow button its width counts as zero.
        /// </summary>
        private void UpdateStretchItems()
        {
            // The null-conditional comparison skips the whole layout both before the lists exist
            // and after Dispose has nulled them.
            if (stretchItems?.Count > 0)
            {
                // Width available for items inside the strip's horizontal padding.
                int aw = toolStrip.Width - toolStrip.Padding.Horizontal;

                // leftWidth and rightWidth hold item counts, used as loop bounds.
                int leftWidth = leftItems.Count;
                int rightWidth = rightItems.Count;

                int fw = 0;

                // fw is the total width of Available left items, margins included.
                for (int i = 0; i < leftWidth; i++)
                {
                    if (leftItems[i].Available)
                        fw += leftItems[i].Width + leftItems[i].Margin.Horizontal;
                }
                // tw counts every right-hand item, hidden or not, so items hidden earlier are
                // shown again once the strip is wide enough.
                int tw = 0;
                for (int i = 0; i < rightWidth; i++)
                    tw += rightItems[i].Width + rightItems[i].Margin.Horizontal;
                // The close item's width is added only while it is Available.
                if (closeItem != null && closeItem.Available)
                {
                    if(closeItem.Available)
                        tw += closeItem.Width + closeItem.Margin.Horizontal;
                }

                // Read once, so every test below uses the same button.
                var overflowBtn = OverflowButton;
                // ow is the overflow button's width plus margins, or 0 when there is no overflow
                // button.
                var ow = overflowBtn != null ? overflowBtn.Width + overflowBtn.Margin.Horizontal : 0;
                int overFlowIndex = -1;
                // Drops right-hand items from the last one backwards until the rest fit. For
                // example, with aw 500, fw 200, three right items of 60 and ow 30, nothing is
                // dropped; with aw 350 the first test 380 > 350 drops the last item (tw 120), and
                // the next test 200 + 120 + 30 = 350 fits and stops.
                for (int i = rightWidth - 1; i >= 0; i--)
                {
                    // Once an item has been dropped, or when the OVERFLOWMENU button is always
                    // shown, the overflow button's width has to fit as well.
                    if (overFlowIndex != -1 || overflowMenuItem == overflowBtn)
                    {
                        if (fw + tw + ow <= aw)
                            break;
                    }
                    else if (fw + tw <= aw)
                        break;
                    // Only the item's Width is subtracted here; its margin stays in tw.
                    tw -= rightItems[i].Width;
                    overFlowIndex = i;
                }

                // Items from overFlowIndex onwards are hidden and the rest shown; with
                // overFlowIndex -1 every right-hand item is shown.
                for (int i = 0; i < rightWidth; i++)
                {
                    // Visible is written only when Available differs, which avoids needless layout
                    // events.
                    bool rv = overFlowIndex == -1 || i < overFlowIndex;
                    if (rightItems[i].Available != rv)
                        rightItems[i].Visible = rv;
                }

                // The overflow button is shown when something was dropped or when it is the
                // OVERFLOWMENU button.
                bool overflowAvailable = overflowMenuItem == overflowBtn || overFlowIndex != -1;
                if (overflowAvailable)
                    tw += ow;
                // The width left for stretch items, clamped at zero when the fixed items already
                // fill the strip.
                int prefWidth = aw - fw - tw;
                if (prefWidth < 0)
                    prefWidth = 0;

                // sic is at least 1 here because of the check at the top of the method.
                int sic = stretchItems.Count;
                int li = sic - 1;

                // Integer share per stretch item; the last item takes the remainder. For example
                // 101 pixels over 3 items gives 33, 33 and 35.
                int iw = prefWidth / sic;

                // Overflow button visibility is changed only when it differs from the computed
                // value.
                if (overflowBtn != null && overflowBtn.Visible != overflowAvailable)
                    overflowBtn.Visible = overflowAvailable;

                // Each stretch item also gets the strip's full inner height minus its own vertical
                // margin.
                for (int i = 0; i < sic; i++)
                {
                    // The last item absorbs the rounding loss: 101 - 33 * 3 = 2 is added to its
                    // 33.
                    if (i == li)
                        iw += prefWidth - (iw * sic);
                    stretchItems[i].Size = new System.Drawing.Size(iw,
                        toolStrip.Height - toolStrip.Padding.Vertical - stretchItems[i].Margin.Vertical);
                }
            }
        }

        /// <summary>
        /// Wrapper around GetTagNameSPAN.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string GetTagName(string tag) => GetTagNameSPAN(tag);

        /// <summary>
        /// Returns the value of the first "name:" token that starts the tag or follows a '|', up to
        /// the next '|'. "T|name:home|R" gives "home", "xname:a|name:b" gives "b", and a null tag,
        /// a missing token or a bare "name:" give "".
        /// </summary>
        public string GetTagNameSPAN(string tag)
        {
            if (tag?.Length > 0)
            {
                var tagname = TAGNAME.AsSpan();
                var tagspan = tag.AsSpan();
                while (true)
                {
                    // The prefix is matched ignoring case, so "Name:home" is found too.
                    int startIndex = tagspan.IndexOf(tagname, StringComparison.InvariantCultureIgnoreCase);
                    if (startIndex == -1)
                        break;
                    // A match inside another token (not at the start and not after '|') is
                    // skipped.
                    if (startIndex == 0 || tagspan[startIndex - 1] == '|')
                    {
                        // Everything after the prefix; the value ends at the next '|' or at the
                        // end of the tag.
                        tagspan = tagspan.Slice(startIndex + TAGNAME.Length);
                        startIndex = tagspan.IndexOf('|');
                        if (startIndex == -1)
                            startIndex = tagspan.Length;
                        // An empty value, as in "name:|T", gives "".
                        if (startIndex <= 0)
                            return "";
                        return tagspan.Slice(0, startIndex).ToString();
                    }
                    // After a skipped match, the search resumes at the token following the next
                    // '|'; with no further '|' it stops.
                    tagspan = tagspan.Slice(startIndex + TAGNAME.Length);

                    // IndexOf gives -1 when there is no further '|', so the + 1 turns that case
                    // into 0, the stop condition below.
                    startIndex = tagspan.IndexOf('|') + 1;
                    if (startIndex == 0)
                        break;
                    tagspan = tagspan.Slice(startIndex);
                }
            }
            return "";
        }

        /// <summary>
        /// Tests whether the first "name:" token at a token start holds exactly value; the prefix
        /// is matched ignoring case but the value is compared ordinally, so "name:Home" does not
        /// match "home". A null or empty tag or value gives false.
        /// </summary>
        public bool HasTagOfNameSPAN(string tag, string value)
        {
            if (tag?.Length > 0 && value?.Length > 0)
            {
                var tagname = TAGNAME.AsSpan();
                var valuespan = value.AsSpan();
                var tagspan = tag.AsSpan();
                while (true)
                {
                    // The search and skip steps are the same as in GetTagNameSPAN.
                    int startIndex = tagspan.IndexOf(tagname, StringComparison.InvariantCultureIgnoreCase);
                    if (startIndex == -1)
                        break;
                    if (startIndex == 0 || tagspan[startIndex - 1] == '|')
                    {
                        tagspan = tagspan.Slice(startIndex + TAGNAME.Length);
                        startIndex = tagspan.IndexOf('|');
                        if (startIndex == -1)
                            startIndex = tagspan.Length;

                        // An empty name never matches, and only the first name token found at a
                        // token start is compared.
                        return startIndex > 0 && tagspan.Slice(0, startIndex).SequenceEqual(valuespan);
                    }
                    tagspan = tagspan.Slice(startIndex + TAGNAME.Length);
                    startIndex = tagspan.IndexOf('|') + 1;
                    if (startIndex == 0)
                        break;
                    tagspan = tagspan.Slice(startIndex);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first tab, in tab order, whose "name:" value equals name ignoring case; null
        /// or blank names and unknown names give null.
        /// </summary>
        public ToolStripButton GetTabItem(string name)
        {
            if (!string.IsNullOrWhiteSpace(name))
            {
                foreach (var btn in tabItems)
                {
                    // GetTagName never returns null, so Equals is safe even for tabs without a
                    // name.
                    if (GetTagName(btn.Tag as string).Equals(name,
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        return btn;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Position within TabItems, the same index space as SelectedTabIndex; -1 when no tab has
        /// that name.
        /// </summary>
        public int IndexOfTabItem(string name)
        {
            var item = GetTabItem(name);
            if (item != null)
                return tabItems.IndexOf(item);
            return -1;
        }

        /// <summary>
        /// Selects a tab by its "name:" value; an unknown name leaves the selection as it is, and
        /// an already checked tab raises no events.
        /// </summary>
        public void SetSelectedTabItem(string name)
        {
            var item = GetTabItem(name);
            if (item != null)
                SelectedTabItem = item;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool ItemHasTag(ToolStripItem item, string tagName) => ItemHasTagSPAN(item, tagName);

        /// <summary>
        /// Tests whether tagName appears in the item's tag as a token starting at the tag's start
        /// or after '|', compared ordinally and case-sensitively; "T|BTN" contains "BTN", while in
        /// "XBTN" the match does not start a token. A null or empty tagName gives false.
        /// </summary>
        public bool ItemHasTagSPAN(ToolStripItem item, string tagName)
        {
            if (tagName?.Length > 0)
            {
                // A null or non-string Tag is treated as empty and gives false.
                var tagspan = (item.Tag as string ?? "").AsSpan();
                if (tagspan.Length > 0)
                {
                    var tagnamespan = tagName.AsSpan();
                    while (true)
                    {
                        // Ordinal search, unlike the case-insensitive search for the "name:"
                        // prefix.
                        int startIndex = tagspan.IndexOf(tagnamespan);
                        if (startIndex == -1)
                            break;
                        // Only a match at the tag's start or right after '|' is compared as a
                        // whole token.
                        if (startIndex == 0 || tagspan[startIndex - 1] == '|')
                        {
                            tagspan = tagspan.Slice(startIndex);
                            startIndex = tagspan.IndexOf('|');
                            if (startIndex == -1)
                                startIndex = tagspan.Length;

                            // The token runs up to the next '|', so it must have exactly the
                            // length of tagName to match.
                            return startIndex > 0 && tagspan.Slice(0, startIndex).SequenceEqual(tagnamespan);
                        }

                        // A match inside another token is skipped, and the search resumes after
                        // the next '|'.
                        tagspan = tagspan.Slice(startIndex + tagnamespan.Length);

                        startIndex = tagspan.IndexOf('|') + 1;
                        if (startIndex == 0)
                            break;
                        tagspan = tagspan.Slice(startIndex);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// One bit per tag word, so ParseTags can combine several words for one item.
        /// </summary>
        [Flags]
        enum ItemTags
        {
            None = 0,

            Left = 1,
            Right = 2,
            Fixed = 4,
            Stretch = 8,
            Hide = 16,

            Tab = 32,

            CloseButton = 64,
            Overflow = 128,
            OverflowMenu = 256,
        }

        /// <summary>
        /// Draws items according to their type and to the tag words CLOSE, BTN and OVERFLOW, which
        /// it reads through its own HasTag instead of the controller's lists.
        /// </summary>
        class TabStripRenderer : ToolStripRenderer
        {
            /// <summary>
            /// Accent colour used for the tab underline, split-button underlines and the fill
            /// behind checked or hovered BTN items.
            /// </summary>
            Color buttonBorderColor;
            public TabStripRenderer()
            {
                // Fixed accent colour, set once per renderer.
                buttonBorderColor = Color.FromArgb(0, 148, 255);
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public bool HasTag(ToolStripItem item, string tagName) => HasTagSPAN(item, tagName);

            /// <summary>
            /// Same whole-token, case-sensitive test as the controller's ItemHasTagSPAN.
            /// </summary>
            public bool HasTagSPAN(ToolStripItem item, string tagName)
            {
                if (tagName?.Length > 0)
                {
                    var tagspan = (item.Tag as string ?? "").AsSpan();
                    if (tagspan.Length > 0)
                    {
                        var tagnamespan = tagName.AsSpan();
                        while (true)
                        {
                            int startIndex = tagspan.IndexOf(tagnamespan);
                            if (startIndex == -1)
                                break;
                            if (startIndex == 0 || tagspan[startIndex - 1] == '|')
                            {
                                tagspan = tagspan.Slice(startIndex);
                                startIndex = tagspan.IndexOf('|');
                                if (startIndex == -1)
                                    startIndex = tagspan.Length;

                                return startIndex > 0 && tagspan.Slice(0, startIndex).SequenceEqual(tagnamespan);
                            }

                            tagspan = tagspan.Slice(startIndex + tagnamespan.Length);

                            startIndex = tagspan.IndexOf('|') + 1;
                            if (startIndex == 0)
                                break;
                            tagspan = tagspan.Slice(startIndex);
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Maps each colour channel c to 1 - c and leaves alpha unchanged, so images drawn with
            /// it come out inverted; a new matrix is built on each access.
            /// </summary>
            ColorMatrix NegativeColors => new ColorMatrix(
                new[]
                {
                        new[] { -1f,  0f,  0f,  0f, 0f },
                        new[] {  0f, -1f,  0f,  0f, 0f },
                        new[] {  0f,  0f, -1f,  0f, 0f },
                        new[] {  0f,  0f,  0f,  1f, 0f },
                        new[] {  1f,  1f,  1f,  0f, 1f }
                });
            /// <summary>
            /// Cached reflection lookup of ToolStripMenuItem's CheckedImage property; when it is
            /// not found the overflow drop-down draws no check image.
            /// </summary>
            private PropertyInfo _checkedImageProp;
            /// <summary>
            /// Three paths: TabStripButtonBase items get a rounded fill chosen by state,
            /// TabStripCheckButton items get no background, and other buttons are styled by their
            /// CLOSE and BTN tags, with a tab underline when checked or hovered.
            /// </summary>
            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                if (e.Item is TabStripButtonBase btn)
                {
                    // The Graphics modes are saved so they can be restored after the try, even
                    // when drawing throws and the exception is swallowed.
                    var gfx_sm = e.Graphics.SmoothingMode;
                    var gfx_po = e.Graphics.PixelOffsetMode;

                    try
                    {
                        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                        e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                        Color backColor;
                        // Priority: disabled, then hovered (pressed or hot), then pressed,
                        // otherwise the button's own BackColor.
                        if (!btn.Enabled)
                            backColor = ControlColors.CommandDisabled;
                        else if (btn.Selected)
                        {
                            if (btn.Pressed)
                                backColor = ControlColors.CommandPressed;
                            else
                                backColor = ControlColors.CommandHot;
                        }
                        else if (btn.Pressed)
                            backColor = ControlColors.CommandPressed;
                        else
                            backColor = btn.BackColor;

                        // Rectangle in item coordinates covering the whole button.
                        var rect = new Rectangle(0, 0, btn.Width, btn.Height);
                        // A pressed button's shape shrinks by one pixel on every side.
                        if (btn.Pressed)
                        {
                            rect.Inflate(-1, -1);
                        }
                        // No fill when the colour matches the strip's background, since it would
                        // not show.
                        if (backColor != e.ToolStrip.BackColor)
                        {
                            using (SolidBrush br = new SolidBrush(backColor))
                                GraphicsPathUtils.FillRoundedRectangle(e.Graphics, br, rect, 5);
                        }

                        // A resting button whose colour matches the strip gets a rounded
                        // ControlDark outline instead of a fill.
                        if (!btn.Pressed && !btn.Selected && backColor == e.ToolStrip.BackColor)
                        {
                            // The outline is drawn with the pixel offset mode that was in effect
                            // before this method.
                            e.Graphics.PixelOffsetMode = gfx_po;
                            using (Pen pen = new Pen(SystemColors.ControlDark))
                                GraphicsPathUtils.DrawRoundedRectangle(e.Graphics, pen, rect, 5, true);
                        }

                    }
                    catch { }

                    e.Graphics.SmoothingMode = gfx_sm;
                    e.Graphics.PixelOffsetMode = gfx_po;
                    return;
                }
                else if (e.Item is TabStripCheckButton)
                {
                    return;
                }

                // Other items are styled through their tag words.
                bool isClose = HasTag(e.Item, "CLOSE");
                bool isBtn = HasTag(e.Item, "BTN");
                Color bc = e.Item.BackColor;

                // CLOSE items: dark gray while pressed, IndianRed while hovered, otherwise their
                // own BackColor.
                if (isClose)
                {
                    if (e.Item.Pressed)
                        bc = Color.DarkGray;
                    else if (e.Item.Selected)
                        bc = Color.IndianRed;
                }
                else if (isBtn)
                {
                    // BTN items: the accent fill when checked or hovered.
                    if ((e.Item as ToolStripButton).Checked || e.Item.Selected)
                        bc = buttonBorderColor;
                    else
                    {
                        // A resting BTN item whose colour matches the strip is filled WhiteSmoke
                        // so it stands out from the strip.
                        if (bc == e.ToolStrip.BackColor)
                            bc = Color.WhiteSmoke;
                    }
                }

                // Fully transparent colours and colours equal to the strip background are not
                // painted.
                if (bc != e.ToolStrip.BackColor && bc.A > 0)
                {
                    using (SolidBrush br = new SolidBrush(bc))
                        e.Graphics.FillRectangle(br, 0, 0, e.Item.Width, e.Item.Height);
                }
                // Non-CLOSE, non-BTN items that are checked or hovered get a 3-pixel accent
                // underline, centred 2 pixels above the bottom edge.
                if (!isClose)
                {
                    if ((e.Item as ToolStripButton).Checked || e.Item.Selected)
                    {
                        if (!isBtn)
                        {
                            using (Pen pen = new Pen(buttonBorderColor, 3))
                            {
                                e.Graphics.DrawLine(pen,
                                    new Point(0, e.Item.Height - 2),
                                    new Point(e.Item.Width, e.Item.Height - 2));
                            }
                        }
                    }
                }


            }
            /// <summary>
            /// Drop-down buttons get no fill, only the accent underline while hovered or pressed.
            /// </summary>
            protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
            {
                if (e.Item.Selected || e.Item.Pressed)
                {
                    using (Pen pen = new Pen(buttonBorderColor, 3))
                    {
                        e.Graphics.DrawLine(pen,
                            new Point(0, e.Item.Height - 2),
                            new Point(e.Item.Width, e.Item.Height - 2));
                    }
                }
            }
            /// <summary>
            /// While hovered or pressed, the active part of a split button gets the full accent
            /// underline and the other part a translucent one (alpha 80); the chevron in the arrow
            /// part is drawn in every state.
            /// </summary>
            protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
            {
                var btn = e.Item as ToolStripSplitButton;
                if (e.Item.Selected || e.Item.Pressed)
                {
                    Rectangle selRect, selRect2;
                    // While the arrow part is pressed it is always treated as the active part.
                    if (btn.DropDownButtonPressed)
                    {
                        selRect = btn.DropDownButtonBounds;
                        selRect2 = btn.ButtonBounds;
                    }
                    else
                    {
                        // Pointer position in the parent strip's coordinates, matching
                        // e.Item.Bounds.
                        var mousePt = e.Item.GetCurrentParent().PointToClient(Control.MousePosition);
                        var dropDownArea = e.Item.Bounds;
                        dropDownArea.Offset(btn.DropDownButtonBounds.Location);
                        // The test rectangle starts at the arrow part's left edge in parent
                        // coordinates, so the arrow part is active only when the button reports it
                        // selected and the pointer is right of that edge.
                        if (btn.DropDownButtonSelected && dropDownArea.Contains(mousePt))
                        {
                            selRect = btn.DropDownButtonBounds;
                            selRect2 = btn.ButtonBounds;
                        }
                        else
                        {
                            selRect = btn.ButtonBounds;
                            selRect2 = btn.DropDownButtonBounds;
                        }
                    }
                    // Both underlines sit 2 pixels above the bottom of their part.
                    using (Pen pen = new Pen(buttonBorderColor, 3))
                    {
                        e.Graphics.DrawLine(pen,
                            new Point(selRect.X, selRect.Bottom - 2),
                            new Point(selRect.Right, selRect.Bottom - 2));
                    }
                    // Same accent colour at alpha 80 for the inactive part.
                    using (Pen pen = new Pen(Color.FromArgb(80, buttonBorderColor), 3))
                    {
                        e.Graphics.DrawLine(pen,
                            new Point(selRect2.X, selRect2.Bottom - 2),
                            new Point(selRect2.Right, selRect2.Bottom - 2));
                    }
                }

                // Chevron geometry: with a 16-pixel arrow part and a 32-pixel-high button,
                // iconSize is (16 - 8) / 2 = 4, ys is (32 - 8 - 4) / 2 + 4 = 14, and the two lines
                // meet 4 pixels right of xs and 4 pixels below ys.
                var splitRect = btn.DropDownButtonBounds;
                // Half the arrow part's width after 4 pixels of inset on each side.
                var iconSize = (splitRect.Width - 8) / 2;
                // xs is 4 pixels in from the arrow part's left edge; ys centres the chevron
                // vertically.
                int xs = splitRect.X + 4, ys = (btn.Height - 8 - iconSize) / 2 + 4;
                int xe = xs + iconSize, ye = ys + iconSize;
                var xe2 = xe + iconSize;

                // Disabled items use a ColorMixer.Mix of their back and fore colours instead of
                // the fore colour.
                using (Pen pen = new Pen(e.Item.Enabled ? e.Item.ForeColor : ColorMixer.Mix(e.Item.BackColor, e.Item.ForeColor, 0.25f), 1.5f))
                {
                    // Each stroke is drawn twice, once antialiased and once with default
                    // smoothing; SmoothingMode is left at Default afterwards.
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.DrawLine(pen, xs, ys, xe, ye);
                    e.Graphics.DrawLine(pen, xe2, ys, xe, ye);

                    e.Graphics.SmoothingMode = SmoothingMode.Default;
                    e.Graphics.DrawLine(pen, xs, ys, xe, ye);
                    e.Graphics.DrawLine(pen, xe2, ys, xe, ye);
                }
            }
            /// <summary>
            /// Hovered menu items get a fill derived from their BackColor; inside an
            /// OverflowDropDown, menu items also get a drawn check image and, when they have
            /// children, a right-pointing chevron, and the base drawing runs last.
            /// </summary>
            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                // Only hovered items get the custom fill.
                if (e.Item.Selected)
                {
                    var bgColor = e.Item.BackColor;

                    // Color.FromArgb(ToArgb()) turns a named or system colour into a plain ARGB
                    // colour with the same components before ControlPaint.Dark shades it.
                    using (SolidBrush br =
                        new SolidBrush(ControlPaint.Dark(Color.FromArgb(bgColor.ToArgb()), -0.33f)))
                        e.Graphics.FillRectangle(br, 0, 0, e.Item.Width, e.Item.Height);
                }

                // The remaining drawing applies only to menu items placed in the overflow
                // drop-down.
                if (e.Item is ToolStripMenuItem menuitem)
                {
                    // Menu items elsewhere get only the hover fill and the base drawing.
                    if (menuitem.GetCurrentParent() is OverflowDropDown)
                    {
                        if (menuitem.Checked)
                        {
                            try
                            {
                                // The reflection lookup runs until it first succeeds and is cached
                                // afterwards; any failure is swallowed and no check is drawn.
                                if (_checkedImageProp == null)
                                    _checkedImageProp = typeof(ToolStripMenuItem).GetProperty("CheckedImage",
                                        BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                                var image = _checkedImageProp?.GetValue(menuitem, null) as Image;
                                if (image != null)
                                {
                                    // The image is drawn square, at its own height.
                                    var imageSize = image.Height;
                                    // Placed at x = 5 and centred vertically, inside the 30-pixel
                                    // left padding that AdjustOverflowItems gives text items.
                                    var imageRect = new Rectangle(5, (menuitem.Height - imageSize) / 2, imageSize, imageSize);
                                    OnRenderItemCheck(new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item,
                                        image, imageRect));
                                }
                            }
                            catch { }

                        }

                        // The chevron occupies the last 20 pixels of the item, 2 pixels in from
                        // its right edge.
                        if (menuitem.HasDropDownItems)
                        {
                            var rect = e.Item.Bounds;
                            const int arrowWidth = 20;
                            Rectangle rect1 = new Rectangle(rect.Width - arrowWidth - 2, 0, arrowWidth, rect.Height);

                            // For a 30-pixel-high item, iconSize is (30 - 14) / 2 = 8, xs sits 6
                            // pixels into the 20-pixel area and ys at 7, giving a ">" 8 pixels
                            // wide and 16 pixels tall that points at (xs + 8, 15).
                            var iconSize = (rect1.Height - 14) / 2;
                            var xs = rect1.X + (arrowWidth - 8 - iconSize) / 2 + 4;
                            var ys = rect1.Y + 7;
                            int xe = xs + iconSize, ye = ys + iconSize;
                            var ys2 = ye + iconSize;

                            // Disabled items draw the chevron in GrayText.
                            using (Pen pen = new Pen(e.Item.Enabled ? e.Item.ForeColor : SystemColors.GrayText, 1.5f))
                            {
                                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                                e.Graphics.DrawLine(pen, xs, ys, xe, ye);
                                e.Graphics.DrawLine(pen, xs, ys2, xe, ye);

                                e.Graphics.SmoothingMode = SmoothingMode.Default;
                                e.Graphics.DrawLine(pen, xs, ys, xe, ye);
                                e.Graphics.DrawLine(pen, xs, ys2, xe, ye);
                            }
                        }
                    }

                }

                base.OnRenderMenuItemBackground(e);
            }


            /// <summary>
            /// In a horizontal strip the separator is a vertical line centred between its left and
            /// right padding; in a vertical strip it is a horizontal line at the top padding; in a
            /// drop-down it is a horizontal line at mid-height, inset 6 pixels beyond the padding
            /// on each side.
            /// </summary>
            protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
            {
                Point[] points = new Point[2];
                // The drop-down case is handled separately, whatever the orientation.
                if (!e.ToolStrip.IsDropDown)
                {
                    if (e.ToolStrip.Orientation == Orientation.Horizontal)
                    {
                        // Centre between the padding edges; for example a 10-pixel item with 2
                        // pixels of padding on each side gives x = 2 + 6 / 2 = 5.
                        var start = e.Item.Padding.Left;
                        var finish = e.Item.Padding.Right;
                        var center = start + (e.Item.Width - start - finish) / 2;
                        points[0] = new Point(center, e.Item.Padding.Top + 1);
                        points[1] = new Point(center, e.Item.Height - e.Item.Padding.Bottom - 1);
                    }
                    else
                    {
                        points[0] = new Point(e.Item.Padding.Left, e.Item.Padding.Top);
                        points[1] = new Point(e.Item.Width - e.Item.Padding.Right, e.Item.Padding.Top);
                    }
                }
                else
                {
                    // Drop-down separators are centred on the item's height, which
                    // AdjustOverflowItems sets to 7 in the overflow drop-down.
                    points[0] = new Point(e.Item.Padding.Left + 6, e.Item.Height / 2);
                    points[1] = new Point(e.Item.Width - e.Item.Padding.Right - 6, e.Item.Height / 2);
                }
                {
                    // The line colour is derived from the strip's background colour.
                    var backColor = e.ToolStrip.BackColor;

                    // Same shading as the menu hover fill, applied to the strip background.
                    using (Pen pen = new Pen(ControlPaint.Dark(Color.FromArgb(backColor.ToArgb()), -0.33f)))
                    {
                        e.Graphics.DrawLine(pen, points[0], points[1]);
                    }
                }
            }
            /// <summary>
            /// An OVERFLOW-tagged item shows three vertical dots instead of an arrow; other
            /// drop-down buttons show no arrow, menu items with children get a chevron, and
            /// everything else gets the base arrow.
            /// </summary>
            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
            {
                // Only the OVERFLOW tag word selects the dots.
                if (HasTag(e.Item, "OVERFLOW"))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    // Dot diameter is the content width minus 8; for a 20-pixel item with 4 pixels
                    // of horizontal padding that is 8.
                    int ellipseSize = e.Item.Width - e.Item.Padding.Horizontal - 8;
                    // Gap between dots from the spare height; a 32-pixel item with 8-pixel dots
                    // gives (32 - 8 - 24) / 3 = 0, placing the dots at y 4, 12 and 20.
                    int ellipseOffset = (e.Item.Height - 8 - (ellipseSize * 3)) / 3;
                    // The dots are centred horizontally, starting 4 pixels from the top.
                    Rectangle rect = new Rectangle((e.Item.Width - ellipseSize) / 2, 4, ellipseSize, ellipseSize);

                    for (int i = 0; i < 3; i++)
                    {
                        e.Graphics.FillEllipse(SystemBrushes.GrayText, rect);
                        rect.Y += ellipseOffset + ellipseSize;
                    }

                    e.Graphics.SmoothingMode = SmoothingMode.Default;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;
                }
                else
                {
                    // The empty branch leaves ToolStripDropDownButton items without an arrow.
                    if (e.Item is ToolStripDropDownButton)
                    {
                    }
                    else if (e.Item is ToolStripMenuItem menuitem)
                    {
                        if (menuitem.HasDropDownItems)
                        {
                            // The arrow rectangle is enlarged by 2 pixels on each side before the
                            // chevron is laid out, using the same arithmetic as in
                            // OnRenderMenuItemBackground.
                            var rect = e.ArrowRectangle;
                            rect.Inflate(2, 2);
                            var rectWidth = rect.Width;

                            var iconSize = (rect.Height - 14) / 2;
                            var xs = rect.X + (rectWidth - 8 - iconSize) / 2 + 4;
                            var ys = rect.Y + 7;
                            int xe = xs + iconSize, ye = ys + iconSize;
                            var ys2 = ye + iconSize;

                            using (Pen pen = new Pen(menuitem.Enabled ? e.Item.ForeColor : SystemColors.GrayText, 1.5f))
                            {
                                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                                e.Graphics.DrawLine(pen, xs, ys, xe, ye);
                                e.Graphics.DrawLine(pen, xs, ys2, xe, ye);

                                e.Graphics.SmoothingMode = SmoothingMode.Default;
                                e.Graphics.DrawLine(pen, xs, ys, xe, ye);
                                e.Graphics.DrawLine(pen, xs, ys2, xe, ye);
                            }
                        }
                    }
                    else
                    {
                        base.OnRenderArrow(e);
                    }
                }
            }
            /// <summary>
            /// Moves the check image 3 pixels right and 1 pixel down before the base drawing; the
            /// overflow drop-down's own check drawing also passes through here.
            /// </summary>
            protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
            {
                Rectangle imageRectangle = e.ImageRectangle;
                imageRectangle.X += 3;
                imageRectangle.Y += 1;
                base.OnRenderItemCheck(new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, e.Image, imageRectangle));
            }

            /// <summary>
            /// A hovered CLOSE item's image is drawn inverted through NegativeColors; other images
            /// use the base drawing. SmoothingMode and PixelOffsetMode are left at Default
            /// afterwards.
            /// </summary>
            protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
            {
                if (e.Image != null)
                {
                    // Only the CLOSE tag word selects the inverted image.
                    bool notBtnEnabled = HasTag(e.Item, "CLOSE");

                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    if (notBtnEnabled && e.Item.Selected)
                    {
                        using (ImageAttributes imageAttributes = new ImageAttributes())
                        {
                            var size = e.Image.Size;
                            imageAttributes.SetColorMatrix(NegativeColors);

                            e.Graphics.DrawImage(e.Image, e.ImageRectangle, 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, imageAttributes);
                        }
                    }
                    else if(e.Item.Pressed)
                    {
                        // The pressed case draws through a fresh argument object built from the
                        // same values.
                        var args = new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, e.Image, e.ImageRectangle);
                        base.OnRenderItemImage(args);
                    }
                    else
                        base.OnRenderItemImage(e);

                    // Modes are reset to Default, not to the values they had before this method.
                    e.Graphics.SmoothingMode = SmoothingMode.Default;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;
                }
            }

            /// <summary>
            /// Menu items take their parent's ForeColor; in the overflow drop-down their text
            /// starts at Padding.Left and the shortcut is drawn in GrayText in a right-hand column.
            /// Check buttons get a drawn box with the text shifted right, secondary and hovered BTN
            /// items get special text colours, and the final base call is skipped for menu items,
            /// which were drawn in their own branch.
            /// </summary>
            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                var overflowMenuTextItem = e.Item as ToolStripMenuItem;
                if (overflowMenuTextItem != null)
                {
                    // The text colour follows the parent drop-down or strip rather than the item.
                    e.TextColor = overflowMenuTextItem.GetCurrentParent().ForeColor;

                    var textRect = e.TextRectangle;
                    // Only the overflow drop-down moves the text; other menus keep the default
                    // text rectangle.
                    if(e.ToolStrip is OverflowDropDown)
                    {
                        var r = textRect;
                        // Sets the text's X to Padding.Left and keeps the width, so the text
                        // starts 30 pixels in, after the check image.
                        r.X += overflowMenuTextItem.Padding.Left - r.X;
                        e.TextRectangle = r;
                    }
                    base.OnRenderItemText(e);

                    // The shortcut column is drawn only for display strings; ShortcutKeys alone
                    // draw nothing here.
                    if (e.ToolStrip is OverflowDropDown && 
                        !string.IsNullOrWhiteSpace(overflowMenuTextItem.ShortcutKeyDisplayString))
                    {
                        // The shortcut column uses GrayText instead of the item's text colour.
                        e.TextColor = SystemColors.GrayText;

                        var shortcutRect = textRect;
                        // Column width is Padding.Right minus Padding.Left; with paddings 30 and
                        // 110 it is 80 pixels.
                        var p = e.Item.Padding.Right - e.Item.Padding.Left;
                        // The column ends at the item's right edge.
                        shortcutRect.X = e.Item.Width - p;
                        shortcutRect.Width = p;

                        e.TextRectangle = shortcutRect;

                        e.Text = overflowMenuTextItem.ShortcutKeyDisplayString;

                        base.OnRenderItemText(e);
                    }
                }
                else if (e.Item is TabStripCheckButton btn)
                {
                    // Check buttons: a 16-pixel box (14 while pressed, shifted 1 pixel right),
                    // filled and ticked when checked, outlined otherwise; the text is then moved
                    // right past the box.
                    var r = e.TextRectangle;
                    r.Inflate(2, 2);

                    var gfx_sm = e.Graphics.SmoothingMode;
                    var gfx_po = e.Graphics.PixelOffsetMode;

                    try
                    {
                        // Pressed state picks the smaller box size and the 1-pixel shift.
                        bool pressed = e.Item.Pressed;
                        // sizeMax is 16 normally and 14 while pressed.
                        int sizeMax = pressed ? 14 : 16;
                        // The tick's points are laid out for a 14-pixel box; at 16 pixels the
                        // scale is 16 / 14, about 1.14.
                        double scale = sizeMax / 14.0;

                        int x = r.X;
                        int y = r.Y + (r.Height - sizeMax) / 2;
                        if (pressed)
                            x += 1;

                        // A pressed but unchecked box is filled too, but gets no tick.
                        var isChecked = btn.Checked || !btn.Checked && btn.Pressed;

                        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                        // The filled box uses the hot colour while hovered or pressed, the normal
                        // colour otherwise, and the disabled colour when disabled.
                        if (isChecked)
                        {
                            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                            using (SolidBrush br = new SolidBrush(
                                btn.Enabled ? (btn.Selected || btn.Pressed) ? ControlColors.CommandHot : ControlColors.CommandNormal : ControlColors.CommandDisabled))
                                GraphicsPathUtils.FillRoundedRectangle(e.Graphics, br, new Rectangle(x, y, sizeMax, sizeMax), 2);

                            if (btn.Checked)
                            {
                                // Tick points in a 14-pixel box; the repeated middle point keeps
                                // the polyline continuous through the corner.
                                Point[] points = new Point[]
                                {
                                new Point(1 + x, 7 + y),
                                new Point(6 + x, 11 + y),
                                new Point(6 + x, 11 + y),
                                new Point(12 + x, 2 + y),
                                };
                                // Points are scaled relative to the box corner; for example (12,
                                // 2) becomes (13, 2) at 16 / 14, after truncation.
                                if (scale != 1.0)
                                {
                                    for (int i = 0; i < points.Length; i++)
                                    {
                                        points[i].X = x + (int)((points[i].X - x) * scale);
                                        points[i].Y = y + (int)((points[i].Y - y) * scale);
                                    }
                                }
                                // The pen width scales with the box: 2 pixels at 14, about 2.29 at
                                // 16.
                                using (Pen pen = new Pen(SystemColors.HighlightText, (float)(2.0 * scale)))
                                    e.Graphics.DrawLines(pen, points);
                            }
                        }
                        else
                        {
                            // An unchecked box is an outline: the normal command colour while
                            // hovered, ControlDarkDark otherwise.
                            using (Pen pen = new Pen(btn.Selected ? ControlColors.CommandNormal : SystemColors.ControlDarkDark, 1.0f))
                                GraphicsPathUtils.DrawRoundedRectangle(e.Graphics, pen, new Rectangle(x, y, sizeMax, sizeMax), 2, true);
                        }

                    }
                    catch { }

                    // Restored after the try so a failed drawing does not leave the shared
                    // Graphics in high-quality modes.
                    e.Graphics.SmoothingMode = gfx_sm;
                    e.Graphics.PixelOffsetMode = gfx_po;

                    // Undoes the earlier inflation, then moves the text 20 pixels right so it
                    // clears the box.
                    r.Inflate(-2, -2);
                    r.X += 20;

                    e.TextRectangle = r;
                }
                else if (e.Item is TabStripSecondaryButton)
                {
                    // Secondary buttons switch to the command text colour while hovered or
                    // pressed.
                    if (e.Item.Pressed || e.Item.Selected)
                        e.TextColor = ControlColors.CommandText;
                }
                else if (e.Item.Selected && HasTag(e.Item, "BTN"))
                    e.TextColor = Color.White;

                // Menu items already drew their text and shortcut above; the white text for
                // hovered BTN items also lands in this call.
                if (overflowMenuTextItem == null)
                {
                    base.OnRenderItemText(e);
                }
            }
            /// <summary>
            /// Drop-downs get a one-pixel ControlDark border; the base border is drawn in every
            /// case.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                // Strips that are not drop-downs skip the custom border.
                if (e.ToolStrip is ToolStripDropDown ddButton)
                {
                    // Narrowed by one pixel so the right edge falls inside the drawing area.
                    var rect = e.AffectedBounds;
                    rect.Width -= 1;
                    var ddButtonOwnerItem = e.ToolStrip as ToolStripDropDown;
                    if (ddButtonOwnerItem != null)
                    {
                        // For drop-downs owned by drop-down items that are not menu items, such as
                        // the overflow button, the rectangle moves up one pixel; for others it is
                        // shortened by one pixel.
                        if (ddButtonOwnerItem.OwnerItem is ToolStripDropDownItem && !(ddButtonOwnerItem.OwnerItem is ToolStripMenuItem))
                            rect.Y -= 1;
                        else
                            rect.Height -= 1;
                    }

                    // Drawn before the base border so the base drawing ends up on top.
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
                }
                // Runs for every strip, after the custom border where one is drawn.
                base.OnRenderToolStripBorder(e);

            }
        }

        /// <summary>
        /// Table-layout drop-down used by the overflow button; the renderer also uses its type to
        /// apply overflow-specific drawing.
        /// </summary>
        class OverflowDropDown : ToolStripDropDown
        {
            /// <summary>
            /// Joins the given container when there is one, so it is disposed with that container.
            /// </summary>
            public OverflowDropDown(IContainer container)
            {
                if (container != null)
                    container.Add(this);

                // Table layout lets OverflowButton_DropDownOpening place items by row and column
                // through TableLayoutSettings.
                LayoutStyle = ToolStripLayoutStyle.Table;
            }

            protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); }
        }



        #region IDisposable

        /// <summary>
        /// Guards against a second disposal.
        /// </summary>
        bool disposedValue;

        /// <summary>
        /// After disposal the controller is unusable: the lists and the strip reference are null.
        /// Repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Reset only when disposing explicitly.
                    selectedTabIndex = -1;
                    // Resizing the strip no longer reaches UpdateStretchItems.
                    toolStrip.Resize -= ToolStrip_Resize;
                }

                // The list references are dropped whether or not disposing is true.
                tabItems = null;
                leftItems = null;
                rightItems = null;
                stretchItems = null;
                overflowItem = null;
                toolStrip = null;
                disposedValue = true;
            }
        }

        /// <summary>
        /// Explicit disposal path; the detach step runs only here, through disposing: true.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }
        #endregion
    }

}
