/*
 * Builds a FileEntry tree rooted at a node named Mods from source files, recreating each file's
 * folder path relative to its source root. Folders are shared by name across sources. When a new
 * folder or file would take a name already used by a sibling, the entry keeps its Name but gets a
 * numbered AltName. Each entry also gets a last-write time read from disk, and an exception while
 * reading it leaves the time null.
 */
using Sims4TrayImporter.CCTracking;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sims4TrayImporter.Exporter
{
    static class FileEntryTreeBuilder
    {
        /// <summary>
        /// EnsureFileDate returns false for dates outside this range.
        /// </summary>
        private static DateTime minDate = new DateTime(1980, 1, 1);
        private static DateTime maxDate = new DateTime(2107, 12, 31, 23, 59, 58);

        /// <summary>
        /// Falls back to the creation time when the last-write time is before 1980. dt keeps its
        /// value even when the result is false, and only an exception gives null and false.
        /// </summary>
        private static bool EnsureFileDate(FileSystemInfo fileInfo, out DateTime? dt)
        {
            try
            {
                dt = fileInfo.LastWriteTime;
                if (dt < minDate)
                    dt = fileInfo.CreationTime;
                return dt >= minDate && dt <= maxDate;
            }
            catch { }
            dt = null;
            return false;
        }

        /// <summary>
        /// Returns the first name Mods/&lt;folders&gt;/&lt;name&gt; - n&lt;ext&gt; for n = 1, 2,
        /// ... that is not in entries, compared case-sensitively; for example, sections a, b,
        /// c.package give Mods/a/b/c - 1.package when that name is free.
        /// </summary>
        private static bool EntryNameCollision(string[] sections, List<string> entries, out string newpath)
        {
            string root = string.Join("/", sections, 0, sections.Length - 1);
            string filename = Path.GetFileNameWithoutExtension(sections[sections.Length - 1]);
            string ext = Path.GetExtension(sections[sections.Length - 1]);
            uint cc = 1;
            while (cc < uint.MaxValue)
            {
                string name = string.Format("Mods/{0}/{1} - {3}{2}", root, filename, ext, cc);
                if (entries.Contains(name))
                {
                    ++cc;
                    continue;
                }
                else
                {
                    newpath = name;
                    return true;
                }
            }
            newpath = null;
            return false;
        }

        /// <summary>
        /// Gives child the AltName &lt;name&gt; - n&lt;ext&gt; with the smallest n from 1 that no
        /// sibling file uses, ignoring case; a file must also avoid the names of sibling folders.
        /// Example: hair.package becomes hair - 1.package, or hair - 2.package if that is taken.
        /// Returns false only when every n is used up.
        /// </summary>
        private static bool EntryNameCollision(FileEntry child, FileEntry parent)
        {
            string filename = Path.GetFileNameWithoutExtension(child.AltName);
            string ext = Path.GetExtension(child.AltName);
            for (uint cc = 1; cc < uint.MaxValue; cc++)
            {
                string fn = String.Format("{0} - {2}{1}", filename, ext, cc);
                var ch = parent.Files.FirstOrDefault(k=>string.Equals(k.AltName, fn, StringComparison.OrdinalIgnoreCase));
                // A folder is checked against files only, since the caller reuses an existing
                // folder of the same Name instead of adding another.
                if (ch == null && child.FileType == FileEntryType.File)
                {
                    ch = parent.Folders.FirstOrDefault(k => string.Equals(k.AltName, fn, StringComparison.OrdinalIgnoreCase));
                }
                if (ch == null)
                {
                    child.AltName = fn;
                    return true;
                }
            }
            return false;
        }

        public static FileEntry BuildFileTree(FileSource[] fileSources)
        {
            FileEntry treeRoot = new FileEntry() { Name = "Mods" };

            for (int i = 0; i < fileSources.Length; i++)
            {
                FileEntry current = treeRoot;
                // FullName must start with this root path, because its length is cut off by
                // position and not by matching.
                string itemRoot = fileSources[i].Root.FullName;
                // Cutting off the root prefix leaves the relative path, split on either separator.
                string itemRelativePath = fileSources[i].FullName.Substring(itemRoot.Length).TrimStart('\\', '/');
                string[] parts = itemRelativePath.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
                // All parts but the last are folders; the last part is the file name.
                for (int k = 0; k < parts.Length - 1; k++)
                {
                    // Folders are matched on their original Name, ignoring case, so sources that
                    // share a folder path land in one folder even if that folder was renamed.
                    var f = current.Folders.FirstOrDefault(ss=> string.Equals(ss.Name, parts[k], StringComparison.OrdinalIgnoreCase));
                    if (f == null)
                    {
                        f = new FileEntry(current, parts[k]);
                        // A new folder that clashes with a sibling file's AltName is renamed, and
                        // a failed rename aborts the whole build.
                        var col = current.Files.FirstOrDefault(z => string.Equals(z.AltName, parts[k], StringComparison.OrdinalIgnoreCase));
                        if (col != null && !EntryNameCollision(f, current))
                            throw new Exception("Can't rename entry!");
                        try
                        {
                            // The folder's date comes from the matching directory under the source
                            // root; a bad path throws in DirectoryInfo and is swallowed, leaving
                            // the date null.
                            EnsureFileDate(new DirectoryInfo(Path.Combine(itemRoot, String.Join("/", parts, 0, k + 1))), out var dt);
                            f.LastWriteTime = dt;
                        }
                        catch { }
                        current.Folders.Add(f);
                    }
                    current = f;
                }
                // The file clashes with a sibling file or folder of the same AltName, ignoring
                // case; for example, a second hair.package in the same folder becomes hair -
                // 1.package.
                var collisions = current.Files.FirstOrDefault(k => string.Equals(k.AltName, parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase)) ?? 
                    current.Folders.FirstOrDefault(k => string.Equals(k.AltName, parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase));
                bool collision = collisions != null; 
                string src = fileSources[i].FullName;
                var file = new FileEntry(current, parts[parts.Length - 1]) { FileType = FileEntryType.File, FileSource = src, Length = fileSources[i].Length };
                if (collision && !EntryNameCollision(file, current))
                    throw new Exception("Can't rename entry!");
                try
                {
                    EnsureFileDate(new FileInfo(src), out var dt);
                    file.LastWriteTime = dt;
                }
                catch { }
                // Added only after renaming, so the collision checks never see the entry itself.
                current.Files.Add(file);
            }

            return treeRoot;
        }
    }
}
