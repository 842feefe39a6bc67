/*
 * Orders paths case-insensitively by folder, then by file name, after normalizing them: an
 * extended-length \\?\ prefix is removed, backslashes become forward slashes, and leading or
 * trailing slashes are trimmed. Nulls sort after every path, and the reversed mode flips only
 * non-null comparisons, so nulls stay last.
 */
using System;
using System.Collections.Generic;

namespace Sims4TrayImporter.Helpers
{
    internal class LongPathComparer : IComparer<string>
    {
        private bool _reversed;

        public LongPathComparer()
        {
        }

        public LongPathComparer(bool reversed)
        {
            _reversed = reversed;
        }

        public bool ReverseResult { get { return _reversed; } }

        public int Compare(string x, string y)
        {
            if (x == null) return y == null ? 0 : 1;
            if (y == null) return -1;

            x = TrimPath(x);
            y = TrimPath(y);

            var i = StringComparer.OrdinalIgnoreCase.Compare(GetDirectoryName(x), GetDirectoryName(y));
            return InvertResult(i == 0 ? StringComparer.OrdinalIgnoreCase.Compare(GetFileName(x), GetFileName(y)) : i);
        }

        private int InvertResult(int result)
        {
            return result == 0 ? 0 : _reversed ? -result : result;
        }

        /// <summary>
        /// Example: \\?\C:\Games\Mods\ becomes C:/Games/Mods, whose folder part is C:/Games and
        /// file part Mods.
        /// </summary>
        private string TrimPath(string path)
        {
            return (path.StartsWith("\\\\?\\") ? path.Substring(4) : path).Replace('\\', '/').Trim('/');
        }

        string GetDirectoryName(string path)
        {
            // With no slash, LastIndexOf gives -1 and Math.Max turns it into 0, so the folder part
            // is empty and the file part is the whole path.
            return path.Substring(0, Math.Max(path.LastIndexOf('/'), 0));
        }

        string GetFileName(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
