/*
 * Orders path strings and builds export archive names for tray items. PathComparerEx splits each
 * path into segments, ignoring case, separator style and a leading \\?\ prefix. PathUtils strips
 * invalid file-name characters and assembles a zip name from a tray item's creator, type, name and
 * id.
 */
using DRASANEX.Sims4.Network.Consts;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Text;

namespace Sims4TrayImporter.Helpers
{
    class PathComparerEx : IComparer<String>
    {
        public int Compare(string x, string y)
        {
            // Null sorts after any non-null path, and two nulls are equal.
            if (x == null)
            {
                if (y == null)
                    return 0;
                else
                    return 1;
            }
            else
            {
                if (y == null)
                    return -1;
            }

            if (x.StartsWith("\\\\?\\"))
                x = x.Substring(4);
            if (y.StartsWith("\\\\?\\"))
                y = y.Substring(4);

            // Both separator kinds split the path and empty segments are dropped, so C:\a\\b and
            // c:/A/b both give three segments and compare as equal.
            var lst1 = x.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            var lst2 = y.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);

            int len = System.Math.Min(lst1.Length, lst2.Length);
            int idx_end = -1;
            for (int i = 0; i < len; i++)
            {
                if (!lst1[i].Equals(lst2[i], StringComparison.OrdinalIgnoreCase))
                    break;
                else
                    idx_end++;
            }

            // Paths are equal only when every segment matched and the counts agree. Otherwise
            // ordering falls to the parent part, then to the last segment.
            if (idx_end == len - 1 && lst1.Length == lst2.Length)
                return 0;

            // An empty segment list sorts first, and this check keeps the Join calls below from
            // getting a negative count.
            if (lst1.Length == 0 || lst2.Length == 0)
                return lst1.Length.CompareTo(lst2.Length);
            // Parents are joined with Path.PathSeparator, which is ';' on Windows. For a\b\c
            // against a\b this compares a;b with a, so the deeper path sorts after.
            int i_dir = StringComparer.OrdinalIgnoreCase.Compare(String.Join(Path.PathSeparator.ToString(), lst1, 0, lst1.Length - 1), String.Join(Path.PathSeparator.ToString(), lst2, 0, lst2.Length - 1));
            if (i_dir != 0)
                return i_dir;

            return StringComparer.OrdinalIgnoreCase.Compare(lst1[lst1.Length - 1], lst2[lst2.Length - 1]);
        }
    }

    static class PathUtils
    {
        public static string RemoveInvalidChars(string filename)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            var fn = new StringBuilder(filename);
            foreach (char invalid in invalidChars)
            {
                for (int i = 0; i < fn.Length; i++)
                {
                    if (fn[i] == invalid)
                    {
                        fn.Remove(i, 1);
                        // Step back so the character that moved into slot i is tested again.
                        i--;
                    }
                }
            }
            return fn.ToString();
        }

        /// <summary>
        /// The creator is the modifier name when it is not blank, else the creator name, and
        /// becomes the localized unknown label when IsValidPlayer rejects it. The id is padded to
        /// 16 lowercase hex digits, so id 255 ends in _0x00000000000000ff.zip.
        /// </summary>
        public static string GetExportFilename(Sims4.UserData.TrayItem trayItem, bool mods = false)
        {
            string creator = !String.IsNullOrWhiteSpace(trayItem.Metadata.ModifierName) ? trayItem.Metadata.ModifierName : trayItem.Metadata.CreatorName;
            if (!Sims4.UserData.TrayItemUtility.CreatorInfo.IsValidPlayer(creator, 0ul))
                creator = StringsLocale.unknown;

            return String.Format(mods ? "{0}_{1}_{2}_0x{3:x16}_Mods.zip" : "{0}_{1}_{2}_0x{3:x16}.zip",
                RemoveInvalidChars(creator),
                trayItem.Metadata.Type.GetName(),
                RemoveInvalidChars(trayItem.Metadata.Name ?? ""),
                trayItem.Metadata.Id);
        }
    }
}
