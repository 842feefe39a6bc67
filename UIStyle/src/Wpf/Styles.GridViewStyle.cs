/*
 * Controls the horizontal scroll bar of the WPF data grid behind an Eto grid view: enabled sets
 * Auto, so the bar appears only when content is wider than the grid, and disabled sets Disabled,
 * which turns horizontal scrolling off. Client size is not measured and is returned as null.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Eto.Wpf.Forms.Controls;
using System.Windows.Controls;

namespace UIStyle.Wpf
{
    public static partial class Styles
    {
        public static class GridViewStyles
        {
            public static void SetHScrollBarVisible(Widget widget, bool enabled = true)
            {
                var list = (widget.ControlObject as EtoDataGrid);
                if (enabled)
                {
                    list.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                }
                else
                {
                    list.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
                }
            }

            public static Size? GetClientSize(Widget widget)
            {
                return null;
            }
        }
    }
}
