using System;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>
    /// Collapsed state of list view groups. Group collapsing is a Windows (Vista and later) list
    /// view feature; elsewhere groups stay expanded, so the state reads false and setting it does
    /// nothing.
    /// </summary>
    public static class ListViewGroupExtensions
    {
        [Flags]
        public enum ListViewGroupState
        {
            Normal = 0,
            Collapsed = NativeMethods.LVGS_COLLAPSED,
            Collapsible = NativeMethods.LVGS_COLLAPSIBLE,
        }

        /// <summary>True when the group has every given state.</summary>
        public static bool HasGroupStates(this ListViewGroup group, ListViewGroupState states)
        {
            var listView = group?.ListView;
            if (!NativeMethods.IsWindows || listView == null || !listView.IsHandleCreated)
            {
                return false;
            }
            int id = NativeMethods.GetGroupId(group);
            if (id < 0)
            {
                return false;
            }
            return (NativeMethods.GetGroupState(listView, id, (int)states) & (int)states) == (int)states;
        }

        /// <summary>Adds or removes the given states on the group.</summary>
        public static void SetGroupState(this ListViewGroup group, ListViewGroupState states, bool value)
        {
            var listView = group?.ListView;
            if (!NativeMethods.IsWindows || listView == null || !listView.IsHandleCreated)
            {
                return;
            }
            int id = NativeMethods.GetGroupId(group);
            if (id >= 0)
            {
                NativeMethods.SetGroupState(listView, id, (int)states, value ? (int)states : 0);
            }
        }
    }
}
