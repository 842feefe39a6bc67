/*
 * Helpers for macOS installs that expand home-relative paths and read single values from XML
 * property-list files. ExpandPath only rewrites paths when GameInstallation reports macOS. The
 * PLIST readers chain together: a file is loaded through OpenPLIST, then a key is looked up under
 * the root's dict element. Load or lookup failures are written to the console and come back as
 * null, so callers must check for null.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Sims4.GameInfo.Helpers {
    internal static class MacHelper {
        public static string ExpandPath(string path) {
            if (path != null && path.Length > 0 && GameInstallation.Platform == GamePlatformID.MacOS) {
                // startfix is the length of the home prefix to drop, e.g. "~/Documents" gives 2
                // and becomes the user profile folder combined with "Documents".
                int startfix = 0;
                if (path.StartsWith("~/")) {
                    startfix = 2;
                }
                else if (path.StartsWith("/~/")) {
                    startfix = 3;
                }
                else if (path.StartsWith("$HOME/", StringComparison.OrdinalIgnoreCase)) {
                    startfix = 6;
                }
                else if (path.StartsWith("%HOME%/", StringComparison.OrdinalIgnoreCase)) {
                    startfix = 7;
                }
                else {
                    // Paths without one of the four prefixes are returned unchanged.
                    return path;
                }
                string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                return Path.Combine(userFolder, path.Substring(startfix));
            }
            return path;
        }

        public static XElement OpenPLIST(string filename) {
            try {
                return XElement.Load(filename);
            }
            catch (Exception x) {
                Console.WriteLine(x.Message);
            }
            return null;
        }

        public static string ReadInstallerPLIST(string path) {
            return ReadSingleValuePLIST(Path.Combine(path, "installer.plist"), "Locale");
        }

        public static string ReadSingleValuePLIST(string filename, string name) {
            return ReadSingleValuePLIST(OpenPLIST(filename), name);
        }

        public static string ReadSingleValuePLIST(XElement plist, string name) {
            try {
                // Finds the first key element whose text equals name; its value is the element
                // that follows it.
                var locale = plist?.Element("dict")?.Elements("key").FirstOrDefault(x => x.Value == name);
                if (locale != null) {
                    return (locale.NextNode as XElement).Value;
                }
            }
            catch (Exception x) {
                Console.WriteLine(x.Message);
            }
            return null;
        }
    }
}
