/*
 * Describes an external package viewer stored as a "name;path" string. FromPath splits that string
 * at its first semicolon. When no name is given, it takes the executable's product name from its
 * version info or, failing that, the file name without extension. ToPath writes the name;path form
 * back. Two entries are equal when their paths match ignoring case, and the hash follows the same
 * rule.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Sims4TrayImporter.Helpers
{
    internal sealed class PackageViewerPathInfo : IEquatable<PackageViewerPathInfo>
    {
        public string name;
        public string path;
        public string filename;

        /// <summary>
        /// Example: "Viewer;C:\Tools\viewer.exe" gives name Viewer, path C:\Tools\viewer.exe and
        /// filename viewer.exe; without a semicolon the whole string is the path. Null or blank
        /// input gives null.
        /// </summary>
        public static PackageViewerPathInfo FromPath(string appPath)
        {
            if (string.IsNullOrWhiteSpace(appPath)) return null;
            string name = null, path, filename;
            var i = appPath.IndexOf(';');
            if (i != -1)
            {
                name = appPath.Substring(0, i);
            }
            else if (i == 0)
            {
                i = -1;
            }
            // When no semicolon was found, i is -1, so Substring(i + 1) starts at 0.
            filename = Path.GetFileName(path = appPath.Substring(i + 1));
            if (string.IsNullOrWhiteSpace(name))
            {
                // Reading version info can fail for a missing or unreadable file; the failure is
                // swallowed and the name falls back to the file name.
                try
                {
                    var info = FileVersionInfo.GetVersionInfo(path);
                    if (!string.IsNullOrWhiteSpace(info?.ProductName))
                    {
                        name = info.ProductName;
                    }
                }
                catch { }
                if (string.IsNullOrWhiteSpace(name))
                {
                    name = Path.GetFileNameWithoutExtension(filename);
                }
            }
            return new PackageViewerPathInfo()
            {
                name = name,
                path = path,
                filename = filename
            };
        }

        public string ToPath()
        {
            return name + ";" + path;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", name, filename);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PackageViewerPathInfo);
        }

        public bool Equals(PackageViewerPathInfo other)
        {
            // Only the path counts, so entries with different names but the same path are equal.
            return other != null && StringComparer.OrdinalIgnoreCase.Equals(path, other.path);
        }

        public override int GetHashCode()
        {
            return -1757656154 + StringComparer.OrdinalIgnoreCase.GetHashCode(path ?? "");
        }
    }
}
