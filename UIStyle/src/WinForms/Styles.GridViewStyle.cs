/*
 * Controls a WinForms DataGridView's horizontal scroll bar by editing its ScrollBars flags, and
 * reports its client area as an Eto size. Enabling ORs in the horizontal flag, so None becomes
 * Horizontal and Vertical becomes Both, and the vertical flag is left alone.
 */
using Eto;
using System.Windows.Forms;
using Eto.Forms;
using Eto.Drawing;

namespace UIStyle.WinForms
{
    public static partial class Styles
    {
        public static class GridViewStyles
        {
            public static void SetHScrollBarVisible(Widget widget, bool enabled = true)
            {
                var list = (widget.ControlObject as System.Windows.Forms.DataGridView);
                if (enabled)
                {
                    list.ScrollBars |= ScrollBars.Horizontal;
                    return;
                }
                // When disabled, this strips only the horizontal flag from the current ScrollBars setting. Both
                // becomes Vertical, Horizontal becomes None, and a vertical-only setting is kept.
                switch (list.ScrollBars)
                {
                    case ScrollBars.None:
                        // The grid already has no scroll bars, so nothing changes.
                        break;
                    case ScrollBars.Horizontal:
                        list.ScrollBars = ScrollBars.None;
                        break;
                    case ScrollBars.Vertical:
                    case ScrollBars.Both:
                        list.ScrollBars = ScrollBars.Vertical;
                        break;
                    default:
                        break;
                }
            }

            public static Size? GetClientSize(Widget widget)
            {
                // ClientSize is a System.Drawing size; its width and height are copied into an Eto
                // Size, and an empty size is returned as Eto's Size.Empty.
                var size = (widget.ControlObject as System.Windows.Forms.DataGridView).ClientSize;
                if (size.IsEmpty)
                    return Size.Empty;
                else
                    return new Size(size.Width, size.Height);
            }
        }
    }
}
