/*
 * Saves and restores a window's bounds and maximized state as a short text string, optionally kept
 * in application settings found by reflection, and can place a new window near another running
 * copy's window. Restored bounds are grown to the minimum size and pulled into one screen's
 * working area by ConstraintsPosition, and a manual start position is used only when
 * IsVisibleOnAllSpace confirms the whole rectangle is on screen. The string also records the
 * screen layout, so saved bounds are ignored after monitors change.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sims4TrayImporter.Standard;
using Sims4TrayImporter.Standard.NativeMethods;

namespace Sims4TrayImporter
{
    static class FormStateHelper
    {
        /// <summary>
        /// Sets the Position of the form from an open instance of the application
        /// </summary>
        /// <param name="form">The form the position should be applied to</param>
        /// <returns>true, if a window was found</returns>
        public static bool PositionFromOtherProcess(Form form)
        {
            var c = Process.GetCurrentProcess();
            Process[] pr;
            // The ".vshost" suffix is removed before the lookup so copies are found by the plain
            // process name.
            if (c.ProcessName.EndsWith(".vshost"))
            {
                pr = Process.GetProcessesByName(c.ProcessName.Replace(".vshost", ""));
            }
            else
            {
                pr = Process.GetProcessesByName(c.ProcessName);
            }
            var bounds = Rectangle.Empty;
            if (pr.Length > 0)
            {
                var title1 = form.Text;
                var title2 = form.Text.Replace("1.4.5.200", "1.4.5.100");
                // Takes the most recently started matching process whose main window title equals
                // the form's title or a variant of it with one fixed substring replaced.
                var p = pr.Where(k => !ReferenceEquals(k, c) && (k.MainWindowTitle == title1 || k.MainWindowTitle == title2)).OrderBy(k => k.StartTime).LastOrDefault();
                if (p != null)
                {
                    var hwnd = new HandleRef(form, p.MainWindowHandle);
                    if (User32.IsWindowVisible(hwnd))
                    {
                        var winstate = FormWindowState.Normal;
                        var info = User32.GetWindowPlacement(p.MainWindowHandle);
                        bounds = info.rcNormalPosition.ToRectangle();
                        // showCmd above 3 counts as normal; for 1, 2 and 3 the test on (showCmd -
                        // 1) & 2 gives normal, normal and maximized, so a minimized window
                        // restores as normal.
                        winstate = ((int)info.showCmd > 3) ? FormWindowState.Normal : ((((int)info.showCmd - 1) & 2) == 0) ? FormWindowState.Normal : FormWindowState.Maximized;
                        switch (info.showCmd)
                        {
                            case SW.SHOWNORMAL:
                                Rectangle r;
                                User32.GetWindowRect(hwnd, out r);
                                break;
                            case SW.SHOWMINIMIZED:
                            case SW.SHOWMAXIMIZED:
                                break;
                            // Any other show state leaves the form untouched and reports that no
                            // window was used.
                            default:
                                return false;
                        }
                        bounds.Offset(26, 26);
                        bounds = ConstraintsPosition(bounds, form.MinimumSize);
                        if (!bounds.Size.IsEmpty)
                        {
                            // When the shifted rectangle is only partly on screen, just its size
                            // is kept and Windows picks the location.
                            if (IsVisibleOnAllSpace(bounds))
                            {
                                form.StartPosition = FormStartPosition.Manual;
                                form.DesktopBounds = bounds;
                            }
                            else
                            {
                                form.StartPosition = FormStartPosition.WindowsDefaultLocation;
                                form.Size = bounds.Size;
                            }
                        }
                        form.WindowState = winstate;
                        return true;
                    }
                }
            }
            return false;
        }

        private static Rectangle ConstraintsMinimumSize(Rectangle desiredBounds, Rectangle minimumSize)
        {
            if (desiredBounds.Width < minimumSize.Width)
            {
                desiredBounds.Width = minimumSize.Width;
            }
            if (desiredBounds.Height < minimumSize.Height)
            {
                desiredBounds.Height = minimumSize.Height;
            }
            return desiredBounds;
        }

        /// <summary>
        /// Subtracts the area of the rectangle's overlap with each screen's working area from its
        /// total area; true only when nothing is left. Example: a 100x100 rectangle with 60 columns
        /// on one screen and 40 on another gives 10000 - 6000 - 4000 = 0, true; without the second
        /// screen 4000 remain, false.
        /// </summary>
        public static bool IsVisibleOnAllSpace(Rectangle rect)
        {
            int level = rect.Width * rect.Height;
            foreach (Screen screen in Screen.AllScreens)
            {
                var wa = screen.WorkingArea;
                if (wa.IntersectsWith(rect))
                {
                    var cutrect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                    cutrect.Intersect(wa);
                    level -= cutrect.Width * cutrect.Height;
                    if (level == 0)
                    {
                        break;
                    }
                }
            }
            return level == 0;
        }

        /// <summary>
        /// Expects "state|x,y,w,h|screens" as written by PositionToString; a blank string, a wrong
        /// number of parts or a non-numeric state leaves the form as it is.
        /// </summary>
        public static void PositionFromString(string position, Form form)
        {
            if (string.IsNullOrWhiteSpace(position))
            {
                return;
            }
            var p = position.Split(new[] { '|' });
            if (p.Length == 3)
            {
                int state;
                if (!int.TryParse(p[0], out state))
                {
                    return;
                }
                // Masking with 2 keeps only Normal (0) or Maximized (2); a stored 1 for minimized
                // becomes Normal.
                var windowState = ((FormWindowState)(state & 2));
                var ss = p[1].Split(new[] { ',' });
                Rectangle bounds;
                try
                {
                    bounds = new Rectangle(int.Parse(ss[0]), int.Parse(ss[1]), int.Parse(ss[2]), int.Parse(ss[3]));
                }
                catch
                {
                    bounds = Rectangle.Empty;
                }
                // Empty bounds, including fewer than four or non-numeric values, coordinates at or
                // below -16000, or a different screen layout apply only the window state.
                if (bounds.Size.IsEmpty || bounds.X <= -16000 || bounds.Y <= -16000)
                {
                    form.WindowState = windowState;
                }
                else if (ScreensPositionToString() != p[2])
                {
                    form.WindowState = windowState;
                }
                else
                {
                    bounds = ConstraintsPosition(bounds, form.MinimumSize);
                    if (IsVisibleOnAllSpace(bounds))
                    {
                        form.StartPosition = FormStartPosition.Manual;
                    }
                    form.DesktopBounds = bounds;
                    form.WindowState = windowState;
                }
            }
        }

        public static void PositionFromSettings(string property, Form form)
        {
            var s = GetSettings(form);
            if (s != null)
            {
                PositionFromString(s[property] as string, form);
            }
        }

        /// <summary>
        /// Looks for "&lt;assembly name&gt;.Properties.Settings" in the form's assembly, else the
        /// single type whose full name ends with ".Properties.Settings"; zero or several matches,
        /// or a failure listing types, give null. The object comes from that type's public static
        /// Default property. A null form throws ArgumentNullException.
        /// </summary>
        static ApplicationSettingsBase GetSettings(Form form)
        {
            if (form == null)
            {
                throw new ArgumentNullException(nameof(form));
            }
            var ft = form.GetType();
            if (!typeof(Form).IsAssignableFrom(ft))
            {
                throw new ArgumentException("Not a Form.", nameof(form));
            }
            var t_name = ".Properties.Settings";
            var assname = ft.Assembly.GetName().Name;
            var st = ft.Assembly.GetType(assname + ".Properties.Settings");
            if (st == null)
            {
                try
                {
                    var sts = ft.Assembly.GetTypes().Where(k => k.FullName.EndsWith(t_name));
                    if (sts.Count() == 1)
                    {
                        st = sts.FirstOrDefault();
                    }
                }
                catch { }
            }
            if (st != null)
            {
                return st.GetProperty("Default", BindingFlags.Public | BindingFlags.Static)?.GetValue(null, null) as ApplicationSettingsBase;
            }
            return null;
        }

        public static string PositionToString(Form form)
        {
            Rectangle rect;
            // For a normal window the placement's normal rectangle is read; if that fails an empty
            // rectangle is written, which PositionFromString later ignores.
            if (form.WindowState == FormWindowState.Normal)
            {
                try
                {
                    rect = User32.GetWindowPlacement(form.Handle).rcNormalPosition.ToRectangle();
                }
                catch
                {
                    rect = Rectangle.Empty;
                }
            }
            else
            {
                rect = form.RestoreBounds;
            }
            // Produces for example "2|10,20,800,600|0,0,1920,1040" for a maximized window on one
            // screen.
            return string.Format("{0}|{1},{2},{3},{4}|{5}", ((int)form.WindowState) & 2, rect.X, rect.Y, rect.Width, rect.Height, ScreensPositionToString());
        }

        public static void PositionToSettings(string property, Form form)
        {
            var s = GetSettings(form);
            if (s != null)
            {
                s[property] = PositionToString(form);
            }
        }

        /// <summary>
        /// Joins each screen's working area as "x,y,w,h" with "!" between screens, giving the
        /// layout compared on restore.
        /// </summary>
        public static string ScreensPositionToString()
        {
            string value = "";
            foreach (var screen in Screen.AllScreens)
            {
                value += string.Format("{0},{1},{2},{3}!", screen.WorkingArea.X, screen.WorkingArea.Y, screen.WorkingArea.Width, screen.WorkingArea.Height);
            }
            return value.TrimEnd('!');
        }

        /// <summary>
        /// Grows the rectangle to minimumSize, then fits it to the working area
        /// Screen.GetWorkingArea chooses. Left and top edges are pulled inside first; an
        /// overflowing bottom or right edge moves the window to the area's top or left and, if
        /// still too large, shrinks it but never below the minimum. Example: area 0,0,1920,1040
        /// with y=500, height 700 gives y=0, height 700; height 1200 becomes 1040.
        /// </summary>
        public static Rectangle ConstraintsPosition(Rectangle desiredBounds, Size minimumSize)
        {
            var rect = new Rectangle(desiredBounds.X, desiredBounds.Y, Math.Max(desiredBounds.Width, minimumSize.Width), Math.Max(desiredBounds.Height, minimumSize.Height));
            var ws = Screen.GetWorkingArea(desiredBounds);
            if (desiredBounds.X < ws.X)
            {
                rect.X = ws.X;
            }
            if (desiredBounds.Y < ws.Y)
            {
                rect.Y = ws.Y;
            }
            if (rect.Bottom > ws.Bottom)
            {
                if (rect.Y >= ws.Y)
                {
                    rect.Y = ws.Y;
                }
                if (rect.Bottom > ws.Bottom)
                {
                    rect.Height = Math.Max(ws.Bottom - rect.Y, minimumSize.Height);
                }
            }
            if (rect.Right > ws.Right)
            {
                if (rect.X >= ws.X)
                {
                    rect.X = ws.X;
                }
                if (rect.Right > ws.Right)
                {
                    rect.Width = Math.Max(ws.Right - rect.X, minimumSize.Width);
                }
            }
            return rect;
        }
    }
}
