/*
 * Forwards grid view styling calls to the platform implementation for the current Eto platform,
 * logging and swallowing any exception. The WinForms branch of GetClientSize measures the grid;
 * the WPF and Mac branches return null, as do Gtk, unrecognised platforms and caught failures.
 */
using Eto;
using Eto.Forms;
using Eto.Drawing;
using System;

namespace UIStyle
{
    public static partial class Styles
    {
        public static class GridViewStyles
        {
            /// <summary>
            /// WPF and WinForms honour enabled. Mac only ever removes the horizontal scroll bar.
            /// </summary>
            public static void SetHScrollBarVisible(Widget widget, bool enabled = true)
            {
                try
                {
                    // Each branch casts the native control itself, so a widget that is not the
                    // expected grid type throws inside the try and is only logged.
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        WinForms.Styles.GridViewStyles.SetHScrollBarVisible(widget, enabled);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        Wpf.Styles.GridViewStyles.SetHScrollBarVisible(widget, enabled);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        Mac.Styles.GridViewStyles.SetHScrollBarVisible(widget, enabled);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    Console.WriteLine("Applying Custom Style 'HScrollBarVisible' Failed!");
                }
            }

            /// <summary>
            /// A null result cannot be told apart from a failure, so callers need their own
            /// fallback; an Eto Size.Empty comes back only from WinForms, when the grid's client
            /// area is empty.
            /// </summary>
            public static Size? GetClientSize(Widget widget)
            {
                try
                {
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        return WinForms.Styles.GridViewStyles.GetClientSize(widget);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        return Wpf.Styles.GridViewStyles.GetClientSize(widget);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        return Mac.Styles.GridViewStyles.GetClientSize(widget);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    Console.WriteLine("Applying Custom Style 'GetClientSize' Failed!");
                }
                return null;
            }
        }
    }
}
