/*
 * Wraps a few user32 and dwmapi window queries behind methods that check the platform before any
 * native call. On Windows the native function answers. Elsewhere, LockWindowUpdate and
 * IsWindowVisible report false, while GetWindowPlacement and GetWindowRect rebuild their answer
 * from the WinForms control that owns the handle. RECT holds edges in the layout the native calls
 * fill, and converts to and from Rectangle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sims4TrayImporter.Standard
{
    /// <summary>
    /// Win32 RECT (left, top, right, bottom in screen pixels).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        /// <summary>
        /// Right and Bottom are exclusive edges. A Rectangle at (10, 20) sized 100 by 50 gives left
        /// 10, top 20, right 110, bottom 70, and ToRectangle turns these back into the same
        /// Rectangle.
        /// </summary>
        public RECT(Rectangle r)
        {
            left = r.Left;
            top = r.Top;
            right = r.Right;
            bottom = r.Bottom;
        }

        public Rectangle ToRectangle() => Rectangle.FromLTRB(left, top, right, bottom);
    }
}

namespace Sims4TrayImporter.Standard.NativeMethods
{
    /// <summary>
    /// Show states of a window (ShowWindow / WINDOWPLACEMENT.showCmd).
    /// </summary>
    internal enum SW : int
    {
        HIDE = 0,
        SHOWNORMAL = 1,
        SHOWMINIMIZED = 2,
        SHOWMAXIMIZED = 3,
    }

    /// <summary>
    /// The native call writes this struct by position, so the fields must keep this order and these
    /// sizes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WINDOWPLACEMENT
    {
        /// <summary>
        /// Must hold the struct size before the native call reads the struct, which
        /// GetWindowPlacement sets when it creates it.
        /// </summary>
        public int length;
        public int flags;
        /// <summary>
        /// SW is backed by int, so a show state the enum does not list still fits here.
        /// </summary>
        public SW showCmd;
        public Point ptMinPosition;
        public Point ptMaxPosition;
        public RECT rcNormalPosition;
    }

    internal static class User32
    {
        /// <summary>
        /// The Win32 calls run on Windows only; elsewhere they do nothing or answer from the
        /// managed window.
        /// </summary>
        internal static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        private static extern bool _LockWindowUpdate(IntPtr hWndLock);

        [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
        private static extern bool _IsWindowVisible(HandleRef hWnd);

        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
        private static extern bool _GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        private static extern bool _GetWindowRect(HandleRef hWnd, out RECT lpRect);

        /// <summary>
        /// Stops (or with null, resumes) the painting of the control's window.
        /// </summary>
        public static bool LockWindowUpdate(Control control)
        {
            // A control whose handle is not yet created passes IntPtr.Zero and so resumes
            // painting. Reading Handle would instead create the window.
            return LockWindowUpdate(control != null && control.IsHandleCreated ? control.Handle : IntPtr.Zero);
        }

        public static bool LockWindowUpdate(IntPtr hWnd)
        {
            // The && short-circuits, so off Windows the import is never called and user32.dll is
            // never loaded.
            return User32.IsWindows && _LockWindowUpdate(hWnd);
        }

        public static bool IsWindowVisible(HandleRef hWnd)
        {
            return User32.IsWindows && _IsWindowVisible(hWnd);
        }

        /// <summary>
        /// Off Windows the placement comes from the form of this process that owns the handle.
        /// </summary>
        public static WINDOWPLACEMENT GetWindowPlacement(IntPtr hWnd)
        {
            var wp = new WINDOWPLACEMENT { length = Marshal.SizeOf(typeof(WINDOWPLACEMENT)) };
            if (User32.IsWindows)
            {
                // A false result throws rather than returning a placement that only has length
                // set.
                if (!_GetWindowPlacement(hWnd, ref wp))
                {
                    throw new System.ComponentModel.Win32Exception();
                }
                return wp;
            }
            var form = Control.FromHandle(hWnd) as Form;
            if (form == null)
            {
                throw new ArgumentException("No window for this handle.", nameof(hWnd));
            }
            // Off Windows, flags and the minimized and maximized positions stay zero; only showCmd
            // and rcNormalPosition are filled.
            wp.showCmd = form.WindowState == FormWindowState.Maximized ? SW.SHOWMAXIMIZED : form.WindowState == FormWindowState.Minimized ? SW.SHOWMINIMIZED : SW.SHOWNORMAL;
            // A maximized or minimized form reports RestoreBounds, the bounds it returns to, which
            // is what rcNormalPosition holds.
            wp.rcNormalPosition = new RECT(form.WindowState == FormWindowState.Normal ? form.DesktopBounds : form.RestoreBounds);
            return wp;
        }

        public static bool GetWindowRect(HandleRef hWnd, out Rectangle rect)
        {
            if (User32.IsWindows)
            {
                var result = _GetWindowRect(hWnd, out RECT r);
                // rect is filled even when the call fails, so callers must check the returned
                // result.
                rect = r.ToRectangle();
                return result;
            }
            // Bounds of a child control are relative to its parent, so only a top-level form
            // yields screen coordinates here.
            var control = Control.FromHandle(hWnd.Handle);
            rect = control != null ? control.Bounds : Rectangle.Empty;
            return control != null;
        }
    }

    internal static class Dwm
    {
        private const int DWMWA_EXTENDED_FRAME_BOUNDS = 9;

        /// <summary>
        /// With PreserveSig false, a failing HRESULT becomes an exception and the BOOL out value
        /// becomes the return value.
        /// </summary>
        [DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled", PreserveSig = false)]
        private static extern bool _DwmIsCompositionEnabled();

        [DllImport("dwmapi.dll", EntryPoint = "DwmGetWindowAttribute")]
        private static extern int _DwmGetWindowAttribute(IntPtr hwnd, int dwAttribute, out RECT pvAttribute, int cbAttribute);

        /// <summary>
        /// False off Windows and before Vista (no dwmapi).
        /// </summary>
        public static bool DwmIsCompositionEnabled()
        {
            if (!User32.IsWindows || Environment.OSVersion.Version.Major < 6)
            {
                return false;
            }
            // Any exception, such as a failing HRESULT, counts as composition being off.
            try
            {
                return _DwmIsCompositionEnabled();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The visible frame of the window as drawn by the desktop window manager; the control's
        /// bounds when that is not available.
        /// </summary>
        public static bool DwmGetWindowRect(Control control, out Rectangle rect)
        {
            // Reading control.Handle creates the window if needed. A nonzero HRESULT falls back to
            // Bounds.
            if (DwmIsCompositionEnabled() && _DwmGetWindowAttribute(control.Handle, DWMWA_EXTENDED_FRAME_BOUNDS, out RECT r, Marshal.SizeOf(typeof(RECT))) == 0)
            {
                rect = r.ToRectangle();
                return true;
            }
            rect = control.Bounds;
            return false;
        }
    }
}
