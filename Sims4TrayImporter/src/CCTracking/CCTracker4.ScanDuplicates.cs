/*
 * Finds package resources that occur in more than one place among cached user-mod, custom-folder
 * and game packages, and builds the per-origin file cache that this search reads. ScanDuplicates
 * calls LoadCache and then makes two passes over the cache. The first pass walks non-game origins
 * and records the first file that owns each resource key, matching SimData and tuning by instance
 * only. It links every later owner as a duplicate of that master. The second pass walks game
 * origins and links each game resource that a mod also holds to the mod's master; the results are
 * merged, optionally narrowed to selected files, and returned nested or flattened. BuildCache
 * fills the trees from folders chosen by GetSearchFoldersEx and sets the FileStates flags (Broken,
 * Unsupported, Skip) that the passes test.
 */
using Sims4.GameData;
using Sims4.GameData.Exceptions;
using Sims4.GameData.PackageHelper;
using Sims4TrayImporter.CCTracking;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using static Sims4.GameData.Package;

namespace Sims4TrayImporter.CCTracking
{
    // =========================================================================================
    internal partial class CCTracker4
    {
        // ---------------------------------------------------------------------------------------
        // Parameters for the methods
        public bool AllowUserModsSearch { get => allowUserModsSearch; set { if (value != allowUserModsSearch) { allowUserModsSearch = value; } } }
        /// <summary>
        /// Gates custom-folder search: GetSearchFoldersEx adds custom folders only while this is
        /// true and the folder array it receives is non-empty.
        /// </summary>
        public bool AllowCustomSearch { get => allowCustomSearch; set { if (value != allowCustomSearch) { allowCustomSearch = value; } } }
        /// <summary>
        /// The setter compares array references, so assigning a different array that holds the same
        /// paths still replaces the stored one.
        /// </summary>
        public string[] CustomSearchFolders { get => customSearchFolders; set { if (value != customSearchFolders) { customSearchFolders = value; } } }
        public bool IncludeOriginals { get => includeOriginals; set => includeOriginals = value; }
        public bool IncludeOrphans { get => includeOrphans; set => includeOrphans = value; }
        public IProgress<object[]> Progress { get => _progress; set => _progress = value; }
        public CCTrackerLog Log { get => _log; set => _log = value; }

        // ---------------------------------------------------------------------------------------
        public IEnumerable<ResourceKeyRef> ScanDuplicates(ScanSources scanSources, FileOrigin commonRole, string[] customFolders, string[] selectedFiles, out List<FileSource> brokenFiles, bool flattenResult, CancellationToken cancellationToken)
        {
            // Normalises the requested folders through GetFullFolderPaths and drops repeats with
            // the platform path comparer. A null result becomes an empty array, which later makes
            // the first pass ignore the Custom origin.
            var customFolderList = new HashSet<string>(GetFullFolderPaths(customFolders) ?? Array.Empty<string>(), EnvironmentHelper.StringComparer).ToArray();
            // Must run before the passes below, since both of them read _contentCache.
            LoadCache(scanSources, customFolderList, cancellationToken);

            // Result map from the key of a master occurrence to a reference whose Duplicates list
            // holds the later occurrences.
            var duplicates = new Dictionary<ResourceKey, ResourceKeyRef>(256);
            // First pass: each exact resource key maps to the first non-game file that held it. In
            // the second pass, a hit here means a game file shares the key with a mod.
            var mapCommonGuids = new Dictionary<ResourceKey, FileSource>(4*1024);
            // First pass: maps a SimData or tuning instance to the master key and reference
            // already created for it, so later matches on the same instance extend one list.
            var mapGameGuids = new Dictionary<ulong, Tuple<ResourceKey, ResourceKeyRef>>(32);
            // First pass: maps a SimData or tuning instance to the first key and file that held
            // it, because these types match on instance whatever their type and group.
            var mapCommonGuids2 = new Dictionary<ulong, Tuple<ResourceKey, FileSource>>(32);
            brokenFiles = new List<FileSource>();
            // Counts files between cancellation checks. It is shared by both passes and is not
            // reset between them.
            int counter = 0;

            // Unless there's a different wish, we'll work with all sources
            if (scanSources == ScanSources.None)
            {
                // None would otherwise fail every flag test below and exclude every origin.
                scanSources = ScanSources.All;
            }

            // If not explicitly specified, treat trusted source files as common
            if (commonRole == FileOrigin.Unknown)
            {
                commonRole = FileOrigin.Common;
            }

            // custom folders are only scanned when requested
            bool scanAllCustoms = (scanSources & ScanSources.Customs) == ScanSources.Customs;

            // Keys that match nothing from earlier files are queued and added to the maps only
            // after the whole file is read. This way two entries of one package never match each
            // other, and the first file to hold a key stays its owner.
            var queue = new Queue<ResourceKey>();
            // Receives only SimData and tuning keys. These keys also go into queue, so their types
            // reach mapCommonGuids and the type set used by the second pass.
            var tuningQueue = new Queue<ResourceKey>();

            // First pass: only origins ordered below Common, that is user mods and custom folders,
            // are indexed; game origins are skipped further down.
            foreach (var treeCache in _contentCache.GetAllOrigins())
            {
                // test for cancellation
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // Origins at or above Common in enum order count as game content.
                if ((scanSources & ScanSources.Game) == 0 && treeCache.Origin >= FileOrigin.Common)
                {
                    continue;
                }

                if ((scanSources & ScanSources.Mods) == 0 && treeCache.Origin == FileOrigin.UserMods)
                {
                    continue;
                }

                if ((scanSources & ScanSources.Customs) == 0 && treeCache.Origin == FileOrigin.Custom)
                {
                    continue;
                }

                // Game origins are left for the second pass, and empty trees are skipped in both
                // passes.
                if (treeCache.Origin >= FileOrigin.Common || treeCache.Count == 0)
                {
                    continue;
                }

                var isCustom = treeCache.Origin == FileOrigin.Custom;
                // Custom files are scanned only when the Customs flag is set and at least one
                // custom folder was given. Passing no folders therefore ignores cached custom
                // content.
                if (isCustom && (!scanAllCustoms || customFolderList.Length == 0))
                    continue;

                // iterate files in cache
                foreach (var kvp in treeCache.FileEntries)
                {
                    // test for cancellation
                    if (counter == 10)
                    {
                        // The token is tested once every eleven files: the counter climbs from 0
                        // to 10, the check runs at 10, and the counter resets to 0.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                        }
                        counter = 0;
                    }
                    else
                    {
                        counter++;
                    }

                    var fileSource = kvp.Value.FileSource;

                    // Broken files are reported here but, per the next test, they are not scanned.
                    if ((fileSource.FileStates & FileStates.Broken) == FileStates.Broken)
                    {
                        brokenFiles.Add(fileSource);
                    }

                    // test if file should be skipped or broken
                    if ((fileSource.FileStates & (FileStates.Broken | FileStates.Unsupported)) != 0 || (fileSource.FileStates & FileStates.Skip) == FileStates.Skip)
                    {
                        continue;
                    }

                    // skip files outside any custom folder
                    if (isCustom)
                    {
                        // If reading the root throws, the exception is swallowed and the file is
                        // scanned as though it sat inside a requested folder.
                        try
                        {
                            // Only the file's root folder is compared, with the same comparer that
                            // built customFolderList.
                            if (!customFolderList.Contains(fileSource.Root.FullName, EnvironmentHelper.StringComparer))
                            {
                                continue;
                            }
                        }
                        catch { }
                    }

                    // expand groups back into instances
                    var indices = kvp.Value.FileCache.Entries?.Where(entry => entry.mnCompressionType != CompressionType.DeletedRecord).Select(entry => new ResourceKey(entry.mType, entry.mGroup, entry.FullInstance)).Distinct();
                    // Deleted records are dropped, and Distinct collapses repeated keys inside one
                    // package before matching. A file without an entry list contributes nothing.
                    if (indices == null)
                    {
                        continue;
                    }

                    // iterate package entries
                    foreach (var resourceKey in indices)
                    {
                        // SimData and tuning resources are matched by instance only
                        if (resourceKey.Type == FileTypes.SIM_DATA || resourceKey.Type == FileTypes.ITUN)
                        {
                            // Example: file A holds (SIM_DATA, group 1, instance 42) and a later
                            // file B holds (ITUN, group 2, instance 42). B finds instance 42 here,
                            // so a master built from A's key is created once and B is added as its
                            // duplicate, although type and group differ.
                            if (mapCommonGuids2.TryGetValue(resourceKey.Instance, out var commonGuid2))
                            {
                                // Ensures one master exists per instance, so a third file with
                                // instance 42 lands in the same list.
                                if (!mapGameGuids.TryGetValue(resourceKey.Instance, out var reference2))
                                {
                                    // The master carries A's key and file and is itself flagged
                                    // IsDuplicate.
                                    var lReferenceFile = new ResourceKeyRef(commonGuid2.Item1.Type, commonGuid2.Item1.Group, commonGuid2.Item1.Instance, null, null, commonGuid2.Item2) { IsDuplicate = true, Duplicates = new List<ResourceKeyRef>() };
                                    reference2 = new Tuple<ResourceKey, ResourceKeyRef>(commonGuid2.Item1, lReferenceFile);
                                    mapGameGuids[resourceKey.Instance] = reference2;
                                    // Stored under the master's key rather than the matching key,
                                    // so duplicates keeps a single entry per instance.
                                    duplicates[commonGuid2.Item1] = reference2.Item2;
                                }
                                // Each later occurrence points back to its master through
                                // DuplicateMaster.
                                reference2.Item2.Duplicates!.Add(new ResourceKeyRef(resourceKey.Type, resourceKey.Group, resourceKey.Instance, null, null, fileSource) { IsDuplicate = true, DuplicateMaster = reference2.Item2 });
                            }
                            else
                            {
                                // No earlier owner yet, so this file takes ownership once the file
                                // is finished.
                                queue.Enqueue(resourceKey);
                                tuningQueue.Enqueue(resourceKey);
                            }
                        }
                        else if (mapCommonGuids.TryGetValue(resourceKey, out var commonGuid))
                        {
                            // Ordinary resources must match type, group and instance exactly. The
                            // master is created on the first match and reused afterwards.
                            if (!duplicates.TryGetValue(resourceKey, out var reference))
                            {
                                duplicates[resourceKey] = reference = new ResourceKeyRef(resourceKey.Type, resourceKey.Group, resourceKey.Instance, null, null, commonGuid) { IsDuplicate = true, Duplicates = new List<ResourceKeyRef>() };
                            }
                            // duplicates[resourceKey] is the same object as reference here, so
                            // DuplicateMaster links back to the master.
                            reference.Duplicates!.Add(new ResourceKeyRef(resourceKey.Type, resourceKey.Group, resourceKey.Instance, null, null, fileSource) { IsDuplicate = true, DuplicateMaster = duplicates[resourceKey] });
                        }
                        else
                        {
                            // An unmatched ordinary key becomes owned by this file after the key
                            // loop.
                            queue.Enqueue(resourceKey);
                        }
                    }

                    // process non-matching items from queue
                    while (queue.Count > 0)
                        mapCommonGuids[queue.Dequeue()] = fileSource;

                    // process non-matching SimData and tuning resources
                    while (tuningQueue.Count > 0)
                    {
                        // Both queues are drained only after the file's keys are processed, so
                        // this file becomes owner of every key that matched nothing earlier.
                        var resourceKey = tuningQueue.Dequeue();
                        // When one package holds a SimData and a tuning resource with the same
                        // instance, both were queued, and the later one overwrites the earlier
                        // here.
                        mapCommonGuids2[resourceKey.Instance] = new Tuple<ResourceKey, FileSource>(resourceKey, fileSource);
                    }
                }
            }

            // test for cancellation
            if (cancellationToken.IsCancellationRequested)
            {
                cancellationToken.ThrowIfCancellationRequested();
            }

            // rescan for duplicates where one resource occurs in a game file and a mod
            var duplicates2 = new Dictionary<ResourceKey, ResourceKeyRef>(duplicates.Count);
            // Second pass: maps an instance to the game entry already created for it, so only the
            // first game file holding an instance is linked. duplicates2 does the same for
            // ordinary keys.
            var mapGameGuids2 = new Dictionary<ulong, Tuple<ResourceKey, ResourceKeyRef>>(duplicates.Count);
            // collect all resource types found in the first pass
            var resourceTypesInGameFiles = new HashSet<uint>(mapCommonGuids.Keys.Select(k => k.Type));

            // Second pass: walks game origins only and matches them against what the mod pass
            // recorded. Game files are never matched against each other.
            foreach (var treeCache in _contentCache.GetAllOrigins())
            {
                // test for cancellation
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                if ((scanSources & ScanSources.Game) == 0 && treeCache.Origin >= FileOrigin.Common)
                {
                    continue;
                }

                if ((scanSources & ScanSources.Mods) == 0 && treeCache.Origin == FileOrigin.UserMods)
                {
                    continue;
                }

                if ((scanSources & ScanSources.Customs) == 0 && treeCache.Origin == FileOrigin.Custom)
                {
                    continue;
                }

                // The reverse of the first-pass test: non-game origins are skipped now.
                if (treeCache.Origin < FileOrigin.Common || treeCache.Count == 0)
                {
                    continue;
                }

                // iterate files in cache
                foreach (var kvp in treeCache.FileEntries)
                {
                    // test for cancellation
                    if (counter == 10)
                    {
                        // The counter carries on from the value left by the first pass.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                        }

                        counter = 0;
                    }
                    else
                    {
                        counter++;
                    }

                    var fileSource = kvp.Value.FileSource;

                    // Broken or unsupported game files are reported but not skipped here. Only the
                    // Skip flag excludes a file, and BuildCache sets it for packages that opened
                    // with no usable entries.
                    if ((fileSource.FileStates & (FileStates.Broken | FileStates.Unsupported)) != 0)
                    {
                        brokenFiles.Add(fileSource);
                    }

                    // test if file should be skipped or broken
                    if ((fileSource.FileStates & FileStates.Skip) != 0)
                    {
                        continue;
                    }

                    // expand groups back into instances
                    var indices = new HashSet<ResourceKey>(kvp.Value.FileCache.Entries?.Where(entry => entry.mnCompressionType != CompressionType.DeletedRecord).Select(entry => new ResourceKey(entry.mType, entry.mGroup, entry.FullInstance))!);

                    // iterate package entries
                    foreach (var resourceKey in indices)
                    {
                        // Keys were deduplicated by the HashSet above, and SimData and tuning
                        // again match on instance only.
                        if (resourceKey.Type == FileTypes.SIM_DATA || resourceKey.Type == FileTypes.ITUN)    // SimData or tuning
                        {
                            // Only checks that some SimData or tuning key came from the mod pass,
                            // which holds because those keys were also queued into mapCommonGuids.
                            // Otherwise no instance lookup is attempted.
                            if (resourceTypesInGameFiles.Contains(FileTypes.SIM_DATA) || resourceTypesInGameFiles.Contains(FileTypes.ITUN))
                            {
                                // Requires a mod owner for the instance and no game entry for it
                                // yet.
                                if (mapCommonGuids2.TryGetValue(resourceKey.Instance, out var commonPair) && !mapGameGuids2.ContainsKey(resourceKey.Instance))
                                {
                                    // build or retrieve index of all references
                                    if (!mapGameGuids.TryGetValue(resourceKey.Instance, out var reference))
                                    {
                                        // No master existed because only one mod file held the
                                        // instance. A new master is built from that file; it is
                                        // not stored in mapGameGuids and not flagged IsDuplicate.
                                        var master = commonPair.Item1;
                                        var master2 = new ResourceKeyRef(master.Type, master.Group, master.Instance, null, null, commonPair.Item2);
                                        reference = new Tuple<ResourceKey, ResourceKeyRef>(master, master2);
                                        reference.Item2.Duplicates = new List<ResourceKeyRef>();
                                    }
                                    // The game file gets a top-level entry whose Duplicates list
                                    // starts with the mod master, so the game copy leads and the
                                    // mod copies follow.
                                    var dupe = new ResourceKeyRef(resourceKey.Type, resourceKey.Group, resourceKey.Instance, null, null, fileSource) { IsDuplicate = true, Duplicates = new List<ResourceKeyRef>() };
                                    dupe.Duplicates.Insert(0, reference.Item2!);
                                    mapGameGuids2[resourceKey.Instance] = new Tuple<ResourceKey, ResourceKeyRef>(resourceKey, dupe);

                                    // Keyed by the game file's own key, which may differ in type
                                    // or group from the master's key.
                                    duplicates2[resourceKey] = dupe;
                                }
                            }
                        }
                        else if (resourceTypesInGameFiles.Contains(resourceKey.Type))
                        {
                            // Exact key match against the mod owners; only the first game file
                            // holding the key is linked.
                            if (mapCommonGuids.TryGetValue(resourceKey, out var commonGuidType) && !duplicates2.ContainsKey(resourceKey))
                            {
                                // build or retrieve index of all references
                                if (!duplicates.TryGetValue(resourceKey, out var reference))
                                {
                                    // Single mod owner: a new master without IsDuplicate is built
                                    // from that mod file.
                                    reference = new ResourceKeyRef(resourceKey.Type, resourceKey.Group, resourceKey.Instance, null, null, commonGuidType);
                                    reference.Duplicates = new List<ResourceKeyRef>();
                                }

                                // create a new reference entry for the game file and link it to the mod's entry
                                var dupe = new ResourceKeyRef(resourceKey.Type, resourceKey.Group, resourceKey.Instance, null, null, fileSource) { IsDuplicate = true, Duplicates = new List<ResourceKeyRef>() };
                                // Insert(0) puts the mod master first in the game entry's list.
                                dupe.Duplicates.Insert(0, reference);
                                duplicates2[resourceKey] = dupe;
                            }
                        }
                    }
                }
            }

            // merge all resources into the result
            foreach (var kvp in duplicates2)
            {
                // Overwrites by key. For ordinary types, the game entry replaces the mod master
                // stored under the same key, and that master stays reachable as the game entry's
                // first duplicate. Example: mods A and B and game file G all hold key K. Pass one
                // stores master A with duplicate B; pass two makes G with duplicates [A], and K
                // now maps to G. Instance matches can have different keys, so both entries may
                // remain.
                duplicates[kvp.Key] = kvp.Value;
            }

            // test for cancellation
            if (cancellationToken.IsCancellationRequested)
            {
                cancellationToken.ThrowIfCancellationRequested();
            }

            // A non-empty selection keeps only results that touch the selected files; null or
            // empty returns everything.
            if (selectedFiles != null && selectedFiles.Length > 0)
            {
                // The FileSource overload returns a List, so the cast yields the filtered list.
                if (brokenFiles?.Count > 0)
                    brokenFiles = FilterResult(brokenFiles, selectedFiles) as List<FileSource>;
                // When flattenResult is false, the flattened sequence is returned; when it is
                // true, the top-level references come back with their Duplicates lists intact.
                if (!flattenResult)
                    return FlattenScanDuplicates(FilterResult(duplicates.Values, selectedFiles));
                else
                    return FilterResult(duplicates.Values, selectedFiles);
            }
            else
            {
                if (!flattenResult)
                    return FlattenScanDuplicates(duplicates.Values);
                else
                    return duplicates.Values;
            }
        }

        /// <summary>
        /// Keeps a reference when its own file, or any file in its direct Duplicates, is among
        /// selectedFiles, compared by full name with ordinal ignore-case. Deeper levels are not
        /// searched, and input order is preserved.
        /// </summary>
        private IEnumerable<ResourceKeyRef> FilterResult(IEnumerable<ResourceKeyRef> references, string[] selectedFiles)
        {
            // Materialises the input once so it can be indexed.
            var list = new List<ResourceKeyRef>(references);
            var result = new List<ResourceKeyRef>(32);

            for (int rcount = list.Count, rindex = 0; rindex < rcount; rindex++)
            {
                if (selectedFiles.Contains(list[rindex].FileSource.FullName, StringComparer.OrdinalIgnoreCase))
                    result.Add(list[rindex]);

                else if (list[rindex].HasDuplicates)
                {
                    bool containsFile = false;
                    foreach (var entry in list[rindex].Duplicates!)
                    {
                        if (selectedFiles.Contains(entry.FileSource.FullName, StringComparer.OrdinalIgnoreCase))
                        {
                            containsFile = true;
                            break;
                        }
                    }
                    if (containsFile)
                        result.Add(list[rindex]);
                }
            }
            return result;
        }

        /// <summary>
        /// Same full-name test for plain file sources, keeping their input order.
        /// </summary>
        private IEnumerable<FileSource> FilterResult(IEnumerable<FileSource> filesources, string[] selectedFiles)
        {
            var result = new List<FileSource>(32);
            foreach (var filesource in filesources)
            {
                if (selectedFiles.Contains(filesource.FullName, StringComparer.OrdinalIgnoreCase))
                    result.Add(filesource);
            }
            return result;
        }

       /// <summary>
       /// Lazily yields each reference followed by its direct Duplicates; nothing below that level
       /// is expanded. After the merge, a game entry is therefore followed by its mod master but
       /// not by that master's own duplicates. Work happens when the caller iterates, not when
       /// ScanDuplicates returns.
       /// </summary>
       private IEnumerable<ResourceKeyRef> FlattenScanDuplicates(IEnumerable<ResourceKeyRef> references)
        {
            foreach (var reference in references)
            {
                yield return reference;
                foreach (var duplicate in reference.Duplicates!)
                {
                    yield return duplicate;
                }
            }
        }

        private Func<IndexEntry, bool> IsCommonEntryFunc = IsCommonEntry;

        private readonly uint[] OverlayTextureTypes = new uint[] { 0xB6C8B6A0, FileTypes.IMG_RLE2 };
        private readonly uint[] MaterialTextureTypes = new uint[] { FileTypes.IMG_RLE2, 0x2BC04EDF };
        private readonly uint[] BumpMapTextureTypes = new uint[] { FileTypes.IMG_RLE2 };

        /// <summary>
        /// Sets the two options, which can also be changed later through IncludeOriginals and
        /// IncludeOrphans.
        /// </summary>
        public CCTracker4(bool includeOriginals = false, bool includeOrphans = false) : base()
        {
            this.includeOriginals = includeOriginals;
            this.includeOrphans = includeOrphans;
        }

        /// <summary>
        /// Returns game folders in the order Common, Packs, Deltas and user mods. When allowed,
        /// these are followed by custom folders that exist, are not repeats and do not overlap a
        /// predefined folder. A failure during custom filtering is logged and falls back to the
        /// predefined folders alone.
        /// </summary>
        private IEnumerable<FolderSource> GetSearchFoldersEx(string[] customFolders)
        {
            StringComparer pathComparer;
            // These sequences are lazy, so ResourceFinder3 is queried again each time
            // predefinedFolders is enumerated.
            var commonFolders = ResourceFinder3.GetGameDirectories(GameDirectories.Common).Select(k => new FolderSource(k, FileOrigin.Common));
            var packFolders = ResourceFinder3.GetGameDirectories(GameDirectories.Packs).Select(k => new FolderSource(k, FileOrigin.Packs));
            var deltaFolders = ResourceFinder3.GetGameDirectories(GameDirectories.Deltas).Select(k => new FolderSource(k, FileOrigin.Deltas));
            var userFolders = ResourceFinder3.GetGameDirectories(GameDirectories.CustomContent).Select(k => new FolderSource(k, FileOrigin.UserMods));
            var predefinedFolders = Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(commonFolders, packFolders), deltaFolders), userFolders);
            var searchCustomFolders = new List<FolderSource>();
            StringComparison pathCompare;

            // Windows paths are compared ignoring case and other platforms exactly. The same
            // choice drives both sorting and segment comparison.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                pathComparer = StringComparer.OrdinalIgnoreCase;
                pathCompare = StringComparison.OrdinalIgnoreCase;
            }
            else
            {
                pathComparer = StringComparer.Ordinal;
                pathCompare = StringComparison.Ordinal;
            }

            // Without permission or without folders, the custom list is ignored entirely.
            if (allowCustomSearch && customFolders != null && customFolders.Length > 0)
            {
                // add all existing custom folders
                foreach (var folder in customFolders)
                {
                    try
                    {
                        // Environment variables are expanded before the path is made absolute.
                        // Folders that are missing, or whose paths throw, are dropped silently.
                        var fullFilepath = Path.GetFullPath(Environment.ExpandEnvironmentVariables(folder));
                        if (!Directory.Exists(fullFilepath))
                            continue;
                        searchCustomFolders.Add(new FolderSource(fullFilepath, FileOrigin.Custom));
                    }
                    catch
                    {
                        continue;
                    }
                }

                // sort list of custom folders and remove children
                try
                {
                    // Sorting places equal paths next to each other, so the loop below compares
                    // each entry only with its predecessor.
                    searchCustomFolders.Sort((a, b) => pathComparer.Compare(a.FullName, b.FullName));

                    const char PathSeparatorSlashChar = '/';
                    const char PathSeparatorBackslashChar = '\\';
                    for (int index = 1; index < searchCustomFolders.Count; index++)
                    {
                        // Trailing separators are trimmed and both separator kinds split the path,
                        // so D:\Mods and D:\Mods\ yield the same segments.
                        var folder = searchCustomFolders[index].FullName.TrimEnd(new char[] { PathSeparatorSlashChar, PathSeparatorBackslashChar }).Split(new char[] { PathSeparatorSlashChar, PathSeparatorBackslashChar });
                        var lastFolder = searchCustomFolders[index - 1].FullName.TrimEnd(new char[] { PathSeparatorSlashChar, PathSeparatorBackslashChar }).Split(new char[] { PathSeparatorSlashChar, PathSeparatorBackslashChar });

                        // An entry is removed when all of its segments equal the leading segments
                        // of the previous entry. Example: sorted D:\Mods then D:\Mods\ give
                        // identical segments, so the second is removed. D:\Mods then D:\Mods\Sub
                        // keeps both, because the later one is longer.
                        if (lastFolder.Length >= folder.Length)
                        {
                            int max = folder.Length;
                            int i;
                            for (i = 0; i < max; i++)
                            {
                                if (!folder[i].Equals(lastFolder[i], pathCompare))
                                {
                                    break;
                                }
                            }
                            if (i == folder.Length)
                            {
                                // index-- keeps the loop on the same position, so the next entry
                                // is compared with the surviving predecessor.
                                searchCustomFolders.RemoveAt(index--);
                            }
                        }
                    }

                    // Reached with an empty list when every requested folder was missing or failed
                    // to resolve.
                    if (searchCustomFolders.Count == 0)
                    {
                        return predefinedFolders;
                    }

                    // remove a custom folder if it overlaps a predefined folder
                    var predefinedFolderArray = predefinedFolders.ToArray();
                    try
                    {
                        foreach (var parentFolder in predefinedFolderArray)
                        {
                            var parent = parentFolder.FullName.TrimEnd(new char[] { PathSeparatorSlashChar, PathSeparatorBackslashChar }).Split(new char[] { PathSeparatorSlashChar, PathSeparatorBackslashChar });

                            for (int index2 = 0; index2 < searchCustomFolders.Count; index2++)
                            {
                                var childFolder = searchCustomFolders[index2].FullName.TrimEnd(new char[] { PathSeparatorSlashChar, PathSeparatorBackslashChar }).Split(new char[] { PathSeparatorSlashChar, PathSeparatorBackslashChar });

                                // Only the shared leading segments are compared, so a custom
                                // folder is removed when it equals, contains or lies inside a
                                // predefined folder. Example: predefined C:\Games\Mods against
                                // custom C:\Games compares two equal segments, so C:\Games is
                                // dropped; C:\Other differs at the second segment and stays.
                                var max = Math.Min(parent.Length, childFolder.Length);
                                int i;
                                for (i = 0; i < max; i++)
                                {
                                    if (!parent[i].Equals(childFolder[i], pathCompare))
                                    {
                                        break;
                                    }
                                }
                                if (i == max)
                                {
                                    // index2-- re-examines the entry that slid into the freed
                                    // slot.
                                    searchCustomFolders.RemoveAt(index2--);
                                }
                            }
                        }
                        // add predefined folders in front of custom folders
                        searchCustomFolders.InsertRange(0, predefinedFolderArray);
                        // Predefined folders come first, so BuildCache numbers them before any
                        // custom folder.
                        return searchCustomFolders;
                    }
                    catch (Exception ex)
                    {
                        this.AddLogError(ex, true);
                    }

                    // Reached only after a logged failure in the overlap check; the partly
                    // filtered custom list is discarded.
                    return predefinedFolderArray;
                }
                catch (Exception ex)
                {
                    // A failure while sorting or removing repeats also ends in the predefined
                    // folders below.
                    this.AddLogError(ex, true);
                }
            }

            return predefinedFolders;
        }

        /// <summary>
        /// Picks the Directory.EnumerateFiles pattern: AnyBuilds for the three game origins, and
        /// AllPackages for user mods, custom folders and any other value.
        /// </summary>
        private string GetAllowedFiles(FileOrigin origin)
        {
            switch (origin)
            {
                case FileOrigin.Common:
                    return AnyBuilds;
                case FileOrigin.Packs:
                    return AnyBuilds;
                case FileOrigin.Deltas:
                    return AnyBuilds;
                default:
                    return AllPackages;
            }
        }

        /// <summary>
        /// whether to update cache folders
        /// </summary>
        public bool ShouldUpdateCache { get => _shouldUpdateCache || _contentCache?.ShouldUpdateCache == true; set { _shouldUpdateCache = value; if (_contentCache != null) _contentCache.ShouldUpdateCache = value; } }
        /// <summary>
        /// When no cache exists, creates one with all five origin trees and ignores updateOrigins.
        /// Otherwise, replaces each tree named in updateOrigins with an empty one so BuildCache can
        /// refill it, and leaves the other trees untouched.
        /// </summary>
        private void EnsureCache(FolderOriginFlags updateOrigins, ref ContentCache contentCache)
        {
            if (contentCache == null)
            {
                contentCache = new ContentCache()
                {
                    Commons = new FileTreeCache(FileOrigin.Common),
                    Deltas = new FileTreeCache(FileOrigin.Deltas),
                    Packs = new FileTreeCache(FileOrigin.Packs),
                    UserMods = new FileTreeCache(FileOrigin.UserMods),
                    Customs = new FileTreeCache(FileOrigin.Custom)
                };
                return;
            }

            if ((updateOrigins & FolderOriginFlags.Custom) == FolderOriginFlags.Custom)
                contentCache.Customs = new FileTreeCache(FileOrigin.Custom);

            if ((updateOrigins & FolderOriginFlags.UserMods) == FolderOriginFlags.UserMods)
                contentCache.UserMods = new FileTreeCache(FileOrigin.UserMods);

            if ((updateOrigins & FolderOriginFlags.Common) == FolderOriginFlags.Common)
                contentCache.Commons = new FileTreeCache(FileOrigin.Common);

            if ((updateOrigins & FolderOriginFlags.Packs) == FolderOriginFlags.Packs)
                contentCache.Packs = new FileTreeCache(FileOrigin.Packs);

            if ((updateOrigins & FolderOriginFlags.Deltas) == FolderOriginFlags.Deltas)
                contentCache.Deltas = new FileTreeCache(FileOrigin.Deltas);
        }

        /// <summary>
        /// Rescans the folders of each origin named in updateOrigins and records every matching
        /// file with its usable entries. On cancellation, the whole cache is dropped and
        /// OperationCanceledException is thrown.
        /// </summary>
        private void BuildCache(string[] customFolders, FolderOriginFlags updateOrigins, CancellationToken token)
        {
            AddLogMessage("BUILD CACHE");

            // Runs before the None check, so even a call naming no origins leaves a cache object
            // in place.
            EnsureCache(updateOrigins, ref _contentCache);

            AddLogMessage("- updateOrigins: " + updateOrigins.ToString());

            if (updateOrigins == FolderOriginFlags.None)
                return;

            // Materialised once; its order decides the index numbers handed out below.
            var folderList = GetSearchFoldersEx(customFolders).ToArray();

            // Per-origin map from folder path to folder, passed to CreateFileSource together with
            // the folder being scanned.
            var indexFolderList = new Dictionary<FileOrigin, Dictionary<string, FolderSource>>
            {
                { FileOrigin.Custom, new Dictionary<string, FolderSource>(16) },
                { FileOrigin.UserMods, new Dictionary<string, FolderSource>(16) },
                { FileOrigin.Common, new Dictionary<string, FolderSource>(1) },
                { FileOrigin.Packs, new Dictionary<string, FolderSource>(16) },
                { FileOrigin.Deltas, new Dictionary<string, FolderSource>(16) },
            };

            AddLogMessage("- folderList: " + folderList?.Length);

            bool hasCanceled = false;
            // One running counter numbers folders and files alike, and CreateFileSource also
            // receives it by reference.
            int cacheIndex = 0;
            foreach (FolderSource folder in folderList)
            {
                // The token is checked per folder and per file. The inner break only leaves the
                // file loop, and the next folder iteration catches the request and leaves the
                // outer loop.
                if (token.IsCancellationRequested)
                {
                    hasCanceled = true;
                    break;
                }
                try
                {
                    // The index is taken before the origin filter, so folders of origins not being
                    // updated still consume a number.
                    folder.Index = cacheIndex++;
                    FileOrigin cachedFileOrigin = folder.Origin;
                    FileTreeCache cache;
                    FolderOriginFlags folderFlags = FolderOriginToFlags(cachedFileOrigin);

                    if ((updateOrigins & folderFlags) == 0)
                    {
                        continue;
                    }

                    // Fills the tree that EnsureCache has just replaced for this origin.
                    cache = _contentCache[cachedFileOrigin];
                    string fullfileName = folder.FullName;
                    folder.TimestampUtc = Directory.GetLastWriteTimeUtc(fullfileName);
                    if (cachedFileOrigin == FileOrigin.Custom)
                        folder.FileStates |= FileStates.External;

                    var folderEntries = indexFolderList[cachedFileOrigin];
                    folderEntries[fullfileName] = folder;

                    // Searches all subdirectories with the origin's pattern. An exception while
                    // enumerating ends this folder through the outer catch, and scanning moves on
                    // to the next folder.
                    foreach (string fileName in Directory.EnumerateFiles(fullfileName, GetAllowedFiles(cachedFileOrigin), SearchOption.AllDirectories))
                    {
                        if (token.IsCancellationRequested)
                        {
                            hasCanceled = true;
                            break;
                        }
                        try
                        {
                            IndexEntry[]? indices;
                            FileStates fileState = FileStates.None;

                            FileSource cachedFile;
                            // cache file access
                            try
                            {
                                // open file and load records
                                using (var package = Package.Open(fileName, false))
                                {
                                    // Only the index entries are kept, and the package is closed
                                    // straight away.
                                    indices = package.Entries;
                                }
                            }
                            catch (PathTooLongException)
                            {
                                indices = null;
                                // Open failures still produce a file record, with indices null and
                                // flags giving the reason: LongPath, Unsupported, or Broken alone
                                // for any other error. ScanDuplicates reports such files through
                                // brokenFiles.
                                fileState |= FileStates.LongPath | FileStates.Broken;
                            }
                            catch (InvalidPackageException ipex)
                            {
                                indices = null;
                                fileState |= FileStates.Unsupported | FileStates.Broken;
                            }
                            catch
                            {
                                indices = null;
                                fileState |= FileStates.Broken;
                            }

                            // add file entry
                            cachedFile = CreateFileSource(fileName, fileState, cachedFileOrigin, fullfileName, folder, folderEntries, ref cacheIndex);

                            // add children
                            var validEntries = indices?.Where(k => k.mnCompressionType != CompressionType.DeletedRecord && !k.IsEmpty);
                            // validEntries is a lazy filter over indices that drops deleted and
                            // empty records; it stays null when the open failed.
                            cache.CreateEntry(cachedFile, validEntries);

                            // complete file setup
                            cachedFile.Index = cacheIndex++;

                            // false == null is false, so a file that failed to open is not marked
                            // Skip; only a package that opened with no usable entries is. Example:
                            // an empty indices array makes Any() false and sets Skip, while null
                            // indices leave the comparison false and set nothing.
                            if (false == validEntries?.Any())
                                cachedFile.FileStates |= FileStates.Skip;
                        }
                        catch (PathTooLongException)
                        {
                            continue;
                        }
                        catch (Exception)
                        {
                            // An error on a single file skips just that file.
                            continue;
                        }
                    }
                }
                catch
                {
                    // An error at folder level, such as reading the timestamp, skips the rest of
                    // that folder.
                    continue;
                }
            }
            // Logged even when the loop was cancelled.
            AddLogMessage("BUILD CACHE DONE");

            // A cancelled build leaves trees half filled, so the cache is dropped and a later call
            // must rebuild it.
            if (hasCanceled)
            {
                // clear cache when aborting due to parallel function calls
                _contentCache = null!;
            }

            // A request that arrives after the loop finished also throws here, but the completed
            // cache is kept.
            if (token.IsCancellationRequested)
                token.ThrowIfCancellationRequested();
        }
    }
}
