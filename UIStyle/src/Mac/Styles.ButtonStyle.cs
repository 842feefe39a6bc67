/*
 * Holds the Mac branch of button padding: the nullable overload unpacks a Padding into its four
 * sides and forwards them, and a null Padding leaves the button untouched.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using MonoMac.AppKit;

namespace UIStyle.Mac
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
            }
        }
    }
}
