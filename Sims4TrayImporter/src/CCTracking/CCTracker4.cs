/*
 * Finds which package files a set of tray items uses and which it does not, working from a static
 * package index that every instance shares. FindUsages collects resource ids from each tray item
 * in parallel and merges them into sorted, deduplicated lists. It then resolves those ids to
 * locations with BuildPackageList, runs Pass2 on the result, and passes it to BuildUsageList.
 * BuildUsageList ties each located resource back to the tray items that need it and adds
 * dependency references under their parent's owners. It then merge-joins these results with the
 * cached file list so that unreferenced packages also appear. LoadCache must have filled the index
 * first: it drops parts that report changes, rebuilds, and keeps monitors switched off while
 * building.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using SharpCompress.Common;
using Sims4.Common;
using Sims4.GameData;
using Sims4.GameInfo;
using Sims4.UserData;
using Sims4TrayImporter.Extensions;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CompressionMode = System.IO.Compression.CompressionMode;
using Task = System.Threading.Tasks.Task;

namespace Sims4TrayImporter.CCTracking
{
    internal partial class CCTracker4
    {
        const int currentVersion = 3;
        /// <summary>
        /// The three cache file names carry the same v3 suffix as the value of currentVersion.
        /// </summary>
        const string common_pps_filename = "common_packages_v3.cache";
        const string other_pps_filename = "other_packages_v3.cache";
        const string custom_pps_filename = "custom_packages_v3.cache";

        /// <summary>
        /// Sources this instance has asked BuildCache to build. It is only ever OR-ed here, so once
        /// Customs is set, later LoadCache calls keep building custom folders even when no folders
        /// are passed.
        /// </summary>
        ScanSources _cachedSources;
        bool allowUserModsSearch = false;
        bool allowCustomSearch = false;
        string[] customSearchFolders = null;
        bool includeOriginals = false;
        bool includeOrphans = false;
        IProgress<object[]> _progress = null;
        CCTrackerLog _log;

        /// <summary>
        /// In these patterns "?" is one character and "*" is any run. BothBuilds matches both
        /// ClientFullBuild0.package and ClientDeltaBuild0.package, and BothBuildsEx also accepts
        /// any final digit.
        /// </summary>
        const string BothBuilds = "Client??l?*Build0.package";
        const string BothBuildsEx = "Client??l?*Build?.package";
        const string FullBuildOnly = "ClientFullBuild0.package";
        const string DeltaBuildOnly = "ClientDeltaBuild0.package";
        const string AnyBuilds = "*Build?.package";
        const string CommonBuilds = "*Build0.package";
        const string AllPackages = "*.package";

        /// <summary>
        /// Static, so every CCTracker4 instance reads and rebuilds the same index. The other two
        /// flags are not read in this part of the class.
        /// </summary>
        static ContentCache _contentCache = null;
        static bool _contentCacheCompleted = false;
        static bool _shouldUpdateCache = false;

        int progressValue;
        int progressMaximum;

        private FolderOriginFlags FolderOriginToFlags(FileOrigin folderOrigin)
        {
            // Origin n maps to bit n-1: origin 1 gives flag 1 and origin 3 gives flag 4. Zero maps
            // to None.
            return folderOrigin == 0 ? FolderOriginFlags.None : (FolderOriginFlags)(1 << ((int)folderOrigin - 1));
        }

        private FolderOriginFlags FolderOriginToFlags(FileOrigin[] folderOrigins)
        {
            FolderOriginFlags result = FolderOriginFlags.None;
            if (folderOrigins != null)
                for (int i = 0; i < folderOrigins.Length; i++)
                    result |= folderOrigins[i] > 0 ? (FolderOriginFlags)(1 << ((int)folderOrigins[i] - 1)) : (FolderOriginFlags)folderOrigins[i];
            return result;
        }

        void LoadCache(string[] customFolders, CancellationToken cancellationToken)
        {
            LoadCache(ScanSources.Default, customFolders, cancellationToken);
        }

        /// <summary>
        /// Rebuilds only what is stale or newly requested. Monitors are off between the
        /// invalidation checks and the end of the method, so changes made by the build itself are
        /// not reported.
        /// </summary>
        void LoadCache(ScanSources scanSources, string[] customFolders, CancellationToken cancellationToken)
        {
            if (_contentCache != null)
            {
                // Custom changes invalidate only the custom tree: an empty tree replaces it and
                // the game and mod parts are kept.
                if (_contentCache.Customs != null && _contentCache.Customs.ContainsChanges())
                {
                    _contentCache.Customs = new FileTreeCache(FileOrigin.Custom);
                }

                // A change in any origin after Custom discards the whole cache, so the Game and
                // Mods build below runs again if scanSources allows it.
                if (_contentCache.GetAllOrigins().Any(k => k.Origin > FileOrigin.Custom && k.ContainsChanges()))
                {
                    _contentCache = null;
                }

                _contentCache?.EnableMonitors(false);
            }

            // Builds non-custom origins when there is no cache, or when this instance has not yet
            // built Game or Mods.
            if (_contentCache == null || (_cachedSources & (ScanSources.Game | ScanSources.Mods)) == 0)
            {
                // A scanSources of zero counts as every source.
                if (scanSources == 0 || (scanSources & (ScanSources.Game | ScanSources.Mods)) != 0)
                {
                    _cachedSources |= ScanSources.Game | ScanSources.Mods;
                    BuildCache(null, FolderOriginFlags.AllNonCustom, cancellationToken);
                }
            }

            // Custom folders are built when custom search is allowed and some folder list is
            // non-empty, or when Customs was built on an earlier call.
            if ((allowCustomSearch && ((customFolders != null && customFolders.Length != 0) || (customSearchFolders != null && customSearchFolders.Length != 0))) ||
                (_cachedSources & ScanSources.Customs) != 0)
            {
                if (scanSources == 0 || (scanSources & ScanSources.Customs) != 0)
                {
                    _cachedSources |= ScanSources.Customs;
                    // A non-empty parameter list wins over customSearchFolders.
                    var searchFolders = customFolders != null && customFolders.Length != 0 ? customFolders : customSearchFolders;
                    BuildCache(searchFolders, FolderOriginFlags.Custom, cancellationToken);
                }
            }

            _contentCache?.EnableMonitors(true);
        }

        public static void ResetCache()
        {
            // Only the static index is cleared. _cachedSources keeps its bits, but the next
            // LoadCache sees a null cache and rebuilds Game and Mods anyway.
            _contentCache = null;
        }

        public static bool TryGetFromCache(FileOrigin folderOrigin, string filename, out FileCache value)
        {
            // False with a null value when there is no cache, when the origin is absent or null,
            // or when the file name has no entry.
            if (_contentCache?.TryGetOrigin(folderOrigin, out var sharedCache) == true &&
                sharedCache != null &&
                sharedCache.TryGetEntry(filename, out var entry))
            {
                value = entry.FileCache;
                return true;
            }

            value = null;
            return false;
        }

        public static FileCache GetFromCacheOrDefault(FileOrigin folderOrigin, string filename)
        {
            return TryGetFromCache(folderOrigin, filename, out var outVal) ? outVal : default;
        }

        /// <summary>
        /// The steps must run in this order: the merged id lists feed BuildPackageList, and Pass2
        /// works on the same reference list before BuildUsageList reads it.
        /// </summary>
        public PackageUsage[] FindUsages(IEnumerable<TrayItem> trayItems, CancellationToken cancellationToken, Func<TrayItem, TrayContentFileAll> binaryLoader = null)
        {
            AddLogMessage("BEGIN SCAN  - " + DateTime.Now.ToString());

            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            TrayItem[] trayItemKeys;
            SearchLists[] trayItemCollections;
            var lists = CollectAllResources(trayItems, out trayItemKeys, out trayItemCollections, cancellationToken, binaryLoader);

            AddLogMessage("BUILD PACKAGE LIST");

            if (cancellationToken.IsCancellationRequested) cancellationToken.ThrowIfCancellationRequested();

            // One snapshot of the folder field goes to both BuildPackageList and BuildUsageList,
            // so both steps use the same folders.
            var customFolders = customSearchFolders;
            var resourceKeyRefs = BuildPackageList(customFolders, lists, cancellationToken);

            Pass2(resourceKeyRefs, cancellationToken);

            var resultList = BuildUsageList(resourceKeyRefs, trayItemKeys, trayItemCollections, customFolders, cancellationToken);

            AddLogMessage("END SCAN  - " + DateTime.Now.ToString());

            return resultList;
        }

        SearchLists CollectAllResources(IEnumerable<TrayItem> trayItems, out TrayItem[] trayItemKeys, out SearchLists[] trayItemCollections, CancellationToken cancellationToken, Func<TrayItem, TrayContentFileAll> binaryLoader = null)
        {
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            // The input is materialized once, so index i names the same tray item in trayItemKeys
            // and in trayItemCollections.
            trayItemKeys = trayItems.ToArray();
            trayItemCollections = new SearchLists[trayItemKeys.Length];

            if (trayItemKeys.Length > 0)
            {
                var input = trayItemKeys;
                var output = trayItemCollections;
                // Each iteration writes only its own slot, so no lock is needed. On cancellation
                // state.Stop prevents new iterations, and slots that never ran stay null, which
                // the loops below skip.
                Parallel.For(0, input.Length, (index, state) =>
                {
                    output[index] = CollectResources(input[index], cancellationToken, binaryLoader);
                    if (cancellationToken.IsCancellationRequested)
                        state.Stop();
                });
            }

            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            // With no tray items the lists object is returned without any of its fields assigned.
            var lists = new SearchLists();
            if (trayItemCollections.Length > 0)
            {
                // Sorted sets drop duplicates across tray items: two sims wearing the same CAS
                // part contribute its id once, and the arrays come out in ascending order.
                var lCASParts = new SortedSet<ulong>();
                var lSkinTones = new SortedSet<ulong>();
                var lSimAspirations = new SortedSet<ulong>();
                var lSimTraits = new SortedSet<ulong>();
                var lCASPresets = new SortedSet<ulong>();
                var lFaceSliders = new SortedSet<ulong>();
                var lBodySliders = new SortedSet<ulong>();

                foreach (var collected in trayItemCollections)
                {
                    if (collected == null)
                        continue;

                    lCASParts.UnionWithIfNotNull(collected.CASParts);
                    lSkinTones.UnionWithIfNotNull(collected.SkinTones);
                    lSimAspirations.UnionWithIfNotNull(collected.SimAspirations);
                    lSimTraits.UnionWithIfNotNull(collected.SimTraits);
                    lCASPresets.UnionWithIfNotNull(collected.CASPresets);
                    lFaceSliders.UnionWithIfNotNull(collected.FaceSliders);
                    lBodySliders.UnionWithIfNotNull(collected.BodySliders);
                }

                var lObjects = new SortedSet<ulong>();
                var lResourceKeys = new SortedSet<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey>();
                var lLotTraits = new SortedSet<ulong>();

                foreach (var collected in trayItemCollections)
                {
                    if (collected == null)
                        continue;

                    lObjects.UnionWithIfNotNull(collected.Objects);
                    lResourceKeys.UnionWithIfNotNull(collected.ResourceKeys);
                    lLotTraits.UnionWithIfNotNull(collected.LotTraits);
                }

                lists.CASParts = lCASParts.ToArray();
                lists.SkinTones = lSkinTones.ToArray();
                lists.SimAspirations = lSimAspirations.ToArray();
                lists.SimTraits = lSimTraits.ToArray();
                lists.CASPresets = lCASPresets.ToArray();
                lists.FaceSliders = lFaceSliders.ToArray();
                lists.BodySliders = lBodySliders.ToArray();
                lists.Objects = lObjects.ToArray();
                lists.ResourceKeys = lResourceKeys.ToArray();
                lists.LotTraits = lLotTraits.ToArray();
            }
            return lists;
        }

        /// <summary>
        /// Builds one PackageUsage per package path that a tray item directly matches or that holds
        /// a dependency of a match. It returns the used and unused packages of the Custom and
        /// UserMods origins in path order.
        /// </summary>
        PackageUsage[] BuildUsageList(List<ResourceKeyRef> resourceKeyRefs, TrayItem[] trayItemKeys, SearchLists[] trayItemCollections, string[] customFolders, CancellationToken cancellationToken)
        {
            var resultList = new Dictionary<string, PackageUsage>(32);
            const int MaxColumns = 3;
            var columnIds = new uint[MaxColumns];
            var columnCollections = new ulong[MaxColumns][];
            // Stays 1 for single-column types. Multi-column types raise it and the reset after the
            // column loop brings it back.
            var targetColumnsCount = 1;
            // The user profile folder, which ToShortPath strips from each package path.
            var internalSims3Path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify);

            // Grouping by location lets every reference found in one package file land in that
            // file's PackageUsage.
            foreach (var resourceKeyRefGroup in resourceKeyRefs.GroupBy(k => k.Location))
            {
                if (resourceKeyRefGroup.Key != null)
                {
                    foreach (var item in resourceKeyRefGroup)
                    {
                        // break, not continue: a reference outside the Custom to Mods range also
                        // ends the rest of its group.
                        if (item.Origin < FileOrigin.Custom)
                            break;

                        if (item.Origin > FileOrigin.Mods)
                            break;

                        // Every located resource is tested against every tray item, so one
                        // resource can gain several owners.
                        for (var i = 0; i < trayItemCollections.Length; i++)
                        {
                            if (trayItemCollections[i] != null)
                            {
                                var deferTypeTest = false;
                                // Picks which id lists hold this resource type's instances.
                                // columnIds decide whether a column also requires a specific
                                // group.
                                switch (item.Key.Type)
                                {
                                    case Sims4.GameData.PackageHelper.FileTypes.CASPART:
                                        columnCollections[0] = trayItemCollections[i].CASParts;
                                        break;
                                    case Sims4.GameData.PackageHelper.FileTypes.SKINTONE:
                                        columnCollections[0] = trayItemCollections[i].SkinTones;
                                        break;
                                    // Trait data is split by group: a key whose group equals
                                    // SimTrait is looked up only in SimTraits. Both other columns
                                    // are passed over because their ids differ from its group.
                                    case Sims4.GameData.PackageHelper.FileTypes.TRAIT_DATA:
                                        columnCollections[0] = trayItemCollections[i].SimAspirations;
                                        columnCollections[1] = trayItemCollections[i].SimTraits;
                                        columnCollections[2] = trayItemCollections[i].LotTraits;
                                        columnIds[0] = Sims4.GameData.PackageHelper.FileGroups.SimAspiration;
                                        columnIds[1] = Sims4.GameData.PackageHelper.FileGroups.SimTrait;
                                        columnIds[2] = Sims4.GameData.PackageHelper.FileGroups.LotTrait;
                                        targetColumnsCount = 3;
                                        break;
                                    case Sims4.GameData.PackageHelper.FileTypes.SCULPT:
                                        columnCollections[0] = trayItemCollections[i].CASPresets;
                                        break;
                                    // Slider ids stay 0, so face sliders are searched first and
                                    // then body sliders, whatever the group.
                                    case Sims4.GameData.PackageHelper.FileTypes.SLIDERMODIFIER:
                                        columnCollections[0] = trayItemCollections[i].FaceSliders;
                                        columnCollections[1] = trayItemCollections[i].BodySliders;
                                        targetColumnsCount = 2;
                                        break;
                                    case Sims4.GameData.PackageHelper.FileTypes.OBJCATALOG:
                                        columnCollections[0] = trayItemCollections[i].Objects;
                                        break;
                                    default:
                                        // Any other type is matched on its whole resource key
                                        // instead of on the instance alone.
                                        deferTypeTest = true;
                                        break;
                                }

                                if (deferTypeTest)
                                {
                                    if (trayItemCollections[i].ResourceKeys != null)
                                        if (Array.IndexOf(trayItemCollections[i].ResourceKeys, item.Key) != -1)
                                        {
                                            // The first match for a package creates its
                                            // PackageUsage with one content owned by this tray
                                            // item.
                                            if (!resultList.TryGetValue(resourceKeyRefGroup.Key, out var seekPackageUsage))
                                                resultList[resourceKeyRefGroup.Key] = new PackageUsage(MatchFlags.Found, resourceKeyRefGroup.Key, ToShortPath(resourceKeyRefGroup.Key, internalSims3Path), new List<ResourceUsage>(1) { new ResourceUsage(MatchFlags.Found, new List<TrayItem>(1){trayItemKeys[i]}, item) });
                                            else
                                            {
                                                // Later matches raise the package count. They then
                                                // either add a new content or add this tray item as
                                                // another owner of the existing content with the
                                                // same key.
                                                seekPackageUsage._usageCount += 1;
                                                var seekContent = seekPackageUsage.Contents.FirstOrDefault(k => k.Content.Key == item.Key);
                                                if (seekContent == default)
                                                    seekPackageUsage.Contents.Add(new ResourceUsage(MatchFlags.Found, new List<TrayItem>(1) { trayItemKeys[i] }, item));
                                                else
                                                {
                                                    seekContent._usageCount += 1;
                                                    seekContent.Owners.Add(trayItemKeys[i]);
                                                }
                                            }
                                        }

                                    // continue skips both the column loop and the column reset,
                                    // which default types never change.
                                    deferTypeTest = false;
                                    continue;
                                }

                                for (var c = 0; c < targetColumnsCount; c++)
                                {
                                    var columnCollection = columnCollections[c];
                                    if (columnCollection?.Length > 0)
                                    {
                                        // An id of 0 accepts any group. A non-zero id restricts
                                        // the column to keys of that group.
                                        if (columnIds[c] == 0 || columnIds[c] == item.Key.Group)
                                        {
                                            if (Array.IndexOf(columnCollections[c], item.Key.Instance) != -1)
                                            {
                                                if (!resultList.TryGetValue(resourceKeyRefGroup.Key, out var seekPackageUsage))
                                                    resultList[resourceKeyRefGroup.Key] = new PackageUsage(MatchFlags.Found, resourceKeyRefGroup.Key, ToShortPath(resourceKeyRefGroup.Key, internalSims3Path), new List<ResourceUsage>(1) { new ResourceUsage(MatchFlags.Found, new List<TrayItem>(1) { trayItemKeys[i] }, item) });
                                                else
                                                {
                                                    seekPackageUsage._usageCount += 1;
                                                    var seekContent = seekPackageUsage.Contents.FirstOrDefault(k => k.Content.Key == item.Key);
                                                    if (seekContent == default)
                                                        seekPackageUsage.Contents.Add(new ResourceUsage(MatchFlags.Found, new List<TrayItem>(1) { trayItemKeys[i] }, item));
                                                    else
                                                    {
                                                        seekContent._usageCount += 1;
                                                        seekContent.Owners.Add(trayItemKeys[i]);
                                                    }
                                                }
                                                // Stops after recording, so a key found in two
                                                // columns counts once for this tray item.
                                                break;
                                            }
                                            else if (columnIds[c] != 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Restores single-column state for the next item: the ids go back
                                // to 0 and only column 0 is read.
                                if (targetColumnsCount > 1)
                                {
                                    targetColumnsCount = 1;
                                    columnIds[0] = 0;
                                    columnIds[1] = 0;
                                    columnIds[2] = 0;
                                }
                            }
                        }
                    }
                }
            }

            // Second pass over the dependency references of every reference, grouped by the
            // package that holds them. It runs after all direct matches are recorded, so parent
            // owners are complete.
            foreach (var resourceKeyRefGroup in resourceKeyRefs.SelectMany(k => k.HasDependencies ? k.DependencyReferences : Enumerable.Empty<ResourceKeyRef>()).GroupBy(k => k.Location))
            {
                if (resourceKeyRefGroup.Key != null)
                {
                    foreach (var item in resourceKeyRefGroup)
                    {
                        if (item.Origin < FileOrigin.Custom)
                            break;

                        if (item.Origin > FileOrigin.Mods)
                            break;

                        // Owners come from the parent's content in the results. They are null when
                        // the parent's package or key was never recorded.
                        var parentOwners = resultList.TryGetValue(item.Parent.Location, out var parentPackageUsage) ? parentPackageUsage.Contents.FirstOrDefault(k => k.Content.Key == item.Parent.Key)?.Owners : null;

                        // A new list copies the parent's owners, so later additions to either list
                        // do not show up in the other.
                        if (!resultList.TryGetValue(resourceKeyRefGroup.Key, out var seekPackageUsage))
                            resultList[resourceKeyRefGroup.Key] = new PackageUsage(MatchFlags.Found, resourceKeyRefGroup.Key, ToShortPath(resourceKeyRefGroup.Key, internalSims3Path), new List<ResourceUsage>(1) { new ResourceUsage(MatchFlags.Found, parentOwners == null ? null : new List<TrayItem>(parentOwners), item) });
                        else
                        {
                            seekPackageUsage._usageCount += 1;
                            var seekContent = seekPackageUsage.Contents.FirstOrDefault(k => k.Content.Key == item.Key);
                            if (seekContent == default)
                                seekPackageUsage.Contents.Add(new ResourceUsage(MatchFlags.Found, parentOwners == null ? null : new List<TrayItem>(parentOwners), item));
                            else
                                seekContent._usageCount += 1;
                        }
                    }

                }
            }

            // Sorting and the merge comparison must use one comparer, or the join below skips
            // matching paths.
            var compare = PathFullNameComparer.BasicOrdinalIgnoreCase;
            var resultListArray = resultList.OrderBy(k => k.Key, compare).ToArray();
            var resultIndex = 0;


            var finalList = new List<PackageUsage>(128);

            // Merge join over the enumerated files in ascending order. A used package is emitted
            // where its path matches, and any other file is emitted with MatchFlags.None, which
            // marks it unused.
            // Each origin is enumerated in order on its own, so the two are merged into one order here.
            foreach (var item in EnumerateFileCache(FolderOriginFlags.Custom | FolderOriginFlags.UserMods, customFolders, compare).OrderBy(k => k.Key, compare))
            {
                // Once every used entry has been consumed, each remaining file goes straight to
                // the unused branch.
                if (resultIndex < resultListArray.Length)
                {
                    var compareResult = compare.Compare(item.Key, resultListArray[resultIndex].Key);
                    if (compareResult > 0)
                    {
                        // Skips used entries whose path sorts before this file. They have no
                        // matching file and are not emitted. When none is left, the file falls
                        // through and is emitted as unused.
                        while (compareResult > 0 && ++resultIndex < resultListArray.Length)
                            compareResult = compare.Compare(item.Key, resultListArray[resultIndex].Key);
                    }
                    if (compareResult == 0)
                    {
                        // The index advances past the emitted entry, so each used package is
                        // output at most once.
                        finalList.Add(resultListArray[resultIndex++].Value);
                        continue;
                    }
                }

                // A file that no tray item or dependency references, listed with MatchFlags.None.
                finalList.Add(new PackageUsage(MatchFlags.None, item.Key, ToShortPath(item.Key, internalSims3Path)));
            }

            return finalList.ToArray();
        }

        /// <summary>
        /// Lazy iterator: the folders are normalized and _contentCache is read only when the caller
        /// enumerates, not when the call is made.
        /// </summary>
        IEnumerable<KeyValuePair<string, FileTreeEntry>> EnumerateFileCache(FolderOriginFlags origins, string[] customFolders, IComparer<string> comparer)
        {
            customFolders = GetFullFolderPaths(customFolders);
            foreach (var c in _contentCache.GetAllOrigins())
            {
                // Origins from CoreMod onward are listed only when includeOriginals is set.
                if (includeOriginals || c.Origin < FileOrigin.CoreMod)
                {
                    if (c.Count > 0 && (FolderOriginToFlags(c.Origin) & origins) != 0)
                    {
                        var isCustomSource = false;
                        if (c.Origin == FileOrigin.Custom)
                        {
                            // Custom entries need custom search to be switched on and a non-empty
                            // folder list.
                            if (!allowCustomSearch || customFolders == null || customFolders.Length == 0)
                                continue;
                            isCustomSource = true;
                        }

                        // Each origin is sorted on its own, so the combined sequence is only in
                        // order within each origin.
                        foreach (var item in c.FileEntries.OrderBy(k => k.Key, comparer))
                        {
                            // A custom entry is kept only if its source root, compared with
                            // EnvironmentHelper.StringComparer, equals one of the normalized
                            // folders.
                            if (!isCustomSource || customFolders.Contains(item.Value.FileSource.Root.FullName, EnvironmentHelper.StringComparer))
                                yield return item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The folders in the form the cache keeps its roots (GetSearchFoldersEx): variables expanded, full path.
        /// </summary>
        static string[] GetFullFolderPaths(string[] folders)
        {
            // A null list returns null. A folder that fails to resolve is kept as given, so one
            // bad entry does not abort the call.
            return folders?.Select(k => { try { return System.IO.Path.GetFullPath(Environment.ExpandEnvironmentVariables(k)); } catch { return k; } }).ToArray();
        }

        string ToShortPath(string path, string root, StringComparison comparison = StringComparison.Ordinal)
        {
            // Strips the root and the separator after it: with root C:\Root,
            // C:\Root\Mods\a.package becomes Mods\a.package. Paths outside the root are returned
            // as they are.
            return root?.Length > 0 && path.StartsWith(root, comparison) ? path.Substring(root.Length + 1) : path;
        }

        /// <summary>
        /// The convenience overloads pass ScanSources.Default, FileOrigin.None and true to the full
        /// overload. The lists of broken files are discarded here.
        /// </summary>
        public IEnumerable<ResourceKeyRef> ScanDuplicates(params string[] customFolders)
        {
            return ScanDuplicates(ScanSources.Default, FileOrigin.None, customFolders, null, out List<FileSource> brokenFiles, true, CancellationToken.None);
        }

        public IEnumerable<ResourceKeyRef> ScanDuplicates(out List<FileSource> brokenFiles)
        {
            // Scans only the default sources with no custom folders. CancellationToken.None means
            // the scan cannot be cancelled.
            return ScanDuplicates(ScanSources.Default, FileOrigin.None, null, null, out brokenFiles, true, CancellationToken.None);
        }

        public IEnumerable<ResourceKeyRef> ScanDuplicates(string[] customFolders, out List<FileSource> brokenFiles)
        {
            return ScanDuplicates(ScanSources.Default, FileOrigin.None, customFolders, null, out brokenFiles, true, CancellationToken.None);
        }

        public IEnumerable<ResourceKeyRef> ScanDuplicates(string[] customFolders, out List<FileSource> brokenFiles, CancellationToken cancellationToken)
        {
            // Same defaults as above, but the caller's token allows the scan to be cancelled.
            return ScanDuplicates(ScanSources.Default, FileOrigin.None, customFolders, null, out brokenFiles, true, cancellationToken);
        }

        public IEnumerable<ResourceKeyRef> ScanDuplicates(ScanSources scanSources, FileOrigin commonRole, string[] customFolders, string[] selectedFiles, out List<FileSource> brokenFiles, CancellationToken cancellationToken)
        {
            // Passes every argument through unchanged and adds only the fixed true flag.
            return ScanDuplicates(scanSources, commonRole, customFolders, selectedFiles, out brokenFiles, true, cancellationToken);
        }
    }
}
