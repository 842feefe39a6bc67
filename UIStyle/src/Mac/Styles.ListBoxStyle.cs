/*
 * Reads and writes list row geometry on the native Mac table view behind the control, casting its
 * native object and failing with a null reference if it is not a table view.
 */
using Eto;
using MonoMac.AppKit;
using Eto.Forms;

namespace UIStyle.Mac
{
    public static partial class Styles
    {
        public static class ListBoxStyles
        {
            public static void SetItemHeight(Widget widget, float itemHeight = 25)
            {
                var list = (widget.ControlObject as NSTableView);
                list.RowHeight = itemHeight;
            }

            public static void SetHScrollBarVisible(Widget widget, bool enabled = true)
            {
                var list = (widget.ControlObject as NSTableView);
                list.EnclosingScrollView.HorizontalScroller.Enabled = false;
                list.EnclosingScrollView.HorizontalScroller.Hidden = true;
                list.EnclosingScrollView.HorizontalRulerView.Hidden = true;
            }

            public static float GetItemHeight(Widget widget)
            {
                // The cast narrows the native row height to the float the shared signature
                // returns.
                return (float)(widget.ControlObject as NSTableView).RowHeight;
            }

            /// <summary>
            /// Fixed value for Mac; the WinForms branch reports 2 and the WPF branch 0.
            /// </summary>
            public static int GetBorderAndPadding()
            {
                return 4;
            }
        }
    }
}
