/*
 * Declares the user32 and uxtheme entry points, the message and flag constants and the marshalled
 * structs that the list view helpers send to native controls. ListViewAeroNew reads and rewrites a
 * header item's format through HDITEM to set sort arrows, turns on native double buffering and
 * hides the horizontal scroll bar. ListViewGroupExtensions first finds a group's native id with
 * GetGroupId, then goes to GetGroupState or SetGroupState. GetGroupState and SetGroupState do not
 * check the platform themselves; their callers do that first.
 */
using System;
using System.Runtime.InteropServices;

namespace SeldaZa.Windows.Forms
{
    /// <summary>
    /// Win32 calls used by the controls. Every caller checks <see cref="IsWindows"/> first, so
    /// nothing here is reached under Mono on Linux or macOS.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Win32NT is the platform value for NT-based Windows; any other value makes this false. It
        /// is read once, when the class is initialised.
        /// </summary>
        public static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        public const int GWL_STYLE = -16;
        public const int EM_SETCUEBANNER = 0x1501;
        public const int PBM_SETSTATE = 0x0410;
        public const int LVM_GETHEADER = 0x101F;
        public const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
        public const int LVM_SETGROUPINFO = 0x1093;
        public const int LVM_GETGROUPSTATE = 0x105C;
        public const int LVGF_STATE = 0x4;
        public const int LVGS_COLLAPSED = 0x1;
        public const int LVGS_COLLAPSIBLE = 0x8;
        public const int LVS_EX_DOUBLEBUFFER = 0x10000;
        public const int HDM_GETITEMW = 0x120B;
        public const int HDM_SETITEMW = 0x120C;
        public const int HDI_FORMAT = 0x4;
        public const int HDF_SORTDOWN = 0x200;
        public const int HDF_SORTUP = 0x400;
        public const int SB_HORZ = 0;

        /// <summary>
        /// The sequential layout matches the native four-int rectangle. ToRectangle builds the
        /// result from its edges, so Left 10 and Right 110 give a Width of 100.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left, Top, Right, Bottom;
            public System.Drawing.Rectangle ToRectangle() => System.Drawing.Rectangle.FromLTRB(Left, Top, Right, Bottom);
        }

        /// <summary>
        /// The control reads these fields at fixed offsets, and cbSize tells it the size of the
        /// struct. Reordering, adding or removing fields would break that marshalling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct LVGROUP
        {
            public int cbSize;
            public int mask;
            public IntPtr pszHeader;
            public int cchHeader;
            public IntPtr pszFooter;
            public int cchFooter;
            public int iGroupId;
            public int stateMask;
            public int state;
            public int uAlign;
            public IntPtr pszSubtitle;
            public int cchSubtitle;
            public IntPtr pszTask;
            public int cchTask;
            public IntPtr pszDescriptionTop;
            public int cchDescriptionTop;
            public IntPtr pszDescriptionBottom;
            public int cchDescriptionBottom;
            public int iTitleImage;
            public int iExtendedImage;
            public int iFirstItem;
            public int cItems;
            public IntPtr pszSubsetTitle;
            public int cchSubsetTitle;
        }

        /// <summary>
        /// SetColumnSortArrow sets only HDI_FORMAT in mask, so only fmt is read from and written
        /// back to the header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct HDITEM
        {
            public int mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
            public uint type;
            public IntPtr pvFilter;
            public uint state;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        /// <summary>
        /// The ref overloads pass a pointer to the struct, so the control can write into it;
        /// HDM_GETITEMW relies on this to return fmt.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref LVGROUP lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref HDITEM lParam);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);

        /// <summary>Gives list and tree views the Explorer look (Vista and later).</summary>
        public static void SetExplorerTheme(IntPtr handle)
        {
            if (IsWindows && Environment.OSVersion.Version.Major >= 6)
            {
                // SetWindowTheme's result is ignored, and any exception from the call is
                // swallowed, so a failure leaves the control with its default look.
                try { SetWindowTheme(handle, "explorer", null); } catch { }
            }
        }

        /// <summary>
        /// The native id of a list view group. WinForms keeps it in an internal property.
        /// </summary>
        public static int GetGroupId(System.Windows.Forms.ListViewGroup group)
        {
            // ID is a non-public WinForms property. When it is absent, -1 is returned, and the
            // extension methods treat a negative id as nothing to read or change.
            var prop = typeof(System.Windows.Forms.ListViewGroup).GetProperty("ID",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return prop != null ? (int)prop.GetValue(group, null) : -1;
        }

        public static int GetGroupState(System.Windows.Forms.ListView listView, int groupId, int mask)
        {
            // wParam carries the group id and lParam the mask of bits wanted. For a group that is
            // collapsible but expanded, a mask of Collapsed|Collapsible returns only the
            // collapsible bit, so HasGroupStates answers false.
            return (int)SendMessage(listView.Handle, LVM_GETGROUPSTATE, (IntPtr)groupId, (IntPtr)mask);
        }

        public static void SetGroupState(System.Windows.Forms.ListView listView, int groupId, int mask, int state)
        {
            // LVGF_STATE makes the control read only stateMask and state. Bits outside stateMask
            // are left alone, so clearing Collapsed passes mask 0x1 and state 0 and keeps
            // Collapsible.
            var info = new LVGROUP
            {
                cbSize = Marshal.SizeOf(typeof(LVGROUP)),
                mask = LVGF_STATE,
                iGroupId = groupId,
                stateMask = mask,
                state = state,
            };
            SendMessage(listView.Handle, LVM_SETGROUPINFO, (IntPtr)groupId, ref info);
        }
    }
}
