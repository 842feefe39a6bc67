/*
 * Routes link button alignment calls to the WinForms, WPF or Mac implementation, chosen from the
 * current Eto platform and checked in that order. Each method wraps the dispatch in a catch-all,
 * so any failure in a platform branch, such as a control whose native object is not the expected
 * type, is written to the console instead of thrown. On failure setters change nothing, and
 * getters return null, as they also do on Gtk or any platform with none of the flags set. Callers
 * must treat a null result as unknown rather than as a default alignment.
 */
using Eto.Forms;
using System;

namespace UIStyle
{
    public static partial class Styles
    {
        public static class ButtonLinkStyles
        {
            public static void SetHorizontalAlign(Control control, TextAlignment value)
            {
                try
                {
                    // The first true platform flag wins; the Gtk branch is empty, so on Gtk the
                    // call falls through and leaves the control unchanged.
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        WinForms.Styles.ButtonLinkStyles.SetHorizontalAlign(control, value);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        Wpf.Styles.ButtonLinkStyles.SetHorizontalAlign(control, value);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        Mac.Styles.ButtonLinkStyles.SetHorizontalAlign(control, value);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    // Catches every exception, including null references from a mismatched native
                    // control, so the failure does not reach the caller; this console line is its
                    // only record.
                    Console.WriteLine("Applying Custom Style 'SetHorizontalAlign' Failed!");
                }
            }
            public static void SetVerticalAlign(Control control, VerticalAlignment value)
            {
                try
                {
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        WinForms.Styles.ButtonLinkStyles.SetVerticalAlign(control, value);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        Wpf.Styles.ButtonLinkStyles.SetVerticalAlign(control, value);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        Mac.Styles.ButtonLinkStyles.SetVerticalAlign(control, value);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    Console.WriteLine("Applying Custom Style 'SetVerticalAlign' Failed!");
                }
            }
            /// <summary>
            /// On WinForms, WPF and Mac the platform getter always returns a value, so null here
            /// means Gtk, no matching platform, or a caught failure.
            /// </summary>
            public static TextAlignment? GetHorizontalAlign(Control control)
            {
                try
                {
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        return WinForms.Styles.ButtonLinkStyles.GetHorizontalAlign(control);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        return Wpf.Styles.ButtonLinkStyles.GetHorizontalAlign(control);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        return Mac.Styles.ButtonLinkStyles.GetHorizontalAlign(control);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    Console.WriteLine("Applying Custom Style 'GetHorizontalAlign' Failed!");
                }
                // Reached after the empty Gtk branch, when no platform flag is set, or after the
                // catch has logged an exception.
                return null;
            }
            /// <summary>
            /// The Mac branch always reports Center, so only WinForms and WPF return the control's
            /// actual vertical alignment.
            /// </summary>
            public static VerticalAlignment? GetVerticalAlign(Control control)
            {
                try
                {
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        return WinForms.Styles.ButtonLinkStyles.GetVerticalAlign(control);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        return Wpf.Styles.ButtonLinkStyles.GetVerticalAlign(control);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        return Mac.Styles.ButtonLinkStyles.GetVerticalAlign(control);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    Console.WriteLine("Applying Custom Style 'GetVerticalAlign' Failed!");
                }
                return null;
            }
        }
    }
}
