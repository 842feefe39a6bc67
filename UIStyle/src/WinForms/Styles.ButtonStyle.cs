/*
 * Sets WinForms button padding by casting the widget's native object to a Button; the Padding
 * overload skips null and forwards four sides, and the float overload truncates each side toward
 * zero, so 2.9 becomes 2.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;

namespace UIStyle.WinForms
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
                var button = (widget.ControlObject as System.Windows.Forms.Button);
                button.Padding = new System.Windows.Forms.Padding((int)left, (int)top, (int)right, (int)bottom);
            }
        }
    }
}
