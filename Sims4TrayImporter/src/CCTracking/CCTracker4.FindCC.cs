using DRASANEX.Sims4.Network.ResourceKeys;
using Sims4.Common;
using Sims4.GameData.PackageHelper;
using Sims4.UserData;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ResourceKey = DRASANEX.Sims4.Network.ResourceKeys.ResourceKey;

namespace Sims4TrayImporter.CCTracking
{
    internal partial class CCTracker4
    {
        /// <summary>
        /// Searches all origins in parallel for the resources in the search list.
        /// </summary>
        /// <param name="customFolders">Custom Paths</param>
        /// <param name="searchList">List for cross-referencing</param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <returns>KeyRefs located</returns>
        private List<ResourceKeyRef> BuildPackageListNEWParallel(string[] customFolders, SearchLists searchList, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                // Throw OperationCanceledException if cancellation is requested
                cancellationToken.ThrowIfCancellationRequested();
            }

            // The cache must be loaded before GetAllOrigins is called. Cancellation can be
            // observed inside this load.
            LoadCache(customFolders, cancellationToken);

            object syncobj = new object();

            List<ResourceKeyRef> newList = new List<ResourceKeyRef>(256);

            var hasCAS = searchList.CASParts?.Length > 0;
            var hasSKN = searchList.SkinTones?.Length > 0;
            var hasASP = searchList.SimAspirations?.Length > 0;
            var hasTRT = searchList.SimTraits?.Length > 0;

            var hasAnySimPart = hasCAS | hasSKN | hasASP | hasTRT;

            var hasOBJ = searchList.Objects?.Length > 0;
            var hasKEY = searchList.ResourceKeys?.Length > 0;
            var hasLOTTRT = searchList.LotTraits?.Length > 0;

            var hasAnyOBJ = hasOBJ | hasKEY | hasLOTTRT;

            var hasPreset = searchList.CASPresets?.Length > 0;

            var hasFaceSlider = searchList.FaceSliders?.Length > 0;
            var hasBodySlider = searchList.BodySliders?.Length > 0;
            var hasSlider = hasFaceSlider | hasBodySlider;

            var hasAnySlider = hasPreset | hasFaceSlider | hasBodySlider;

            if (hasAnySimPart | hasAnyOBJ | hasAnySlider)
            {
                var cas_keyrefs = new ConcurrentBag<ResourceKeyRef>();
                var obj_keyrefs = new ConcurrentBag<ResourceKeyRef>();

                var matchedCas = new ConcurrentDictionary<ulong, byte>();
                var matchedSkn = new ConcurrentDictionary<ulong, byte>();
                var matchedAsp = new ConcurrentDictionary<ulong, byte>();
                var matchedTrt = new ConcurrentDictionary<ulong, byte>();
                var matchedObj = new ConcurrentDictionary<ulong, byte>();
                var matchedKey = new ConcurrentDictionary<DRASANEX.Sims4.Network.ResourceKeys.ResourceKey, byte>();
                var matchedLotTrt = new ConcurrentDictionary<ulong, byte>();
                var matchedPre = new ConcurrentDictionary<ulong, byte>();
                var matchedFSMOD = new ConcurrentDictionary<ulong, byte>();
                var matchedBSMOD = new ConcurrentDictionary<ulong, byte>();

                // Keys are grouped by type so that each file entry only looks at keys of its own
                // type. When there are no keys the value is null, and this null is passed on to
                // the matcher.
                var resKeyGrouped = hasKEY ? searchList.ResourceKeys.ToLookup(k => (CommonFileTypes)k.Type) : null;
                var initialResCount = hasKEY ? searchList.ResourceKeys.Length : 0;

                // process each origin
                foreach (var origin in _contentCache.GetAllOrigins())
                {
                    // When originals are excluded, origins numbered 3 and up are skipped. This
                    // uses the same threshold that GetPriority applies to build files.
                    if (!includeOriginals && (int)origin.Origin >= 3)
                    {
                        // skip searching original host files
                        continue;
                    }

                    if (origin.Count == 0)
                    {
                        continue;
                    }

                    bool isCustomSource;

                    if (origin.Origin == FileOrigin.Custom)
                    {
                        // Custom content is searched only when the search is allowed and at least
                        // one folder is set. Otherwise, custom matches and orphan placeholders can
                        // only come from other origins.
                        if (!allowCustomSearch || customFolders == null || customFolders.Length == 0)
                        {
                            continue;
                        }

                        isCustomSource = true;
                    }
                    else
                    {
                        isCustomSource = false;
                    }

                    // Every origin is searched to completion before the next one starts, but
                    // entries within one origin are matched concurrently. Any ordering in the
                    // results comes from the OrderBy on GetPriority afterwards, not from
                    // AsOrdered.
                    Parallel.ForEach(origin.FileEntries.AsParallel().AsOrdered(), (kvp, state) =>
                    {
                        // Matches are collected into the concurrent bags, and each matched id is
                        // recorded in its dictionary. The dictionaries feed the orphan step, so
                        // they must receive every id that was found.
                        MatchFileEntry(kvp, state, isCustomSource, searchList, syncobj,
                            hasCAS, hasSKN, hasASP, hasTRT, hasOBJ, hasKEY, hasLOTTRT, hasAnyOBJ, hasPreset, hasFaceSlider, hasBodySlider, hasSlider,
                            resKeyGrouped, initialResCount, cas_keyrefs, obj_keyrefs,
                            matchedCas, matchedSkn, matchedAsp, matchedTrt, matchedObj, matchedKey, matchedLotTrt, matchedPre, matchedFSMOD, matchedBSMOD);
                    });
                }

                // The two bags are sorted separately, so the final list always puts all sim-part
                // results first, then all object results.
                var cas_refs = cas_keyrefs.OrderBy(GetPriority).ToList();
                var obj_refs = obj_keyrefs.OrderBy(GetPriority).ToList();

                // Object and slider flags are checked apart from sim parts. Slider-only and
                // preset-only searches still scan every origin, and their results reach the list
                // through the sim-part or object bags.
                if (hasAnySimPart | hasAnySlider)
                {
                    if (cas_refs.Count > 0)
                    {
                        cas_refs = DoPostProcess(cas_refs);
                    }

                    if (includeOrphans == true)
                    {
                        // add dummy items

                        if (hasCAS)
                        {
                            // Each orphan kind takes a fixed type and group so that the
                            // placeholder key has the same shape as a real match of that kind.
                            // Aspirations, sim traits and lot traits share one type and differ
                            // only by group.
                            AddOrphans(cas_refs, searchList.CASParts, matchedCas.Keys, FileTypes.CASPART, 0x00000000);
                        }

                        if (hasSKN)
                        {
                            AddOrphans(cas_refs, searchList.SkinTones, matchedSkn.Keys, FileTypes.SKINTONE, 0x00000000);
                        }

                        if (hasASP)
                        {
                            AddOrphans(cas_refs, searchList.SimAspirations, matchedAsp.Keys, FileTypes.TRAIT_DATA, FileGroups.SimAspiration);
                        }

                        if (hasTRT)
                        {
                            AddOrphans(cas_refs, searchList.SimTraits, matchedTrt.Keys, FileTypes.TRAIT_DATA, FileGroups.SimTrait);
                        }
                    }

                    // transfer to final list
                    if (cas_refs.Count > 0)
                    {
                        newList.AddRange(cas_refs);
                    }
                }

                if (hasAnyOBJ | hasAnySlider)
                {
                    if (obj_refs.Count > 0)
                    {
                        obj_refs = DoPostProcess(obj_refs);
                    }

                    if (includeOrphans == true)
                    {
                        // add dummy items
                        if (hasOBJ)
                        {
                            AddOrphans(obj_refs, searchList.Objects, matchedObj.Keys, FileTypes.OBJCATALOG, 0x00000000);
                        }

                        if (hasKEY)
                        {
                            // Resource keys already hold full type, group and instance, so orphans
                            // are built from them directly without a fixed type.
                            AddOrphanKeys(obj_refs, searchList.ResourceKeys, matchedKey.Keys);
                        }

                        if (hasLOTTRT)
                        {
                            AddOrphans(obj_refs, searchList.LotTraits, matchedLotTrt.Keys, FileTypes.TRAIT_DATA, FileGroups.LotTrait);
                        }
                    }

                    // transfer to final list
                    if (obj_refs.Count > 0)
                    {
                        newList.AddRange(obj_refs);
                    }
                }
            }

            void AddOrphans(List<ResourceKeyRef> output, ulong[] searchParts, ICollection<ulong> matchedParts, uint type, uint group)
            {
                // When the counts are equal, every searched id is assumed to be matched and the
                // set difference is skipped. This holds only while the matched set contains
                // nothing outside the search list. Duplicate ids in the search list make the
                // counts differ, and Except then removes the duplicates.
                if (matchedParts.Count != searchParts.Length)
                {
                    var orphanedSearchKeys = searchParts.Except(matchedParts);
                    // Orphans carry a null location and source. They are added after sorting and
                    // DoPostProcess, so they always sit at the end of their group, unsorted.
                    output.AddRange(orphanedSearchKeys.Select(k => new ResourceKeyRef(type, group, k, null, null)));
                }
            }

            void AddOrphanKeys(List<ResourceKeyRef> output, ResourceKey[] searchParts, ICollection<ResourceKey> matchedParts)
            {
                if (matchedParts.Count != searchParts.Length)
                {
                    var orphanedSearchKeys = searchParts.Except(matchedParts);
                    output.AddRange(orphanedSearchKeys.Select(k => new ResourceKeyRef(k, null, null)));
                }
            }

            // A cancellation raised during matching shows up here, after the results have been
            // built, and those results are then discarded.
            if (cancellationToken.IsCancellationRequested)
            {
                // Throw OperationCanceledException if cancellation is requested
                cancellationToken.ThrowIfCancellationRequested();
            }

            return newList;
        }

        /// <summary>
        /// Passthrough to the parallel batch algorithm
        /// </summary>
        /// <param name="customFolders">Custom Paths</param>
        /// <param name="searchList">List for cross-referencing</param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <returns>KeyRefs located</returns>
        private List<ResourceKeyRef> BuildPackageList(string[] customFolders, SearchLists searchList, CancellationToken cancellationToken)
        {
            return BuildPackageListNEWParallel(customFolders, searchList, cancellationToken);
        }

        /// <summary>
        /// The per-file step of the parallel search (the loop body of BuildPackageListNEW): every
        /// type cache of the file is matched against the search lists of its type. Sim parts go to
        /// cas_keyrefs, objects, lot traits and resource keys to obj_keyrefs.
        /// </summary>
        private void MatchFileEntry(KeyValuePair<string, FileTreeEntry> kvp, ParallelLoopState state, bool isCustomSource, SearchLists searchList, object syncobj,
            bool hasCAS, bool hasSKN, bool hasASP, bool hasTRT, bool hasOBJ, bool hasKEY, bool hasLOTTRT, bool hasAnyOBJ, bool hasPreset, bool hasFaceSlider, bool hasBodySlider, bool hasSlider,
            ILookup<CommonFileTypes, ResourceKey> resKeyGrouped, int initialResCount, ConcurrentBag<ResourceKeyRef> cas_keyrefs, ConcurrentBag<ResourceKeyRef> obj_keyrefs,
            ConcurrentDictionary<ulong, byte> matchedCas, ConcurrentDictionary<ulong, byte> matchedSkn, ConcurrentDictionary<ulong, byte> matchedAsp, ConcurrentDictionary<ulong, byte> matchedTrt,
            ConcurrentDictionary<ulong, byte> matchedObj, ConcurrentDictionary<ResourceKey, byte> matchedKey, ConcurrentDictionary<ulong, byte> matchedLotTrt, ConcurrentDictionary<ulong, byte> matchedPre,
            ConcurrentDictionary<ulong, byte> matchedFSMOD, ConcurrentDictionary<ulong, byte> matchedBSMOD)
        {
            try
            {
                var source = kvp.Value.FileSource;
                // A custom file counts only when its root folder is one of the searched folders.
                if (isCustomSource && !GetFullFolderPaths(customSearchFolders).Contains(source.Root.FullName, EnvironmentHelper.StringComparer))
                    return;
                var typeList = kvp.Value.FileCache;
                // A per-file copy of each key group, holding only the types this file contains.
                var typeQueue = !hasKEY ? null
                    : resKeyGrouped.Where(k => typeList.TypeCaches.ContainsKey(k.Key)).ToDictionary(k => k.Key, v => v.ToList());
                var typeRefs = initialResCount;
                foreach (var typeCache in typeList.TypeCaches)
                {
                    switch (typeCache.Key)
                    {
                        case CommonFileTypes.CASPART:
                            if (hasCAS)
                                CollectMatchesParallel((uint)CommonFileTypes.CASPART, searchList.CASParts, typeCache.Value, source, cas_keyrefs, matchedCas, syncobj);
                            break;
                        case CommonFileTypes.SKINTONE:
                            if (hasSKN)
                                CollectMatchesParallel((uint)CommonFileTypes.SKINTONE, searchList.SkinTones, typeCache.Value, source, cas_keyrefs, matchedSkn, syncobj);
                            break;
                        case CommonFileTypes.DATA:
                            // Aspirations, sim traits and lot traits share the type and differ by group.
                            if (hasASP)
                                CollectMatchesParallel((uint)CommonFileTypes.DATA, FileGroups.SimAspiration, searchList.SimAspirations, typeCache.Value, source, cas_keyrefs, matchedAsp, syncobj);
                            if (hasTRT)
                                CollectMatchesParallel((uint)CommonFileTypes.DATA, FileGroups.SimTrait, searchList.SimTraits, typeCache.Value, source, cas_keyrefs, matchedTrt, syncobj);
                            if (hasLOTTRT)
                                CollectMatchesParallel((uint)CommonFileTypes.DATA, FileGroups.LotTrait, searchList.LotTraits, typeCache.Value, source, obj_keyrefs, matchedLotTrt, syncobj);
                            break;
                        case CommonFileTypes.SCPT:
                            if (hasPreset)
                                CollectMatchesParallel((uint)CommonFileTypes.SCPT, searchList.CASPresets, typeCache.Value, source, cas_keyrefs, matchedPre, syncobj);
                            break;
                        case CommonFileTypes.SMOD:
                            if (hasFaceSlider)
                                CollectMatchesParallel((uint)CommonFileTypes.SMOD, searchList.FaceSliders, typeCache.Value, source, cas_keyrefs, matchedFSMOD, syncobj);
                            if (hasBodySlider)
                                CollectMatchesParallel((uint)CommonFileTypes.SMOD, searchList.BodySliders, typeCache.Value, source, cas_keyrefs, matchedBSMOD, syncobj);
                            break;
                        default:
                            if (hasOBJ && (typeCache.Key is CommonFileTypes.OBJCATALOG or CommonFileTypes.OBJECTDEFINITION))
                                CollectMatchesParallel((uint)typeCache.Key, searchList.Objects, typeCache.Value, source, obj_keyrefs, matchedObj, syncobj);
                            if (typeRefs > 0 && typeQueue.TryGetValue(typeCache.Key, out var keys))
                            {
                                // Looked up by instance; type and group are checked on the found entry.
                                for (var i = 0; i < keys.Count && typeRefs > 0; i++)
                                {
                                    var key = keys[i];
                                    if (typeCache.Value.TryGetValue(key.Instance, out Sims4.GameData.Package.IndexEntry found) && found.Equals(key.Type, key.Group, key.Instance))
                                    {
                                        obj_keyrefs.Add(new ResourceKeyRef(key, null, null, source));
                                        matchedKey.TryAdd(key, 0);
                                        keys.RemoveAt(i--);
                                        typeRefs--;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Game copies (Common and up) of one key found more than once: only the copy with the
        /// highest GetPriority is kept. Mod copies all stay, so overrides remain visible.
        /// </summary>
        private List<ResourceKeyRef> DoPostProcess(List<ResourceKeyRef> keyrefs)
        {
            var cleanup = (from k in keyrefs where k.Origin >= FileOrigin.Common group k by k.Key into k where k.Skip(1).Any() from items in k.OrderByDescending(item => GetPriority(item)).Skip(1) select items).ToList();
            if (cleanup.Count > 0)
            {
                return keyrefs.Except(cleanup, ResourceKeyRef.EqualityRefComparer.Default).ToList();
            }
            return keyrefs;
        }

        /// <summary>
        /// Gets the priority for a given ResourceKeyRef object.
        /// </summary>
        /// <param name="keyRef">The ResourceKeyRef object to get the priority for.</param>
        /// <returns>The priority as an integer value.</returns>
        private int GetPriority(ResourceKeyRef keyRef)
        {
            int priority = 0;
            // File-name ranks apply only to origins 3 and up. Every other origin keeps 0 in the
            // low byte, so equal-origin custom entries keep no file-based order.
            if ((int)keyRef.Origin >= 3)
            {
                // A null Location becomes an empty name, which skips the build-file ranking and
                // leaves the low byte at 0.
                string fileName = Path.GetFileName(keyRef.Location ?? string.Empty);
                if (fileName.Length > 0)
                {
                    // The outer StartsWith checks are culture-sensitive and case-sensitive, while
                    // the inner ones ignore case. So a name starting with lowercase "simulation"
                    // never reaches the inner checks and keeps priority 0.
                    if (fileName.StartsWith("Simulation"))
                    {
                        if (fileName.StartsWith("SimulationDeltaBuild", StringComparison.OrdinalIgnoreCase)) priority = 2;
                        else if (fileName.StartsWith("SimulationFullBuild", StringComparison.OrdinalIgnoreCase)) priority = 1;
                    }
                    else if (fileName.StartsWith("Client"))
                    {
                        if (fileName.StartsWith("ClientDeltaBuild", StringComparison.OrdinalIgnoreCase)) priority = 4;
                        else if (fileName.StartsWith("ClientFullBuild", StringComparison.OrdinalIgnoreCase)) priority = 3;
                    }
                }
            }

            // Sort key for OrderBy: origin rank in bits 8 and up, build-file rank in the low byte.
            // Lower origin values rank higher, so the origin always outweighs the file name.
            // Example: origin 3 with a ClientDeltaBuild file gives (2 << 8) | 4 = 516, which sorts
            // after origin 1 at 4 << 8 = 1024? No: 516 sorts before 1024, so higher origins come
            // first.
            priority |= (5 - (int)keyRef.Origin) << 8; ;

            return priority;
        }

        /// <summary>
        /// Finds the CC for a given trayItem using multiple cores in an asynchronous manner.<br/>
        /// <i>Warning: IProgress is not used in this method</i>.
        /// </summary>
        /// <param name="trayItem">The TrayItem object for which to find the CC.</param>
        /// <returns>A List of ResourceKeyRef objects representing the CC found for the given trayItem.</returns>
        public async Task<List<ResourceKeyRef>> FindCCAsync(TrayItem trayItem) => await Task.Run(() => FindCC(trayItem));

        /// <summary>
        /// Finds the CC for a given trayItem using multiple cores in an asynchronous manner.
        /// </summary>
        /// <param name="trayItem">The TrayItem object for which to find the CC.</param>
        /// <param name="cancellationToken">A CancellationToken that can be used to cancel the asynchronous operation.</param>
        /// <returns>A List of ResourceKeyRef objects representing the CC found for the given trayItem.</returns>
        public async Task<List<ResourceKeyRef>> FindCCAsync(TrayItem trayItem, CancellationToken cancellationToken) => await Task.Run(() => FindCC(trayItem, cancellationToken), cancellationToken);

        /// <summary>
        /// Finds the CC for a given trayItem using multiple cores.
        /// Warning: IProgress is not used in this method.
        /// </summary>
        /// <param name="trayItem">The TrayItem object for which to find the CC.</param>
        /// <returns>A List of ResourceKeyRef objects representing the CC found for the given trayItem.</returns>
        public List<ResourceKeyRef> FindCC(TrayItem trayItem) => FindCC(trayItem, CancellationToken.None);

        /// <summary>
        /// Finds the CC for a given trayItem using multiple cores.
        /// </summary>
        /// <param name="trayItem">The TrayItem object for which to find the CC.</param>
        /// <param name="cancellationToken">The cancellation token for canceling the operation.</param>
        /// <returns>A List of ResourceKeyRef objects representing the CC found for the given trayItem.</returns>
        private List<ResourceKeyRef> FindCC(TrayItem trayItem, CancellationToken cancellationToken)
        {
            AddLogMessage($"BEGIN SCAN  - {DateTime.Now}");
            cancellationToken.ThrowIfCancellationRequested();
            // The third argument is null, so no progress is reported while resources are
            // collected.
            var searchList = CollectResources(trayItem, cancellationToken, null);

            const int INITIAL_LIST_SIZE = 32;
            List<ResourceKeyRef> output = new List<ResourceKeyRef>(INITIAL_LIST_SIZE);

            AddLogMessage($"BUILD PACKAGE LIST");
            if (cancellationToken.IsCancellationRequested)
            {
                // Throw OperationCanceledException if cancellation is requested
                cancellationToken.ThrowIfCancellationRequested();
            }
            output.AddRange(BuildPackageList(customSearchFolders, searchList, cancellationToken));
            if (cancellationToken.IsCancellationRequested)
            {
                // Throw OperationCanceledException if cancellation is requested
                cancellationToken.ThrowIfCancellationRequested();
            }

            // The progress maximum is the number of results from the first pass, with orphans
            // included, because Pass2 reports against this count.
            if (_progress != null)
            {
                progressValue = 0;
                progressMaximum = output.Count;
                _progress.Report(new object[] { null, progressValue, progressMaximum });
            }

            Pass2(output, cancellationToken);

            if (_progress != null)
            {
                _progress.Report(new object[] { "Completed" });
            }

            if (cancellationToken.IsCancellationRequested)
            {
                // Throw OperationCanceledException if cancellation is requested
                cancellationToken.ThrowIfCancellationRequested();
            }

            AddLogMessage($"END SCAN  - {DateTime.Now}");

            return output;
        }
    }
}
