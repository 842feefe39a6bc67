/*
 * Filters file paths by extension against a fixed list of supported tray and archive types. The
 * Has methods stop at the first matching path, the Enumerate methods filter lazily, and the Get
 * methods turn that filter into an array. Extensions are lowercased before the lookup, so
 * "Room.ZIP" matches ".zip".
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sims4TrayImporter.IO
{
    internal static class FileSystem
    {
        public const string TRAYITEM = ".trayitem";
        public const string TS4CONTENT = ".ts4content";
        public const string ZIP = ".zip";
        public const string SEVENTZIP = ".7z";
        public const string RAR = ".rar";

        /// <summary>
        /// Order matters here: the archive checks skip only the first entry, so every extension
        /// after TRAYITEM counts as an archive, including TS4CONTENT.
        /// </summary>
        public static string[] SupportedFileExtensions = new string[]
        {
            TRAYITEM, TS4CONTENT,
            ZIP, SEVENTZIP, RAR
        };

        public static bool HasValidFiles(string[] files)
        {
            // A path with no extension yields an empty string, which matches no entry.
            var valid = files.FirstOrDefault(k => SupportedFileExtensions.Contains(Path.GetExtension(k).ToLower()));
            return valid != null;
        }
        public static bool HasValidFiles(IEnumerable<string> files)
        {
            var valid = files.FirstOrDefault(k => SupportedFileExtensions.Contains(Path.GetExtension(k).ToLower()));
            return valid != null;
        }

        public static string[] GetValidFiles(IEnumerable<string> files)
        {
            var valids = EnumerateValidFiles(files);
            return valids.ToArray();
        }
        public static IEnumerable<string> EnumerateValidFiles(IEnumerable<string> files)
        {
            // The filter is deferred: paths are tested when the result is enumerated, not when
            // this method returns.
            return files.Where(k => SupportedFileExtensions.Contains(Path.GetExtension(k).ToLower()));
        }

        public static bool HasValidArchives(string[] files)
        {
            // Skip(1) drops only TRAYITEM, so ".ts4content", ".zip", ".7z" and ".rar" all satisfy
            // this check.
            var valid = files.FirstOrDefault(k => SupportedFileExtensions.Skip(1)
            .Contains(Path.GetExtension(k).ToLower()));
            return valid != null;
        }
        public static bool HasValidArchives(IEnumerable<string> files)
        {
            var valid = files.FirstOrDefault(k => SupportedFileExtensions.Skip(1)
            .Contains(Path.GetExtension(k).ToLower()));
            return valid != null;
        }

        public static string[] GetValidArchives(IEnumerable<string> files)
        {
            var valids = EnumerateValidArchives(files);
            return valids.ToArray();
        }
        public static IEnumerable<string> EnumerateValidArchives(IEnumerable<string> files)
        {
            return files.Where(k => SupportedFileExtensions.Skip(1).Contains(Path.GetExtension(k).ToLower()));
        }
    }
}
