using System;

namespace Sims4TrayImporter.Helpers
{
    internal static class PathCompareHelpers
    {
        /// <summary>
        /// Compares if the two strings appears to be the same path - ignores different directory separotors '\' and '/'.
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns>True if the strings match paths, false if not.</returns>
        public static bool ComparePath(string path1, string path2)
        {
            // A null on either side never matches, not even when both are null.
            if (path1 == null || path2 == null)
                return false;

            // Dropping empty entries makes "C:\a\\b\" and "c:/a/b" split to the same three parts.
            string[] path1parts = path1.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            string[] path2parts = path2.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);

            int returnCount = Math.Min(path1parts.Length, path2parts.Length);
            int matchlocation = -1;
            for (int i = 0; i < returnCount; i++)
            {
                if (!path1parts[i].Equals(path2parts[i], StringComparison.OrdinalIgnoreCase))
                    break;
                matchlocation = i;
            }

            // Both paths must have the same number of parts and every part must match. Two empty
            // or separator-only paths have zero parts, so returnCount - 1 equals -1 and they
            // compare equal.
            if (matchlocation == (returnCount - 1) && path1parts.Length == path2parts.Length)
                return true;

            return false;
        }

        /// <summary>
        /// Compares if the two strings appears to be related paths - ignores different directory separotors '\' and '/'.
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns>True if one path contains the other; relation gives the difference in depth.</returns>
        public static bool ComparePathRelation(string path1, string path2, out int relation)
        {
            // When either path is null the result is false; relation is 0 for two nulls, -1 when
            // only path1 is null and 1 when only path2 is null.
            if (path1 == null)
            {
                relation = (path2 == null) ? 0 : -1;
                return false;
            }
            if (path2 == null)
            {
                relation = 1;
                return false;
            }

            string[] path1parts = path1.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            string[] path2parts = path2.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);

            int returnCount = Math.Min(path1parts.Length, path2parts.Length);
            int matchlocation = -1;
            for (int i = 0; i < returnCount; i++)
            {
                if (!path1parts[i].Equals(path2parts[i], StringComparison.OrdinalIgnoreCase))
                    break;
                matchlocation = i;
            }

            // A match means the shorter path is a prefix of the longer one. For example "a/b/c"
            // against "A\b" gives relation 1, a positive value when path1 is deeper, and equal
            // paths give 0.
            if (matchlocation == (returnCount - 1))
            {
                relation = path1parts.Length - path2parts.Length;
                return true;
            }

            relation = 0;
            return false;
        }
    }
}
