using System.Drawing;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    public static class UnsafeNativeMethods
    {
        /// <summary>
        /// Window and client rectangles of a control as the window manager reports them. Off
        /// Windows they come from the control's own bounds.
        /// </summary>
        public static class FormUtility
        {
            /// <summary>The client area, at (0, 0).</summary>
            public static Rectangle GetClientRect(Control control)
            {
                if (NativeMethods.IsWindows && control.IsHandleCreated && NativeMethods.GetClientRect(control.Handle, out var rect))
                {
                    return rect.ToRectangle();
                }
                return control.ClientRectangle;
            }

            /// <summary>The whole window, border included, in screen coordinates.</summary>
            public static Rectangle GetWindowRect(Control control)
            {
                if (NativeMethods.IsWindows && control.IsHandleCreated && NativeMethods.GetWindowRect(control.Handle, out var rect))
                {
                    return rect.ToRectangle();
                }
                return control.Parent != null ? control.Parent.RectangleToScreen(control.Bounds) : control.Bounds;
            }
        }
    }
}
