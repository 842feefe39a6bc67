using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace SeldaZa
{
    /// <summary>
    /// Facts about the running system: which OS family and version, its display name and its
    /// word size.
    /// </summary>
    public static class SeldaZaEnvironment
    {
        public static bool Is64BitOperatingSystem => Environment.Is64BitOperatingSystem;

        public static class OSVersion
        {
            public static bool IsRunningOnWindows
            {
                get
                {
                    switch (Environment.OSVersion.Platform)
                    {
                        case PlatformID.Win32NT:
                        case PlatformID.Win32Windows:
                        case PlatformID.Win32S:
                        case PlatformID.WinCE:
                            return true;
                        default:
                            return false;
                    }
                }
            }

            /// <summary>Windows NT 6.0 (Vista) or later.</summary>
            public static bool IsVistaOrBetter => IsRunningOnWindows
                && Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;

            /// <summary>
            /// A Windows that ships the Vista-era fonts (Segoe UI, Consolas). Other systems are not
            /// counted, since those fonts are not part of them.
            /// </summary>
            public static bool IsModernOS => IsVistaOrBetter;

            /// <summary>
            /// The product name of the system, for example "Windows 10 Pro" or "Debian GNU/Linux
            /// 12 (bookworm)"; null when it cannot be read.
            /// </summary>
            public static string GetOSName()
            {
                try
                {
                    if (IsRunningOnWindows)
                    {
                        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                        {
                            if (key?.GetValue("ProductName") is string name && name.Length > 0)
                            {
                                return name;
                            }
                        }
                        return Environment.OSVersion.VersionString;
                    }

                    // freedesktop os-release: PRETTY_NAME="Debian GNU/Linux 12 (bookworm)"
                    foreach (string file in new[] { "/etc/os-release", "/usr/lib/os-release" })
                    {
                        if (!File.Exists(file))
                        {
                            continue;
                        }
                        string line = File.ReadAllLines(file).FirstOrDefault(k => k.StartsWith("PRETTY_NAME=", StringComparison.Ordinal));
                        if (line != null)
                        {
                            string value = line.Substring("PRETTY_NAME=".Length).Trim().Trim('"', '\'');
                            if (value.Length > 0)
                            {
                                return value;
                            }
                        }
                    }
                    return Environment.OSVersion.VersionString;
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
