/*
 * Maps list box settings onto a WinForms ListBox: item height is truncated to an integer when set
 * and read back as that integer, the horizontal scrollbar flag takes enabled directly, and border
 * plus padding is a constant 2.
 */
using Eto;
using Eto.Forms;

namespace UIStyle.WinForms
{
    public static partial class Styles
    {
        public static class ListBoxStyles
        {
            public static void SetItemHeight(Widget widget, float itemHeight = 25)
            {
                var list = (widget.ControlObject as System.Windows.Forms.ListBox);
                list.ItemHeight = (int)itemHeight;
            }

            public static void SetHScrollBarVisible(Widget widget, bool enabled = true)
            {
                var list = (widget.ControlObject as System.Windows.Forms.ListBox);
                list.HorizontalScrollbar = enabled;
            }

            public static float GetItemHeight(Widget widget)
            {
                return (widget.ControlObject as System.Windows.Forms.ListBox).ItemHeight;
            }

            public static int GetBorderAndPadding()
            {
                return 2;
            }
        }
    }
}
