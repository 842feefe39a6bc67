/*
 * Sets WPF list item height by replacing the list's ItemContainerStyle with a new ListBoxItem
 * style whose only setter fixes Height, so any earlier container style on the list is discarded.
 * The item height getter returns a fixed 25, and border plus padding is a fixed 0.
 */
using Eto;
using Eto.Forms;
using System.Windows;
using System.Windows.Controls;

namespace UIStyle.Wpf
{
    public static partial class Styles
    {
        public static class ListBoxStyles
        {
            public static void SetItemHeight(Widget widget, float itemHeight = 21f)
            {
                var list = (widget.ControlObject as System.Windows.Controls.ListBox);
                var itemStyle = new System.Windows.Style(typeof(ListBoxItem));
                // The cast is needed because Height is a double property, and a boxed float would
                // not match its type.
                itemStyle.Setters.Add(new Setter(ListBoxItem.HeightProperty, (double)itemHeight));
                list.ItemContainerStyle = itemStyle;
            }

            public static void SetHScrollBarVisible(Widget widget, bool enabled = true)
            {
            }

            public static float GetItemHeight(Widget widget)
            {
                var ctrl = widget.ControlObject;
                return 25f;
            }

            public static int GetBorderAndPadding()
            {
                return 0;
            }
        }
    }
}
