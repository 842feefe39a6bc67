/*
 * Builds or refreshes a per-origin cache of the resource index entries found in package files, and
 * offers lookups that turn cached entries into resource references. BuildOrUpdateCache walks each
 * selected root folder with an explicit stack. It skips files whose cached timestamp and length
 * are unchanged, reads the index of every other file and stores it through CreateFileSource and
 * the origin's FileTreeCache. In update mode, entries the walk did not meet are removed
 * afterwards. Cancellation is checked at every level, settles the completion flags and then
 * rethrows. The CollectMatches variants look up instance ids in a TypeCache and gather every hit
 * into sequential or concurrent collections.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Sims4.GameData;
using Sims4.GameData.PackageHelper;
using Sims4TrayImporter.Helpers;
using static Sims4.GameData.Package;

namespace Sims4TrayImporter.CCTracking
{
    partial class CCTracker4
    {
        /// <summary>
        /// Only origins whose flag is set in updateOrigins are walked; other roots from
        /// GetSearchFoldersEx are ignored. The method ends by throwing OperationCanceledException
        /// if the token was cancelled, even after a complete walk.
        /// </summary>
        private void BuildOrUpdateCache(string[] customFolders, FolderOriginFlags updateOrigins, CancellationToken token)
        {
            AddLogMessage("BUILD CACHE");

            // With no cache yet, the run is a first build, so a pending update request is dropped
            // and isUpdateMode only depends on the cache's own flag, which is null here.
            if (_contentCache == null)
            {
                _shouldUpdateCache = false;
            }

            // Computed before EnsureCache so it reflects the state of the cache as it was on
            // entry.
            var isUpdateMode = _shouldUpdateCache || _contentCache?.ShouldUpdateCache == true;

            // Passed by ref, so EnsureCache may replace _contentCache; every later
            // _contentCache[origin] lookup relies on it afterwards.
            EnsureCache(updateOrigins, ref _contentCache);

            AddLogMessage($"- updateOrigins: {updateOrigins}");

            // Nothing to walk and no update pending, so the cache is left as EnsureCache made it
            // and no completion flag changes.
            if (!_shouldUpdateCache && updateOrigins == FolderOriginFlags.None)
            {
                return;
            }

            var folderList = GetSearchFoldersEx(customFolders).ToArray();

            // Per-origin maps from a folder's full path to its FolderSource, handed to
            // CreateFileSource so all files of one subfolder share a single FolderSource.
            var storeFolders = new Dictionary<FileOrigin, Dictionary<string, FolderSource>>
            {
                { FileOrigin.Custom,    new Dictionary<string, FolderSource>(16) },
                { FileOrigin.UserMods,  new Dictionary<string, FolderSource>(16) },
                { FileOrigin.Common,    new Dictionary<string, FolderSource>(1) },
                { FileOrigin.Packs,     new Dictionary<string, FolderSource>(16) },
                { FileOrigin.Deltas,    new Dictionary<string, FolderSource>(16) },
            };

            AddLogMessage($"- folderList: {folderList?.Length ?? 0}");

            bool cancelled = false;
            
            // Stays -1 through this method, which tells CreateFileSource not to assign Index to
            // the folders it creates.
            var fileIndex = -1;

            foreach (var folderSource in folderList)
            {
                if (token.IsCancellationRequested)
                {
                    cancelled = true;
                    break;
                }

                try
                {
                    FileOrigin origin = folderSource.Origin;

                    // For example, a UserMods root is skipped unless the flag FolderOriginToFlags
                    // returns for UserMods is included in updateOrigins.
                    if ((updateOrigins & FolderOriginToFlags(origin)) == FolderOriginFlags.None)
                    {
                        continue;
                    }

                    FileTreeCache store = _contentCache[origin];
                    string rootPath = folderSource.FullName;

                    // An exception here, for a missing root, lands in the outer catch and skips
                    // the whole root.
                    folderSource.TimestampUtc = Directory.GetLastWriteTimeUtc(rootPath);

                    if (origin == FileOrigin.Custom)
                    {
                        folderSource.FileStates |= FileStates.External;
                    }

                    var folders = storeFolders[origin];

                    // Registering the root under its full path lets CreateFileSource find it for
                    // files lying directly in the root, instead of building a relative name from
                    // it.
                    folders[rootPath] = folderSource;

                    var searchList = new Stack<string>(4);

                    // The walk is iterative: each popped folder has its files processed, then its
                    // subfolders pushed, until the stack is empty.
                    searchList.Push(folderSource.Name);

                    // A case-insensitive copy of all entries currently in this origin's store;
                    // every file met on disk is struck from it, and whatever is left is deleted
                    // after the walk.
                    var existingEntries = isUpdateMode ? new Dictionary<string, FileTreeEntry>(store.FileEntries, StringComparer.OrdinalIgnoreCase) : null;

                    var searchListIndex = 0;
                    var newSearchItemCount = 0;
                    var foundSubfolders = new List<string>();

                    while (searchList.Count > 0)
                    {
                        #region while

                        if (token.IsCancellationRequested)
                        {
                            cancelled = true;
                            break;
                        }

                        var searchFolder = searchList.Pop();

                        try
                        {
                            // Failures enumerating a folder's files are swallowed, so an
                            // unreadable folder still has its subfolders walked below.
                            foreach (var file in Directory.EnumerateFiles(searchFolder, GetAllowedFiles(origin), SearchOption.TopDirectoryOnly))
                            {
                                #region foreach EnumerateFiles

                                if (token.IsCancellationRequested)
                                {
                                    cancelled = true;
                                    break;
                                }

                                // Removed before any skip, so unchanged and broken files count as
                                // still present and survive the cleanup.
                                existingEntries?.Remove(file);

                                try
                                {
                                    IndexEntry[] entries;
                                    var fileStates = FileStates.None;

                                    // A cached file is skipped when it was marked Broken, or when
                                    // its size and UTC write time both match the cache; if
                                    // FileInfo throws, the file is read again.
                                    if (store.TryGetEntry(file, out var cachedEntry))
                                    {
                                        if (cachedEntry?.FileSource != null)
                                        {
                                            // Broken files are never reopened here, even if they
                                            // changed on disk, as long as their cache entry
                                            // remains.
                                            if ((cachedEntry.FileSource.FileStates & FileStates.Broken) == FileStates.Broken)
                                            {
                                                continue;
                                            }

                                            try
                                            {
                                                var fileInfo = new FileInfo(file);

                                                if (fileInfo.LastWriteTimeUtc == cachedEntry.FileSource.TimestampUtc &&
                                                    fileInfo.Length == cachedEntry.FileSource.Length)
                                                {
                                                    continue;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }

                                    // Each failure type maps to state flags and leaves entries
                                    // null; the FileSource is still created, so the cache records
                                    // the file as broken rather than omitting it.
                                    try
                                    {
                                        using (var package = Package.Open(file, false))
                                        {
                                            entries = package.Entries;
                                        }
                                    }
                                    catch (PathTooLongException)
                                    {
                                        entries = null;
                                        fileStates |= FileStates.LongPath | FileStates.Broken;
                                    }
                                    catch (Sims4.GameData.Exceptions.InvalidPackageException)
                                    {
                                        entries = null;
                                        fileStates |= FileStates.Broken | FileStates.Unsupported;
                                    }
                                    catch
                                    {
                                        entries = null;
                                        fileStates |= FileStates.Broken;
                                    }

                                    var fileSource = CreateFileSource(file, fileStates, origin, rootPath, folderSource, folders, ref fileIndex);

                                    // Deleted records and empty entries are dropped; the sequence
                                    // is lazy, so CreateEntry and the Any check below each run the
                                    // filter.
                                    var filteredEntries = entries != null ? entries.Where(k => k.mnCompressionType != CompressionType.DeletedRecord && !k.IsEmpty) : null;

                                    store.CreateEntry(fileSource, filteredEntries);

                                    // Only a package that opened but yielded no usable entries
                                    // gets Skip; for a failed open filteredEntries is null, null
                                    // == false is false, and the file stays merely Broken.
                                    if (fileSource != null && filteredEntries?.Any() == false)
                                    {
                                        fileSource.FileStates |= FileStates.Skip;
                                    }
                                }
                                catch (PathTooLongException)
                                {
                                }
                                catch (Exception)
                                {
                                }

                                #endregion
                            }
                        }
                        catch
                        {
                        }

                        // A cancel inside the file loop stops here, before this folder's
                        // subfolders are queued.
                        if (cancelled)
                        {
                            break;
                        }

                        try
                        {
                            // the folder structure we work with is not that deep; there shouldn't be any problem using standard put at a go approach
                            // not that we use recursion either ...

                            foreach (var directory in Directory.EnumerateDirectories(searchFolder, "*", SearchOption.TopDirectoryOnly))
                            {
                                foundSubfolders.Add(directory);
                                newSearchItemCount += 1;
                            }
                        }
                        catch (PathTooLongException)
                        {
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // This runs in finally, so subfolders found before an enumeration
                            // error are still queued. foundSubfolders is never cleared, so
                            // searchListIndex marks where this folder's new items start. For
                            // example, after 3 then 2 subfolders, the second push reads items 3
                            // and 4.
                            if (newSearchItemCount > 0)
                            {
                                StackListHelpers.PushMany(searchList, foundSubfolders, searchListIndex, newSearchItemCount, true);
                                searchListIndex += newSearchItemCount;
                                newSearchItemCount = 0;
                            }
                        }

                        #endregion
                    }

                    // Leaving before the cleanup keeps a cancelled walk from deleting entries for
                    // files it had not reached yet.
                    if (cancelled)
                    {
                        break;
                    }

                    // For example, if the store held a.package and b.package and only a.package
                    // was enumerated, b.package's entry is removed from store.FileEntries.
                    if (isUpdateMode && existingEntries != null && existingEntries.Count > 0)
                    {
                        var storeEntries = store.FileEntries;

                        foreach (var fentry in existingEntries)
                        {
                            storeEntries.Remove(fentry.Key);
                        }
                    }
                }
                catch
                {
                }
            }

            AddLogMessage("BUILD CACHE DONE");

            // A cancelled run discards the cache if a previous run had completed it, and otherwise
            // keeps the partial cache with _contentCacheCompleted still false.
            if (cancelled)
            {
                if (_contentCacheCompleted)
                {
                    _contentCache = null;
                }
            }
            else
            {
                // A full walk marks the cache complete; in update mode it also clears the pending
                // update request through the ShouldUpdateCache property.
                _contentCacheCompleted = true;
                if (isUpdateMode)
                {
                    ShouldUpdateCache = false;
                }
            }

            // Thrown only after the cache state above is settled, so callers see the cancellation
            // without leaving flags half-updated.
            if (token.IsCancellationRequested)
            {
                token.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// Scans backwards for the last '\' or '/' and returns what precedes it. For example,
        /// C:\Mods\a.package gives C:\Mods, and a string with no separator or a null is returned
        /// unchanged. Used instead of Path.GetDirectoryName for files flagged LongPath.
        /// </summary>
        private static string GetDirectoryName(string path)
        {
            if (path != null)
            {
                var idx = path.Length;

                while ((idx -= 1) > -1)
                {
                    if (path[idx] == Path.DirectorySeparatorChar || path[idx] == Path.AltDirectorySeparatorChar)
                    {
                        break;
                    }
                }

                if (idx > -1)
                {
                    return path.Substring(0, idx);
                }
            }
            return path;
        }
        /// <summary>
        /// Mirror of GetDirectoryName that returns what follows the last separator:
        /// C:\Mods\a.package gives a.package, a trailing separator gives an empty string, and a
        /// path with no separator comes back whole.
        /// </summary>
        private static string GetFileName(string path)
        {
            if (path != null)
            {
                var idx = path.Length;

                while ((idx -= 1) > -1)
                {
                    if (path[idx] == Path.DirectorySeparatorChar || path[idx] == Path.AltDirectorySeparatorChar)
                    {
                        break;
                    }
                }

                if (idx > -1)
                {
                    return path.Substring(idx + 1);
                }
            }
            return path;
        }

        /// <summary>
        /// Builds the FileSource for one file, creating and registering its folder's FolderSource
        /// on first sight. fileStates are OR-ed in last, so flags from a failed open are kept
        /// alongside Broken and External set here.
        /// </summary>
        private FileSource CreateFileSource(string filename, FileStates fileStates, FileOrigin origin, string rootPath, FolderSource root, Dictionary<string, FolderSource> folderOriginCollection, ref int fileIndex)
        {
            FileSource result;

            string fpath = filename;

            FolderSource folderSource;

            // Origins ordered before Common get one FolderSource per subfolder; Common and later
            // origins attach every file straight to the root FolderSource.
            if (origin < FileOrigin.Common)
            {
                // Files flagged LongPath use the manual separator scan instead of
                // Path.GetDirectoryName.
                var folder = (fileStates & FileStates.LongPath) == FileStates.LongPath ? GetDirectoryName(fpath) : Path.GetDirectoryName(fpath);

                // With a null collection a new FolderSource is built for every file and never
                // stored.
                if (folderOriginCollection == null || !folderOriginCollection.TryGetValue(folder, out folderSource))
                {
                    // The name is the folder relative to the root: root C:\Mods and folder
                    // C:\Mods\Hair\Long give Hair\Long, skipping the separator after the root.
                    folderSource = new FolderSource(folder.Substring(rootPath.Length + 1), root);

                    try
                    {
                        folderSource.TimestampUtc = Directory.GetLastWriteTimeUtc(folder);
                    }
                    catch
                    {
                    }

                    if (origin == FileOrigin.Custom)
                    {
                        folderSource.FileStates |= FileStates.External;
                    }

                    if (folderOriginCollection != null)
                    {
                        folderOriginCollection[folder] = folderSource;

                        // fileIndex is incremented only when it is not -1, so a caller passing -1
                        // leaves every new folder's Index as FolderSource sets it.
                        if (fileIndex != -1)
                        {
                            folderSource.Index = fileIndex++;
                        }
                    }
                }
            }
            else
            {
                folderSource = root;
            }

            // Timestamp and length are read in a try; if FileInfo throws they keep whatever
            // FileSource starts with.
            result = new FileSource((fileStates & FileStates.LongPath) == FileStates.LongPath ? GetFileName(fpath) : Path.GetFileName(fpath), origin, folderSource);

            try
            {
                var info = new FileInfo(fpath);

                result.TimestampUtc = info.LastWriteTimeUtc;
                result.Length = info.Length;
            }
            catch
            {
            }

            // A zero length, an empty file for example, marks the file Broken whatever the package
            // open reported.
            if (result.Length == 0)
            {
                result.FileStates |= FileStates.Broken;
            }

            if (origin == FileOrigin.Custom)
            {
                result.FileStates |= FileStates.External;
            }

            result.FileStates |= fileStates;

            return (result);
        }

        /// <summary>
        /// True only for a live, non-empty entry whose type is one of the listed resource types, or
        /// trait data in one of three groups.
        /// </summary>
        private static bool IsCommonEntry(IndexEntry entry)
        {
            if (entry.mnCompressionType == CompressionType.DeletedRecord || entry.IsEmpty)
            {
                return (false);
            }

            // The type is cast to uint so the FileTypes constants and the literal type ids can
            // share one switch.
            switch ((uint)entry.mType)
            {
                case FileTypes.CASPART:
                case FileTypes.SKINTONE:
                case 0x0418FE2A:
                case 0x07936CE0:
                case 0x1C1CF1F7:
                case 0x1D6DF1CF:
                case 0x2FAE983E:
                case FileTypes.OBJCATALOG:
                case 0x3F0C529A:
                case 0x84C23219:
                case 0x9151E6BC:
                case 0x91EDBD3E:
                case 0x99C07284:
                case 0x9A20CD1C:
                case 0x9F5CFF10:
                case 0xA0451CBD:
                case 0xA057811C:
                case 0xA5DFFCF3:
                case 0xA9FADC5D:
                case 0xB0311D0F:
                case 0xB4F762C9:
                case 0xCC09004D:
                case 0xD5F0F921:
                case 0xE7ADA79D:
                case 0xEBCBB16C:
                case 0xF1EDBD86:
                case 0xFE33068E:
                case 0xFF56010C:
                    return true;
                // Trait data counts only for the aspiration, Sim trait and lot trait groups; any
                // other group returns false.
                case FileTypes.TRAIT_DATA:
                    switch (entry.mGroup)
                    {
                        case FileGroups.SimAspiration:
                        case FileGroups.SimTrait:
                        case FileGroups.LotTrait:
                            return true;
                    }
                    return false;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Looks up each id of searchParts in storeItems and, for each hit, adds a reference
        /// carrying resourceType, the cached entry's group, the id and fileSource, and records the
        /// id in matchCollection. Returns true if at least one id matched. A repeated id adds
        /// repeated references, while the HashSet keeps it once.
        /// </summary>
        private bool CollectMatches(uint resourceType, IEnumerable<ulong> searchParts, TypeCache storeItems, FileSource fileSource, List<ResourceKeyRef> itemCollection, HashSet<ulong> matchCollection)
        {
            bool result = false;

            foreach (var item in searchParts)
            {
                if (storeItems.TryGetValue(item, out IndexEntry idxe))
                {
                    itemCollection.Add(new ResourceKeyRef(resourceType, idxe.mGroup, item, null, null, fileSource));
                    matchCollection.Add(item);

                    if (result == false)
                    {
                        result = true;
                    }
                }
            }

            return (result);
        }
        /// <summary>
        /// Same as the overload above, with an optional group filter: with resourceGroup null every
        /// hit counts, otherwise only entries whose group equals it. For example, group 0 keeps
        /// only hits whose cached group is 0.
        /// </summary>
        private bool CollectMatches(uint resourceType, uint? resourceGroup, IEnumerable<ulong> searchParts, TypeCache storeItems, FileSource fileSource, List<ResourceKeyRef> itemCollection, HashSet<ulong> matchCollection)
        {
            bool result = false;

            // groupNegate is true when a group filter was given; groupValue's 0u is only a filler
            // for the unfiltered case, where it is never compared.
            var groupNegate = resourceGroup != null;
            var groupValue = groupNegate ? resourceGroup.Value : 0u;

            foreach (var item in searchParts)
            {
                if (storeItems.TryGetValue(item, out IndexEntry idxe))
                {
                    if (!groupNegate || idxe.mGroup == groupValue)
                    {
                        itemCollection.Add(new ResourceKeyRef(resourceType, idxe.mGroup, item, null, null, fileSource));
                        matchCollection.Add(item);

                        if (result == false)
                        {
                            result = true;
                        }
                    }
                }
            }
            return (result);
        }

        /// <summary>
        /// Same lookup as the first CollectMatches, but writes into a ConcurrentBag and a
        /// ConcurrentDictionary used as a set. Its byte value is always 0, and TryAdd ignores ids
        /// already present.
        /// </summary>
        private bool CollectMatchesParallel(uint resourceType, IEnumerable<ulong> searchParts, TypeCache storeItems, FileSource fileSource, ConcurrentBag<ResourceKeyRef> itemCollection, ConcurrentDictionary<ulong, byte> matchCollection, object syncobj)
        {
            bool result = false;

            foreach (var item in searchParts)
            {
                if (storeItems.TryGetValue(item, out IndexEntry idxe))
                {
                    itemCollection.Add(new ResourceKeyRef(resourceType, idxe.mGroup, item, null, null, fileSource));
                    matchCollection.TryAdd(item, 0);

                    if (result == false)
                    {
                        result = true;
                    }
                }
            }

            return (result);
        }
        /// <summary>
        /// Concurrent-collection counterpart of the group-filtered overload: a null resourceGroup
        /// keeps every hit, otherwise only hits whose cached group equals it are added.
        /// </summary>
        private bool CollectMatchesParallel(uint resourceType, uint? resourceGroup, IEnumerable<ulong> searchParts, TypeCache storeItems, FileSource fileSource, ConcurrentBag<ResourceKeyRef> itemCollection, ConcurrentDictionary<ulong, byte> matchCollection, object syncobj)
        {
            bool result = false;

            var groupNegate = resourceGroup != null;
            var groupValue = groupNegate ? resourceGroup.Value : 0u;

            foreach (var item in searchParts)
            {
                if (storeItems.TryGetValue(item, out IndexEntry idxe))
                {
                    if (!groupNegate || idxe.mGroup == groupValue)
                    {
                        itemCollection.Add(new ResourceKeyRef(resourceType, idxe.mGroup, item, null, null, fileSource));
                        matchCollection.TryAdd(item, 0);

                        if (result == false)
                        {
                            result = true;
                        }
                    }
                }
            }
            return (result);
        }
    }
}
