/*
 * Styles Mac grids through the native table view: SetHScrollBarVisible reaches its enclosing
 * scroll view and disables and hides the horizontal scroller and ruler, and GetClientSize returns
 * null.
 */
using Eto;
using MonoMac.AppKit;
using Eto.Forms;
using Eto.Drawing;

namespace UIStyle.Mac
{
    public static partial class Styles
    {
        public static class GridViewStyles
        {
            public static void SetHScrollBarVisible(Widget widget, bool enabled = true)
            {
                var list = (widget.ControlObject as NSTableView);
                list.EnclosingScrollView.HorizontalScroller.Enabled = false;
                list.EnclosingScrollView.HorizontalScroller.Hidden = true;
                list.EnclosingScrollView.HorizontalRulerView.Hidden = true;
            }

            public static Size? GetClientSize(Widget widget)
            {
                return null;
            }
        }
    }
}
