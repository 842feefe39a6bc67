/*
 * Orders paths case-insensitively, optionally reversed, with nulls always last. Only a path
 * carrying the \\?\ prefix has that prefix removed and just its folder compared first. Any other
 * path is compared whole, with forward slashes turned into backslashes, and ties fall back to the
 * file name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Sims4TrayImporter.Helpers
{
    internal class PathComparer : IComparer<string>
    {
        private bool _reversed;

        public PathComparer()
        {
        }

        public PathComparer(bool reversed)
        {
            _reversed = reversed;
        }

        public bool ReverseResult { get { return _reversed; } }

        public int Compare(string x, string y)
        {
            if (x == null) return y == null ? 0 : 1;
            if (y == null) return -1;

            var dirX = x.StartsWith("\\\\?\\") ? Path.GetDirectoryName(x.Substring(4)) : x;
            var dirY = y.StartsWith("\\\\?\\") ? Path.GetDirectoryName(y.Substring(4)) : y;

            var i = StringComparer.OrdinalIgnoreCase.Compare(dirX.Replace('/', '\\'), dirY.Replace('/', '\\'));
            return InvertResult(i == 0 ? StringComparer.OrdinalIgnoreCase.Compare(Path.GetFileName(x), Path.GetFileName(y)) : i);
        }

        private int InvertResult(int result)
        {
            return result == 0 ? 0 : _reversed ? -result : result;
        }
    }
}
