/*
 * Maps the runtime's reported OS family to a GamePlatformID. On Unix it calls libc uname to tell
 * macOS apart. Anything unmatched, Linux included, becomes Unknown.
 */
using System;
using System.Runtime.InteropServices;


namespace Sims4.GameInfo
{
    internal static class PlatformDetect
    {
        [DllImport("libc", EntryPoint = "uname")]
        static extern int uname(IntPtr buf);

        static string GetUnixPlatform()
        {
            IntPtr buf = IntPtr.Zero;
            try
            {
                // uname writes a struct whose first field is the system name, so reading the
                // buffer as an ANSI string stops at that field's NUL.
                buf = Marshal.AllocHGlobal(8192);
                if (uname(buf) == 0)
                    return Marshal.PtrToStringAnsi(buf);
            }
            catch { }
            finally
            {
                if (buf != IntPtr.Zero)
                    Marshal.FreeHGlobal(buf);
            }

            return null;
        }

        public static GamePlatformID Detect()
        {
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32NT:
                    return GamePlatformID.Windows;
                case PlatformID.MacOSX:
                    return GamePlatformID.MacOS;
                case PlatformID.Xbox:
                    return GamePlatformID.Xbox;
                case PlatformID.Unix:
                    // Lowercasing lets "Darwin" match. A null from a failed or throwing uname call
                    // falls through to Unknown.
                    if (GetUnixPlatform()?.ToLowerInvariant() == "darwin")
                    {
                        return GamePlatformID.MacOS;
                    }
                    break;
            }
            return GamePlatformID.Unknown;
        }
    }
}
