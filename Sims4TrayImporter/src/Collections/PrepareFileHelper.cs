/*
 * Groups import sources by the name each will get at the destination, asks the user how to handle
 * names that clash, and turns the groups into source-to-destination pairs. CollectFiles feeds both
 * ConflictCheck and PrepareFiles. The options given to the constructor decide the grouping name:
 * the relative path or the bare file name, optionally prefixed with the source root's folder name.
 * ConflictCheck reports that the user accepted the clashes, trims each clashing group to one file,
 * or cancels; PrepareFiles keeps the first file of a group under its name and numbers the rest.
 * DestPathCheck separately rejects a destination that equals a source root.
 */
using Sims4TrayImporter.CCTracking;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sims4TrayImporter.Collections
{
    class PrepareFileHelper
    {
        /// <summary>
        /// Leaves Options at the enum's default value, which CollectFiles then reads as its flag
        /// set.
        /// </summary>
        public PrepareFileHelper()
        {
        }

        /// <summary>
        /// The options are combined bitwise; CollectFiles tests InitialPathName and NoRelativePath
        /// in them to choose how grouping names are built.
        /// </summary>
        public PrepareFileHelper(PrepareFileHelperOptions options)
        {
            this._options = options;
        }

        public PrepareFileHelperOptions Options => _options;

        private PrepareFileHelperOptions _options;

        /// <summary>
        /// Holds the result of one CollectFiles pass: each distinct source by full path, the
        /// sources grouped by destination name, and counts of surplus members in the groups.
        /// </summary>
        class CollectFilesResult<T> where T : class
        {
            public Dictionary<string, T> FileSingletons { get; set; }
            public Dictionary<string, List<T>> ShortNameCollection { get; set; }
            public Dictionary<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey, List<T>> KeyCollection { get; set; }
            /// <summary>
            /// Counts surplus files only, so a group of three adds two.
            /// </summary>
            public int TotalShortNameDuplicateCount { get; set; }
            public int TotalKeyDuplicateCount { get; set; }
        }

        private CollectFilesResult<FileSource> CollectFiles(IEnumerable<FileSource> fileList)
        {
            // Sources without a name, or whose Origin is FileImport or later in the enum's order,
            // are left out of every group.
            var fileSources = fileList.Where(k => k.Name != null && k.Origin < FileOrigin.FileImport);
            // Keyed by full path ignoring case, so a source listed twice is grouped once and its
            // first occurrence wins.
            Dictionary<string, FileSource> fileSingletons = new Dictionary<string, FileSource>(50, StringComparer.OrdinalIgnoreCase);
            Dictionary<string, List<FileSource>> shortNameCollection = new Dictionary<string, List<FileSource>>(50, StringComparer.OrdinalIgnoreCase);
            Dictionary<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey, List<FileSource>> keyCollection
                = new Dictionary<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey, List<FileSource>>(50);
            int nameDupeCount = 0;
            int keyDupeCount = 0;
            bool initialPath = (Options & PrepareFileHelperOptions.InitialPathName) == PrepareFileHelperOptions.InitialPathName;   
            bool noRelativePath = (Options & PrepareFileHelperOptions.NoRelativePath) == PrepareFileHelperOptions.NoRelativePath;       

            foreach (var fileSrc in fileSources)
            {
                if (!fileSingletons.TryGetValue(fileSrc.FullName, out var t))
                {
                    fileSingletons[fileSrc.FullName] = fileSrc;
                    string nameid;
                    if (initialPath)
                    {
                        // Path.Combine with one argument returns it unchanged, so this is just the
                        // root's last folder name, for example Mods for D:\Games\Mods.
                        string rootDir = Path.Combine(Path.GetFileName(fileSrc.Root.FullName));
                        // A drive root such as C:\ has no folder name, so the whole root path is
                        // used; stripping ':' and separators at the next step turns it into C.
                        if (rootDir == "" && fileSrc.Root.FullName.Length > 0)
                            rootDir = fileSrc.Root.FullName;
                        // Example: root D:\Games\Mods with relative name CAS\hair.package gives
                        // Mods\CAS\hair.package, or Mods\hair.package when NoRelativePath is set.
                        nameid = Path.Combine(rootDir.Replace(":","").Replace("\\","").Replace("/",""), (noRelativePath ? fileSrc.Name : fileSrc.RelativeName));
                    }
                    else
                    {
                        nameid = noRelativePath ? fileSrc.Name : fileSrc.RelativeName;
                    }

                    // Group names compare ignoring case, so Hair.package and hair.package clash;
                    // each file after the first in a group raises the duplicate count.
                    if (!shortNameCollection.TryGetValue(nameid, out var names))
                        shortNameCollection[nameid] = names = new List<FileSource>(1);
                    else
                        nameDupeCount++;
                    names.Add(fileSrc);
                }
            }

            return new CollectFilesResult<FileSource>() { FileSingletons = fileSingletons, ShortNameCollection = shortNameCollection, KeyCollection = keyCollection,
                TotalShortNameDuplicateCount = nameDupeCount, TotalKeyDuplicateCount = keyDupeCount };
        }

        public enum ConflictCheckResult
        {
            None,
            Cancel,
            Skip,
            Continue
        }

        /// <summary>
        /// Returns None when nothing clashes, and otherwise Continue, Skip or Cancel for the user's
        /// Yes, No or Cancel; modifiedCollection is non-null only for Skip. The dialog is owned by
        /// owner, or by the most recently opened form when owner is null.
        /// </summary>
        public ConflictCheckResult ConflictCheck(IEnumerable<FileSource> fileList, out IEnumerable<FileSource> modifiedCollection, System.Windows.Forms.Control owner = null)
        {
            var collection = CollectFiles(fileList);
            modifiedCollection = null;
            if (collection.TotalShortNameDuplicateCount > 0 || collection.TotalKeyDuplicateCount > 0)
            {
                var dialogResult = new SeldaZa.Windows.Forms.CustomMessageBox
                {
                    Caption = "Name Conflicts",
                    Instruction = "Some files will end up with the same names. Rename files?",
                    ContentMessage = "Choose between Yes and No to continue, or choose Cancel to return to the previous dialog.",
                    DialogButtons = System.Windows.Forms.MessageBoxButtons.YesNoCancel
                }.ShowMessage(owner ?? System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().LastOrDefault());
                if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                    return ConflictCheckResult.Continue;
                else if (dialogResult == System.Windows.Forms.DialogResult.No)
                {
                    // Works on a copy, so the caller's sequence is not changed; fileList is
                    // enumerated a second time here, after CollectFiles.
                    var newCollection = new List<FileSource>(fileList);
                    modifiedCollection = newCollection;
                    foreach (var col in collection.ShortNameCollection.Where(k => k.Value.Count > 0))
                    {
                        // Keeps the member with the lowest Origin and removes the rest; OrderBy is
                        // stable, so on equal Origin the one collected first stays. Remove deletes
                        // only the first matching item from the copy.
                        foreach (var t in col.Value.OrderBy(k => k.Origin).Skip(1))
                        {
                            newCollection.Remove(t);
                        }
                    }
                    foreach (var col in collection.KeyCollection.Where(k => k.Value.Count > 0))
                    {
                        foreach (var t in col.Value.OrderBy(k => k.Origin).Skip(1))
                        {
                            newCollection.Remove(t);
                        }
                    }
                    return ConflictCheckResult.Skip;
                }
                // Cancel, or any other dialog result such as closing the box, ends here.
                return ConflictCheckResult.Cancel;
            }
            return ConflictCheckResult.None;
        }

        /// <summary>
        /// Builds "name (N).ext" in the same folder, for example "hair (2).package" for index 2.
        /// </summary>
        private string RenameFile(string filename, int index)
        {
            // The index fills placeholder 2 and the extension fills 1, so the number lands before
            // the extension; a null directory, as for a root path, becomes empty so Combine still
            // works.
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filename) ?? "", string.Format("{0} ({2}){1}", System.IO.Path.GetFileNameWithoutExtension(filename), System.IO.Path.GetExtension(filename), index));
        }

        /// <summary>
        /// Pairs a source's full path with its destination name; ToString shows the destination,
        /// and PrepareFiles leaves FileInfo null.
        /// </summary>
        public class PrepareFileInfo
        {
            public PrepareFileInfo(string source, string destination, object fileinfo)
            {
                this.SourceName = source;
                this.DestinationName = destination;
                this.FileInfo = fileinfo;
            }

            public string SourceName { get; set; }

            public string DestinationName { get; set; }

            public object FileInfo { get; set; }

            public override string ToString()
            {
                return DestinationName;
            }
        }

        /// <summary>
        /// Emits one entry per grouped source: the first file of each group keeps the group name,
        /// and later ones get numbered names that match no group name and no name already handed
        /// out.
        /// </summary>
        public List<PrepareFileInfo> PrepareFiles(IEnumerable<FileSource> fileList)
        {
            var collection = CollectFiles(fileList);
            List<PrepareFileInfo> prepared = new List<PrepareFileInfo>(collection.ShortNameCollection.Count);
            // Holds the next number to try for each name, starting at 2 so the first renamed copy
            // is name (2).ext; every group name is a key, which is how the loop below avoids them.
            var index = collection.ShortNameCollection.ToDictionary(k => k.Key, v => 2, StringComparer.OrdinalIgnoreCase);
            // Names shared by more than one file; each of these is also a key of index.
            var dests = new HashSet<string>(collection.ShortNameCollection.Where(k => k.Value.Count > 1).Select(k => k.Key), StringComparer.OrdinalIgnoreCase);
            foreach (var col in collection.ShortNameCollection)
            {
                if (col.Value.Count > 0)
                {
                    prepared.Add(new PrepareFileInfo(col.Value[0].FullName, col.Key, null));
                    if (col.Value.Count > 1)
                    {
                        foreach (var t in col.Value.Skip(1))
                        {
                            // Example: group a.package with three files while a (2).package is
                            // itself a group name. The second file tries 2, which is taken, then
                            // gets a (3).package and stores 4; the third file gets a (4).package.
                            var i = index[col.Key];
                            string fn = RenameFile(col.Key, i++);
                            while (index.ContainsKey(fn) || dests.Contains(fn))
                            {
                                fn = RenameFile(col.Key, i++);
                            }
                            // Storing the next number on the group stops later members from
                            // retrying used numbers, and adding the new name to index stops later
                            // groups from producing it again.
                            index[col.Key] = i;
                            index[fn] = i;
                            prepared.Add(new PrepareFileInfo(t.FullName, fn, null));
                        }
                    }
                }
            }
            return prepared;
        }

        /// <summary>
        /// Throws for a null destination and accepts any destination when there is no file list.
        /// </summary>
        public bool DestPathCheck(string destPath, IEnumerable<FileSource> fileList)
        {
            if (destPath == null)
                throw new ArgumentNullException(nameof(destPath));

            if (fileList == null)
                return true;

            // The match is exact apart from case, so D:\Mods\ and D:\Mods count as different
            // paths.
            HashSet<string> validRoots = new HashSet<string>(fileList.Select(k => k.Root.FullName), StringComparer.OrdinalIgnoreCase);

            // Returns false when destPath is one of the source roots.
            return !validRoots.Contains(destPath);
        }
    }
}
