/*
 * Sets WPF button padding through a Thickness built from the four float sides, which keeps
 * fractional values; the Padding overload does nothing for null and otherwise forwards Left, Top,
 * Right and Bottom in that order.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using System.Windows;
using System.Windows.Controls;

namespace UIStyle.Wpf
{
    public static partial class Styles
    {
        public static class ButtonStyles
        {
            public static void SetPadding(Widget widget, Padding? padding = null)
            {
                if (padding.HasValue)
                {
                    SetPadding(widget, padding.Value.Left, padding.Value.Top, padding.Value.Right, padding.Value.Bottom);
                }
            }

            public static void SetPadding(Widget widget, float left = 3, float top = 3, float right = 3, float bottom = 3)
            {
                var button = (widget.ControlObject as System.Windows.Controls.Button);
                button.Padding = new Thickness(left, top, right, bottom);
            }
        }
    }
}
