using System.ComponentModel;
using Sims4.UserData;

namespace Sims4TrayImporter.Controls
{
    /// <summary>
    /// The part of a library view that takes the keyboard focus.
    /// </summary>
    internal enum ContentListFocusedPart
    {
        Items,
        Filter,
        Search,
    }

    /// <summary>
    /// A library view (list or tiles) over the items of a ContentListCommonCache.
    /// </summary>
    internal interface ILibraryUI
    {
        [Browsable(false)]
        ContentListViewMode ViewMode { get; }

        ContentListCommonCache CommonCache { get; set; }

        MainForm MainForm { get; set; }

        int SelectedIndex { get; set; }

        TrayItem SelectedItem { get; set; }

        bool Scrollable { get; set; }

        int VirtualListSize { get; set; }

        bool Enabled { get; set; }

        bool Visible { get; set; }

        void BeginUpdate();

        void EndUpdate();

        void EnsureItemVisible(int itemIndex);

        void RefreshItems();

        void ResetContentCache();

        void RestoreSelection();

        int GetItemIndex(TrayItem item);

        void SetFocusedItem(int index);

        void SetFocusedItem(TrayItem item);

        void SelectItem(int index, bool ensureVisible = true, bool focused = true);

        void SetFocusedPart(ContentListFocusedPart part);

        void ReloadFilterOptions(bool allowEvents = false);

        void BringToFront();
    }
}
