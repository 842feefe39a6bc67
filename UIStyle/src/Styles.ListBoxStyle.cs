/*
 * Dispatches list box styling to the WinForms, WPF or Mac implementation for the active Eto
 * platform. Setters and GetItemHeight log and swallow exceptions, so a failed call leaves the list
 * unchanged or reports 0 as the item height. GetBorderAndPadding has no try block and falls back
 * to 3 for Gtk or any unrecognised platform. The WPF branch stores the height in an item container
 * style but reports a fixed 25 when asked for it.
 */
using Eto;
using Eto.Forms;
using System;
using System.Windows;
using System.Windows.Controls;

namespace UIStyle
{
    public static partial class Styles
    {
        public static class ListBoxStyles
        {
            /// <summary>
            /// The height, defaulting to 25, is always passed on explicitly, so WPF's own default
            /// of 21 never applies through this path.
            /// </summary>
            public static void SetItemHeight(Widget widget, float itemHeight = 25)
            {
                try
                {
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        WinForms.Styles.ListBoxStyles.SetItemHeight(widget, itemHeight);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        Wpf.Styles.ListBoxStyles.SetItemHeight(widget, itemHeight);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        Mac.Styles.ListBoxStyles.SetItemHeight(widget, itemHeight);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    Console.WriteLine("Applying Custom Style 'ItemHeight' Failed!");
                }
            }

            /// <summary>
            /// WinForms sets the list's horizontal scrollbar flag from enabled, while Mac hides the
            /// scroll bar whatever enabled is.
            /// </summary>
            public static void SetHScrollBarVisible(Widget widget, bool enabled = true)
            {
                try
                {
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        WinForms.Styles.ListBoxStyles.SetHScrollBarVisible(widget, enabled);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        Wpf.Styles.ListBoxStyles.SetHScrollBarVisible(widget, enabled);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        Mac.Styles.ListBoxStyles.SetHScrollBarVisible(widget, enabled);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    Console.WriteLine("Applying Custom Style 'SetHScrollBarVisible' Failed!");
                }
            }

            /// <summary>
            /// 0 is returned for Gtk, unknown platforms and any caught exception, so a zero height
            /// means no reading, not an empty row.
            /// </summary>
            public static float GetItemHeight(Widget widget)
            {
                try
                {
                    if (Eto.Platform.Instance.IsWinForms)
                    {
                        return WinForms.Styles.ListBoxStyles.GetItemHeight(widget);
                    }
                    else if (Eto.Platform.Instance.IsWpf)
                    {
                        return Wpf.Styles.ListBoxStyles.GetItemHeight(widget);
                    }
                    else if (Eto.Platform.Instance.IsMac)
                    {
                        return Mac.Styles.ListBoxStyles.GetItemHeight(widget);
                    }
                    else if (Eto.Platform.Instance.IsGtk)
                    {
                    }
                }
                catch
                {
                    Console.WriteLine("Get 'ItemHeight' Failed!");
                }

                return 0f;
            }

            /// <summary>
            /// Each platform branch returns a constant without touching a control, so no catch
            /// wraps it: WinForms gives 2, WPF 0 and Mac 4.
            /// </summary>
            public static int GetBorderAndPadding()
            {
                if (Eto.Platform.Instance.IsWinForms)
                {
                    return WinForms.Styles.ListBoxStyles.GetBorderAndPadding();
                }
                else if (Eto.Platform.Instance.IsWpf)
                {
                    return Wpf.Styles.ListBoxStyles.GetBorderAndPadding();
                }
                else if (Eto.Platform.Instance.IsMac)
                {
                    return Mac.Styles.ListBoxStyles.GetBorderAndPadding();
                }
                else if (Eto.Platform.Instance.IsGtk)
                {
                }

                // Fallback for Gtk and for a platform with none of the four flags set.
                return 3;
            }
        }
    }
}
