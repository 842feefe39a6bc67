using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace SeldaZa.Windows.Forms
{
    /// <summary>How much of an item the owner paints in a <see cref="ListViewAeroNew"/>.</summary>
    public enum ListViewAeroOwnerDrawMode
    {
        /// <summary>The list view paints everything.</summary>
        None,
        /// <summary>The list view paints the background (selection), DrawItem paints the whole content.</summary>
        Items,
        /// <summary>The list view paints the background and check box, DrawItem paints the rest.</summary>
        OwnerDrawContent,
    }

    /// <summary>
    /// A ListView with the Explorer look on Windows, owner-draw modes, check boxes that follow the
    /// selection, a single-selection index and column sort arrows.
    /// </summary>
    public class ListViewAeroNew : ListView
    {
        private ListViewAeroOwnerDrawMode ownerDrawMode;
        private bool hideHorizontalScrollBar;
        private bool syncingChecks;
        // Original header texts of columns that show a text sort arrow (off Windows).
        private readonly Dictionary<ColumnHeader, string> sortArrowTexts = new Dictionary<ColumnHeader, string>();

        public ListViewAeroNew()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        [DefaultValue(ListViewAeroOwnerDrawMode.None)]
        public ListViewAeroOwnerDrawMode OwnerDrawMode
        {
            get => ownerDrawMode;
            set
            {
                ownerDrawMode = value;
                OwnerDraw = value != ListViewAeroOwnerDrawMode.None;
                Invalidate();
            }
        }

        /// <summary>
        /// When set, an item's check box follows its selection: selecting checks it, clicking the
        /// check box selects it.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoCheck { get; set; }

        /// <summary>Keeps the horizontal scroll bar hidden (Windows only).</summary>
        [DefaultValue(false)]
        public bool HideHorizontalScrollBar
        {
            get => hideHorizontalScrollBar;
            set
            {
                hideHorizontalScrollBar = value;
                HideHorizontalScroll();
            }
        }

        /// <summary>The first selected index, or -1. Setting it selects that single item.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get => SelectedIndices.Count > 0 ? SelectedIndices[0] : -1;
            set
            {
                if (SelectedIndices.Count == 1 && SelectedIndices[0] == value)
                {
                    return;
                }
                SelectedIndices.Clear();
                if (value >= 0 && value < (VirtualMode ? VirtualListSize : Items.Count))
                {
                    SelectedIndices.Add(value);
                    var item = Items[value];
                    FocusedItem = item;
                    item.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Reads a flag of the WinForms ListView's private state (for example 0x20000000 while a
        /// header divider is double-clicked). Runtimes without that state give false.
        /// </summary>
        public bool GetListViewState(int flag)
        {
            var field = typeof(ListView).GetField("listViewState", BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null && field.GetValue(this) is BitVector32 state)
            {
                return state[flag];
            }
            return false;
        }

        /// <summary>Shows a sort arrow on a column: 1 ascending, -1 descending, 0 none.</summary>
        public void SetColumnSortArrow(ColumnHeader column, int direction)
        {
            if (column == null)
            {
                return;
            }
            if (NativeMethods.IsWindows && IsHandleCreated)
            {
                IntPtr header = NativeMethods.SendMessage(Handle, NativeMethods.LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
                var item = new NativeMethods.HDITEM { mask = NativeMethods.HDI_FORMAT };
                if (NativeMethods.SendMessage(header, NativeMethods.HDM_GETITEMW, (IntPtr)column.Index, ref item) != IntPtr.Zero)
                {
                    item.fmt &= ~(NativeMethods.HDF_SORTUP | NativeMethods.HDF_SORTDOWN);
                    if (direction > 0) item.fmt |= NativeMethods.HDF_SORTUP;
                    else if (direction < 0) item.fmt |= NativeMethods.HDF_SORTDOWN;
                    NativeMethods.SendMessage(header, NativeMethods.HDM_SETITEMW, (IntPtr)column.Index, ref item);
                }
                return;
            }
            // No native arrow here: the arrow is appended to the header text.
            const string up = " \u25B2", down = " \u25BC";
            if (!sortArrowTexts.TryGetValue(column, out string text) || (column.Text != text + up && column.Text != text + down))
            {
                text = column.Text;
            }
            if (direction == 0)
            {
                sortArrowTexts.Remove(column);
                column.Text = text;
            }
            else
            {
                sortArrowTexts[column] = text;
                column.Text = text + (direction > 0 ? up : down);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            NativeMethods.SetExplorerTheme(Handle);
            if (NativeMethods.IsWindows)
            {
                NativeMethods.SendMessage(Handle, NativeMethods.LVM_SETEXTENDEDLISTVIEWSTYLE, (IntPtr)NativeMethods.LVS_EX_DOUBLEBUFFER, (IntPtr)NativeMethods.LVS_EX_DOUBLEBUFFER);
            }
            HideHorizontalScroll();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            HideHorizontalScroll();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            HideHorizontalScroll();
        }

        private void HideHorizontalScroll()
        {
            if (hideHorizontalScrollBar && NativeMethods.IsWindows && IsHandleCreated)
            {
                NativeMethods.ShowScrollBar(Handle, NativeMethods.SB_HORZ, false);
            }
        }

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            if (AutoCheck && CheckBoxes && !VirtualMode && !syncingChecks && e.Item != null && e.Item.Checked != e.IsSelected)
            {
                syncingChecks = true;
                try { e.Item.Checked = e.IsSelected; }
                finally { syncingChecks = false; }
            }
            base.OnItemSelectionChanged(e);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            if (AutoCheck && !VirtualMode && !syncingChecks && e.Item != null && e.Item.Selected != e.Item.Checked)
            {
                syncingChecks = true;
                try { e.Item.Selected = e.Item.Checked; }
                finally { syncingChecks = false; }
            }
            base.OnItemChecked(e);
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            base.OnRetrieveVirtualItem(e);
            // Mono sizes icon cells by the widest item text and, when every text is empty, by the
            // whole control width: a blank gives owner-drawn items cells of their image's size.
            if (!NativeMethods.IsWindows && ownerDrawMode == ListViewAeroOwnerDrawMode.Items && e.Item != null && e.Item.Text.Length == 0)
            {
                e.Item.Text = " ";
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (ownerDrawMode != ListViewAeroOwnerDrawMode.None)
            {
                DrawItemBackground(e);
                if (ownerDrawMode == ListViewAeroOwnerDrawMode.OwnerDrawContent && CheckBoxes)
                {
                    bool isChecked = AutoCheck ? e.Item.Selected : e.Item.Checked;
                    var state = isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
                    Size glyph = CheckBoxRenderer.GetGlyphSize(e.Graphics, state);
                    var location = new Point(e.Bounds.X + 4, e.Bounds.Y + (e.Bounds.Height - glyph.Height) / 2);
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, location, state);
                }
            }
            base.OnDrawItem(e);
        }

        private void DrawItemBackground(DrawListViewItemEventArgs e)
        {
            Rectangle bounds = e.Bounds;
            if (e.Item.Selected)
            {
                Color back = Focused ? SystemColors.Highlight : SystemColors.ControlLight;
                using (var brush = new SolidBrush(Color.FromArgb(Focused ? 64 : 160, back)))
                using (var pen = new Pen(Color.FromArgb(160, back)))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                    e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                }
            }
            else
            {
                using (var brush = new SolidBrush(e.Item.BackColor.IsEmpty ? BackColor : e.Item.BackColor))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }
            if ((e.State & ListViewItemStates.Focused) != 0 && Focused)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, bounds);
            }
        }
    }
}
