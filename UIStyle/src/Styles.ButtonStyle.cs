/*
 * Applies button padding through whichever of the WinForms, WPF or Mac implementations matches the
 * running Eto platform. The Padding overload does nothing for null and otherwise passes its four
 * sides to the float overload, where each side defaults to 3. Any exception from the platform
 * branch is logged to the console and swallowed, and on Gtk the button is left untouched.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using System;
using System.Windows;
using System.Windows.Controls;

namespace UIStyle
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

            /// <summary>
            /// WinForms truncates each side to an integer, while WPF keeps fractional values.
            /// </summary>
            public static void SetPadding(Widget widget, float left = 3, float top = 3, float right = 3, float bottom = 3)
            {
                try
                {
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        WinForms.Styles.ButtonStyles.SetPadding(widget, left, top, right, bottom);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        Wpf.Styles.ButtonStyles.SetPadding(widget, left, top, right, bottom);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        Mac.Styles.ButtonStyles.SetPadding(widget, left, top, right, bottom);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    Console.WriteLine("Applying Custom Style 'Padding' Failed!");
                }
            }
        }
    }
}
