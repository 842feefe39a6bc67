/*
 * Finds the package files that supply the custom content a tray item uses, whether that item holds
 * a household, a lot blueprint or a room. Package indexes from the game directory groups that
 * ResourceFinder3 returns, plus optional custom folders, are scanned into two static caches shared
 * by all instances. _cache4 maps origin, file and resource type to instance IDs for a fixed set of
 * types. _cache4Ex maps files of origins ordered before Common to full type, group and instance
 * keys. FindCC gathers IDs into SearchLists and BuildPackageListNEW5 matches them against the
 * cache, which it builds on first use; Pass2 then reads each found CAS part for the keys it names,
 * and Pass3 resolves those keys to files. The caches can also be written to and read from binary
 * files that share one per-origin, per-file, per-type layout.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.LotTemplatePB;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Persistence;
using DRASANEX.Sims4.Persistence.FileSerialization;
using DRASANEX.Sims4.Persistence.Outfits;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using ProtoBuffer.Serialization;
using Sims4.GameData;
using Sims4.GameData.Component;
using Sims4.GameData.PackageHelper;
using Sims4.GameData.Resources;
using Sims4.UserData;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Sims4.GameData.Package;
using ResourceKey = DRASANEX.Sims4.Network.ResourceKeys.ResourceKey;
using PackageResourceKey = Sims4.GameData.Component.ResourceKey;

namespace Sims4TrayImporter
{
    /// <summary>
    /// Instances only hold search options. All package index data lives in the static caches, so
    /// ResetCache or a rebuild affects every instance.
    /// </summary>
    class CCTracker2
    {
        /// <summary>
        /// Bit mask of origins, used to choose which parts of the cache EnsureCache resets and
        /// BuildCache4 rescans, and which ones IsCacheNeedUpdate reports as changed.
        /// FolderOriginToFlags turns FolderOrigin values into these bits, and All selects every
        /// origin.
        /// </summary>
        [Flags]
        enum FolderOriginFlags
        {
            None = 0,
            Custom = 1,
            UserMods = 2,
            Common = 4,
            Packs = 8,
            Deltas = 16,
            All = Custom | UserMods | Common | Packs | Deltas
        }

        /// <summary>
        /// IDs gathered from one tray item part for a single BuildPackageList call. A null list, or
        /// one whose first element is 0 (null for ResourceKeys), switches that search off.
        /// </summary>
        class SearchLists
        {
            /// <summary>
            /// Looked up under the CAS part type. Hits are later opened again in Pass2 to read the
            /// keys each part names.
            /// </summary>
            public IEnumerable<ulong> CASParts { get; set; }
            public IEnumerable<ulong> SkinTones { get; set; }
            public IEnumerable<ulong> Aspirations { get; set; }
            public IEnumerable<ulong> Traits { get; set; }
            public IEnumerable<ulong> Objects { get; set; }
            /// <summary>
            /// Full keys. A match needs a cached entry with the same type, group and instance, not
            /// just the same instance.
            /// </summary>
            public IEnumerable<ResourceKey> ResourceKeys { get; set; }
        }

        /// <summary>
        /// Backing field for AllowCustomSearch. While false, the custom folder arrays passed to
        /// GetSearchFoldersEx and GetSearchFolders are ignored.
        /// </summary>
        private bool allowCustomSearch;
        private string[] customSearchFolders;
        /// <summary>
        /// While false, BuildPackageListNEW5 skips every cached origin from Common onward, so only
        /// files of origins ordered before Common can match.
        /// </summary>
        private bool includeOriginals;
        /// <summary>
        /// While true, searched IDs that no cached file supplies are still returned, as references
        /// with no file.
        /// </summary>
        private bool includeOrphans;

        /// <summary>
        /// Pattern for Common folders. ? matches one character and * any run, so
        /// ClientFullBuild0.package (F, u, l, l, with * empty) and ClientDeltaBuild0.package (D, e,
        /// l, t, with * as a) both fit.
        /// </summary>
        const string BothBuilds = "Client??l?*Build0.package";
        const string FullBuildOnly = "ClientFullBuild0.package";
        const string DeltaBuildOnly = "ClientDeltaBuild0.package";
        const string CommonBuilds = "*Build0.package";
        /// <summary>
        /// Used for every origin other than Common, Packs and Deltas, so those folders are searched
        /// for all .package files.
        /// </summary>
        const string AllPackages = "*.package";

        /// <summary>
        /// Static index: origin, then package file, then resource type, then 64-bit instance,
        /// giving the index entry. It keeps only non-deleted entries of a fixed set of types, one
        /// of them only in two groups. These are the lists the ID searches in BuildPackageListNEW5
        /// look up.
        /// </summary>
        static Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>> _cache4;
        /// <summary>
        /// Static index keyed by full type, group and instance. It is filled only for files of
        /// origins ordered before Common and holds all their non-deleted entries. Pass2 and Pass3
        /// use it to tell whether a given key exists in one particular file.
        /// </summary>
        static Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>> _cache4Ex;

        #region Properties

        /// <summary>
        /// The value is only stored when it differs. It is read when search folders are gathered,
        /// which happens only while the cache is built, so a change has no effect on an existing
        /// cache until ResetCache is called.
        /// </summary>
        public bool AllowCustomSearch { get => allowCustomSearch; set { if (value != allowCustomSearch) allowCustomSearch = value; } }
        /// <summary>
        /// Compared by reference, so a new array with the same paths is still stored. FindCC hands
        /// this array to every BuildPackageList call, but it only shapes the cache at the moment
        /// the cache is built.
        /// </summary>
        public string[] CustomSearchFolders { get => customSearchFolders; set { if (value != customSearchFolders) customSearchFolders = value; } }
        public bool IncludeOriginals { get => includeOriginals; set => includeOriginals = value; }
        public bool IncludeOrphans { get => includeOrphans; set => includeOrphans = value; }

        #endregion

        /// <summary>
        /// Custom folder search starts off. It has to be switched on through AllowCustomSearch
        /// before CustomSearchFolders has any effect.
        /// </summary>
        public CCTracker2(bool includeOriginals = false, bool includeOrphans = false)
        {
            this.includeOriginals = includeOriginals;
            this.includeOrphans = includeOrphans;
        }

        #region Search

        /// <summary>
        /// Returns every game directory group, each tagged with its origin, followed by the custom
        /// folders that survive filtering. A custom folder is kept only if it exists after
        /// expansion. Any exception during filtering returns an empty list, so nothing, game
        /// folders included, would be scanned.
        /// </summary>
        private IEnumerable<FolderSource> GetSearchFoldersEx(string[] customFolders)
        {
            // The Select calls are deferred. Each enumeration of allFolders, in the overlap test
            // and again in InsertRange, therefore builds new FolderSource objects.
            var expansions = ResourceFinder3.GetGameDirectories(GameDirectories.SimsExpansionsContent).Select(k => new FolderSource(k, FolderOrigin.Common));
            var stuffPacks = ResourceFinder3.GetGameDirectories(GameDirectories.SimsContentStuffPacks).Select(k => new FolderSource(k, FolderOrigin.Packs));
            var deltaPacks = ResourceFinder3.GetGameDirectories(GameDirectories.SimsDeltasContent).Select(k => new FolderSource(k, FolderOrigin.Deltas));
            var userMods = ResourceFinder3.GetGameDirectories(GameDirectories.ModContent).Select(k => new FolderSource(k, FolderOrigin.UserMods));

            // The order is the SimsExpansionsContent, SimsContentStuffPacks, SimsDeltasContent and
            // ModContent groups. InsertRange keeps that order at the front of the result, ahead of
            // the custom folders.
            var allFolders = expansions.Concat(stuffPacks).Concat(deltaPacks).Concat(userMods);
            var list = new List<FolderSource>();

            List<string> customFolderList = new List<string>();
            if (allowCustomSearch && customFolders != null && customFolders.Length > 0)
                customFolderList.AddRange(customFolders);

            // Resolve custom search folders
            foreach (string k in customFolderList)
            {
                try
                {
                    // Environment variables in the entry are expanded and the path is made
                    // absolute. An entry that throws here, such as an invalid path, is skipped by
                    // the empty catch.
                    string path = Path.GetFullPath(Environment.ExpandEnvironmentVariables(k));
                    if (Directory.Exists(path))
                    {
                        var cCTrackerSearchFolder = new FolderSource(path, FolderOrigin.Custom);
                        list.Add(cCTrackerSearchFolder);
                    }
                }
                catch { }
            }

            try
            {
                // Remove redundant custom folders
                list = list.OrderBy(k => k.FullName).ToList();
                // Sorting puts a folder nested in another right after it, so comparing each entry
                // with the one before it removes nested custom folders. Example: C:\CC followed by
                // C:\CC\Hair; the second starts with the first and is removed, and i-- makes the
                // loop look at the entry that moved into its slot.
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0 && list[i].Name.TrimEnd('/', '\\').StartsWith(list[i - 1].Name.TrimEnd('/', '\\'), StringComparison.InvariantCultureIgnoreCase))
                        list.RemoveAt(i--);
                    else
                        foreach (var k1 in allFolders)
                            if (list[i].Name.TrimEnd('/', '\\').StartsWith(k1.Name.TrimEnd('/', '\\'), StringComparison.InvariantCultureIgnoreCase) ||
                                k1.Name.TrimEnd('/', '\\').StartsWith(list[i].Name.TrimEnd('/', '\\'), StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A custom folder that lies inside a game or mod folder, or
                                // contains one, is removed. Without this, its packages would be
                                // enumerated a second time under another origin.
                                list.RemoveAt(i--);
                                break;
                            }
                }

                // Put game and user mod folders at the start of the list
                list.InsertRange(0, allFolders);

                return list;
            }
            catch { }

            return new List<FolderSource>();
        }

        /// <summary>
        /// String-only form of GetSearchFoldersEx. It returns plain paths with no origin and asks
        /// ResourceFinder3 for the expansion, stuff pack and mod groups in one call. A custom entry
        /// that throws while being resolved is skipped.
        /// </summary>
        private IEnumerable<string> GetSearchFolders(string[] customFolders)
        {
            var allFolders = ResourceFinder3.GetGameDirectories(GameDirectories.SimsExpansionsContent | GameDirectories.SimsContentStuffPacks | GameDirectories.ModContent);
            var list = new List<string>();

            List<string> customFolderList = new List<string>();
            if (allowCustomSearch && customFolders != null && customFolders.Length > 0)
                customFolderList.AddRange(customFolders);

            // Resolve custom search folders
            foreach (string k in customFolderList)
            {
                try
                {
                    string path = Path.GetFullPath(Environment.ExpandEnvironmentVariables(k));
                    if (Directory.Exists(path))
                    {
                        list.Add(path);
                    }
                }
                catch { }
            }

            // Remove redundant custom folders
            list.Sort();
            for (int i = 1; i < list.Count; i++)
            {
                // A path that begins with the previous path is nested in it and is removed. i--
                // makes the next pass re-test the entry that shifted into this index.
                if (list[i].TrimEnd('/', '\\').StartsWith(list[i - 1].TrimEnd('/', '\\'), StringComparison.InvariantCultureIgnoreCase))
                    list.RemoveAt(i--);
                else
                    foreach (var k1 in allFolders)
                        if (list[i].TrimEnd('/', '\\').StartsWith(k1.TrimEnd('/', '\\'), StringComparison.InvariantCultureIgnoreCase) ||
                            k1.TrimEnd('/', '\\').StartsWith(list[i].TrimEnd('/', '\\'), StringComparison.InvariantCultureIgnoreCase))
                            list.RemoveAt(i--);
            }

            // Put game and user mod folders at the start of the list
            list.InsertRange(0, allFolders);

            return list;
        }

        /// <summary>
        /// Picks the file name pattern for Directory.EnumerateFiles. Common folders match both
        /// client build files, Packs only the full build, Deltas only the delta build, and every
        /// other origin matches all .package files.
        /// </summary>
        private string GetAllowedFiles(FolderOrigin origin)
        {
            switch (origin)
            {
                case FolderOrigin.Common:
                    return BothBuilds;
                case FolderOrigin.Packs:
                    return FullBuildOnly;
                case FolderOrigin.Deltas:
                    return DeltaBuildOnly;
                default:
                    return AllPackages;
            }
        }

        /// <summary>
        /// On first use, creates both caches with an empty file map for each of the five origins
        /// and returns, whatever updateOrigins holds. After that, it replaces the file maps only
        /// for origins whose bit is set, so BuildCache4 can refill those while the others keep
        /// their entries. Both caches are reset for the same bits, which keeps them in step.
        /// </summary>
        private void EnsureCache(FolderOriginFlags updateOrigins)
        {
            if (_cache4 == null)
            {
                _cache4 = new Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>>()
                {
                    { FolderOrigin.Deltas, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>() },
                    { FolderOrigin.Packs, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>() },
                    { FolderOrigin.Common, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>() },
                    { FolderOrigin.UserMods, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>() },
                    { FolderOrigin.Custom, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>() },
                };
                _cache4Ex = new Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>>()
                {
                    { FolderOrigin.Deltas, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>() },
                    { FolderOrigin.Packs, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>() },
                    { FolderOrigin.Common, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>() },
                    { FolderOrigin.UserMods, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>() },
                    { FolderOrigin.Custom, new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>() },
                };
                return;
            }

            // Each flag is tested on its own. A combined mask such as Custom | UserMods resets
            // both origins in one call.
            if ((updateOrigins & FolderOriginFlags.Custom) == FolderOriginFlags.Custom)
            {
                _cache4[FolderOrigin.Custom] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>();
            }
            if ((updateOrigins & FolderOriginFlags.UserMods) == FolderOriginFlags.UserMods)
            {
                _cache4[FolderOrigin.UserMods] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>();
            }
            if ((updateOrigins & FolderOriginFlags.Common) == FolderOriginFlags.Common)
            {
                _cache4[FolderOrigin.Common] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>();
            }
            if ((updateOrigins & FolderOriginFlags.Packs) == FolderOriginFlags.Packs)
            {
                _cache4[FolderOrigin.Packs] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>();
            }
            if ((updateOrigins & FolderOriginFlags.Deltas) == FolderOriginFlags.Deltas)
            {
                _cache4[FolderOrigin.Deltas] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>();
            }

            if ((updateOrigins & FolderOriginFlags.Custom) == FolderOriginFlags.Custom)
            {
                _cache4Ex[FolderOrigin.Custom] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>();
            }
            if ((updateOrigins & FolderOriginFlags.UserMods) == FolderOriginFlags.UserMods)
            {
                _cache4Ex[FolderOrigin.UserMods] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>();
            }
            if ((updateOrigins & FolderOriginFlags.Common) == FolderOriginFlags.Common)
            {
                _cache4Ex[FolderOrigin.Common] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>();
            }
            if ((updateOrigins & FolderOriginFlags.Packs) == FolderOriginFlags.Packs)
            {
                _cache4Ex[FolderOrigin.Packs] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>();
            }
            if ((updateOrigins & FolderOriginFlags.Deltas) == FolderOriginFlags.Deltas)
            {
                _cache4Ex[FolderOrigin.Deltas] = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>();
            }
        }

        /// <summary>
        /// Rescans the package files of the origins in updateOrigins and fills _cache4 and
        /// _cache4Ex for them. Each search folder and each package has its own try block, so an
        /// unreadable folder or package is left out and the scan goes on. On cancellation the loops
        /// break at the next folder or package, and then OperationCanceledException is thrown. That
        /// leaves a partly filled cache, which LoadCache clears.
        /// </summary>
        private void BuildCache4(string[] customFolders, FolderOriginFlags updateOrigins, CancellationToken cancellationToken)
        {
            EnsureCache(updateOrigins);

            // EnsureCache runs first, so the caches exist even when nothing is to be rescanned.
            if (updateOrigins == FolderOriginFlags.None) return;

            var searchFolders = GetSearchFoldersEx(customFolders);

            #region Package Search

            // For each origin, maps an absolute directory path to its FolderSource. Packages in
            // the same subdirectory then share one parent object. The capacities are only starting
            // sizes.
            Dictionary<FolderOrigin, Dictionary<string, FolderSource>> originFolderSourceEx = new Dictionary<FolderOrigin, Dictionary<string, FolderSource>>
            {
                { FolderOrigin.Custom, new Dictionary<string, FolderSource>(16) },
                { FolderOrigin.UserMods, new Dictionary<string, FolderSource>(16) },
                { FolderOrigin.Common, new Dictionary<string, FolderSource>(1) },
                { FolderOrigin.Packs, new Dictionary<string, FolderSource>(16) },
                { FolderOrigin.Deltas, new Dictionary<string, FolderSource>(16) },
            };

            foreach (var searchFolder in searchFolders)
            {
                if (cancellationToken.IsCancellationRequested)
                    break;

                try
                {
                    var origin = searchFolder.Origin;

                    // Folders of origins that are not being refreshed are skipped. Their cached
                    // files stay as EnsureCache left them.
                    if ((updateOrigins & FolderOriginToFlags(origin)) == FolderOriginFlags.None)
                        continue;

                    var originValue = _cache4[origin];
                    var originValueEx = _cache4Ex[origin];

                    var searchFolderPath = searchFolder.FullName;
                    // The folder's last write time is kept for the later comparison in
                    // IsCacheNeedUpdate.
                    searchFolder.TimeStamp = Directory.GetLastWriteTime(searchFolderPath);

                    var originFolderSource = originFolderSourceEx[origin];
                    // Registering the search folder under its own path lets packages sitting
                    // directly in it find their parent here. For those packages, the Substring in
                    // the hierarchy step would start past the end of the path and throw.
                    originFolderSource[searchFolderPath] = searchFolder;

                    // Searches all subdirectories with the pattern from GetAllowedFiles. The files
                    // are listed lazily, so an I/O error partway through ends this folder through
                    // the outer catch, and packages found before it stay cached.
                    var packagePaths = Directory.EnumerateFiles(searchFolder.Name, GetAllowedFiles(origin), SearchOption.AllDirectories);
                    foreach (string package in packagePaths)
                    {
                        if (cancellationToken.IsCancellationRequested)
                            break;

                        try
                        {
                            IndexEntry[] entries;
                            // Only the index entries are kept. The package is closed before any
                            // filtering.
                            using (Package p = Package.Open(package))
                            {
                                entries = p.Entries;
                            }

                            FileSource fileSource = null;

                            // Only origins ordered before Common get a _cache4Ex entry here, along
                            // with a FileSource tied to the subfolder chain.
                            if (origin < FolderOrigin.Common)
                            {
                                var matchingCommonPackageIndexEntries = entries.Where(k => k.mnCompressionType != CompressionType.Deleted);

                                // FirstOrDefault on the struct sequence returns a default
                                // IndexEntry when nothing matches, and IsEmpty detects it. A
                                // package with only deleted entries therefore gets no FileSource
                                // at this step.
                                var firstIndexEntry = matchingCommonPackageIndexEntries.FirstOrDefault();
                                if (!firstIndexEntry.IsEmpty)
                                {
                                    if (origin < FolderOrigin.Common)
                                    {
                                        #region Create Hierarchy

                                        // The package's directory, minus the search folder path
                                        // and one separator, becomes the FolderSource name.
                                        // Example: search folder C:\Mods and directory
                                        // C:\Mods\Hair\Long give Hair\Long, parented to the search
                                        // folder.
                                        var file_rel = Path.GetDirectoryName(package);
                                        if (!originFolderSource.TryGetValue(file_rel, out FolderSource originFolderSource1))
                                        {
                                            originFolderSource[file_rel] = originFolderSource1 = new FolderSource(file_rel.Substring(searchFolderPath.Length + 1), searchFolder);
                                            // The subfolder's write time is stored once, when the
                                            // subfolder is first seen, for IsCacheNeedUpdate.
                                            originFolderSource1.TimeStamp = Directory.GetLastWriteTime(file_rel);
                                        }
                                        fileSource = new FileSource(Path.GetFileName(package), origin, originFolderSource1);

                                        #endregion
                                    }
                                    else
                                    {
                                        fileSource = new FileSource(Path.GetFileName(package), origin, searchFolder);
                                    }

                                    // The package's write time is compared later by
                                    // IsCacheNeedUpdate.
                                    fileSource.TimeStamp = File.GetLastWriteTime(package);


                                    // Groups all non-deleted entries by type and keys each entry
                                    // by full type, group and instance. Two entries with the same
                                    // key make ToDictionary throw, and the surrounding catch then
                                    // skips the package.
                                    originValueEx[fileSource] = matchingCommonPackageIndexEntries
                                                        .GroupBy(k => (CommonFileTypes)k.mType).ToDictionary(k => k.Key,
                                            v => v.ToDictionary(k => 
                                            new PackageResourceKey(k.mType, k.mGroup, k.FullInstance)));
                                }
                            }

                            // Filter for _cache4: only the listed types, and for 1415235194 only
                            // the two listed groups. ReadCache and ReadCacheCommon apply the same
                            // list, so instance maps loaded from a file match the ones built from
                            // packages.
                            var matchingPackageIndexEntries = entries.Where(k =>
                            {
                                if (k.mnCompressionType == CompressionType.Deleted) return false;

                                switch ((int)k.mType)
                                {
                                    case 55242443:
                                    case 55867754:
                                    case 68746794:
                                    case 127102176:
                                    case 471658999:
                                    case 493744591:
                                    case 799971390:
                                    case 832458525:
                                    case 1057772186:
                                    case -2067647975:
                                    case -1856903492:
                                    case -1846690498:
                                    case -1709126372:
                                    case -1621295344:
                                    case -1606083395:
                                    case -1604878052:
                                    case -1512047373:
                                    case -1443177379:
                                    case -1338958577:
                                    case -1258855735:
                                    case -705627871:
                                    case -408049763:
                                    case -236077690:
                                    case -30210418:
                                    case -11140852:
                                        return true;

                                    case 1415235194:
                                        return k.mGroup == 2161773 || k.mGroup == 6282508;
                                }

                                return false;
                            });

                            // A package with no entry of a listed type gets no _cache4 entry,
                            // though it may already have a _cache4Ex entry from above.
                            if (!matchingPackageIndexEntries.FirstOrDefault().IsEmpty)
                            {
                                if (fileSource == null)
                                {
                                    if (origin < FolderOrigin.Common)
                                    {
                                        #region Create Hierarchy

                                        var file_rel = Path.GetDirectoryName(package);
                                        if (!originFolderSource.TryGetValue(file_rel, out FolderSource originFolderSource1))
                                        {
                                            originFolderSource[file_rel] = originFolderSource1 = new FolderSource(file_rel.Substring(searchFolderPath.Length + 1), searchFolder);
                                            originFolderSource1.TimeStamp = Directory.GetLastWriteTime(file_rel);
                                        }
                                        fileSource = new FileSource(Path.GetFileName(package), origin, originFolderSource1);

                                        #endregion
                                    }
                                    else
                                    {
                                        fileSource = new FileSource(Path.GetFileName(package), origin, searchFolder);
                                    }

                                    fileSource.TimeStamp = File.GetLastWriteTime(package);
                                }
                                // Keyed by instance alone, so two entries of one type that differ
                                // only in group collide. ToDictionary then throws, and the package
                                // is missing from _cache4 while its _cache4Ex entry stays.
                                originValue[fileSource] = matchingPackageIndexEntries
                                                .GroupBy(k => (CommonFileTypes)k.mType).ToDictionary(k => k.Key,
                                    v => v.ToDictionary(k => k.FullInstance));
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
            // Checked after the loops because they only break on cancellation. This turns a
            // stopped scan into an exception instead of a normal return.
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            #endregion
        }

        /// <summary>
        /// Matches the IDs in searchList against _cache4 and returns one reference per hit. When
        /// includeOrphans is set, it also adds references with no file for IDs that were not found.
        /// The cache is built only on the first call, from customFolders, and later calls reuse it
        /// even if the folders differ. CAS parts, skin tones, aspirations and traits collect in one
        /// list, and objects and full keys in another. Each list is deduplicated on its own, and
        /// the first list comes first in the result.
        /// </summary>
        private List<ResourceKeyRef> BuildPackageListNEW5(string[] customFolders, SearchLists searchList, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            LoadCache(customFolders, cancellationToken);

            List<ResourceKeyRef> resourceKeyRefs = new List<ResourceKeyRef>(256);

            // Only the first element is tested, so a list is searched whenever its first item is
            // non-zero. For a SortedSet, that first item is the smallest ID.
            bool useCAS = searchList.CASParts != null && searchList.CASParts.FirstOrDefault() != 0;
            bool useSkintones = searchList.SkinTones != null && searchList.SkinTones.FirstOrDefault() != 0;
            bool useAspirations = searchList.Aspirations != null && searchList.Aspirations.FirstOrDefault() != 0;
            bool useTraits = searchList.Traits != null && searchList.Traits.FirstOrDefault() != 0;

            bool useComplexSearch = useCAS || useSkintones || useAspirations || useTraits;

            bool useObjects = searchList.Objects != null && searchList.Objects.FirstOrDefault() != 0;
            // ResourceKey is compared with null here, so a null first element switches the
            // full-key search off.
            bool useResourceKeys = searchList.ResourceKeys != null && searchList.ResourceKeys.FirstOrDefault() != null;

            bool useSimpleSearch = useObjects || useResourceKeys;

            if (useComplexSearch || useSimpleSearch)
            {
                List<ResourceKeyRef> primaryResourceKeyRefs = new List<ResourceKeyRef>(32);
                List<ResourceKeyRef> objectResourceKeyRefs = new List<ResourceKeyRef>(256);

                var usedCASIDs = new HashSet<ulong>();
                var usedSkintoneIDs = new HashSet<ulong>();
                var usedAspirationIDs = new HashSet<ulong>();
                var usedTraitIDs = new HashSet<ulong>();

                var usedObjects = new HashSet<ulong>();
                var usedXKeys = new HashSet<ResourceKey>();

                // Walks every origin and file. Hits are collected per file, so an ID found in
                // several files produces several references before duplicate removal below.
                foreach (var folderOrigin in _cache4)
                {
                    // Origins from Common onward are skipped unless includeOriginals is set.
                    if (!includeOriginals && folderOrigin.Key >= FolderOrigin.Common) continue;

                    foreach (var originValue in folderOrigin.Value)
                    {
                        try
                        {
                            #region ResourceKeyEx

                            List<ResourceKey> mutableResourceKeys = null;
                            int mutableResourceKeysCount = 0;
                            if (useResourceKeys)
                            {
                                // A fresh copy is made for every file. Each key can then match at
                                // most once per file but still match in other files.
                                // mutableResourceKeysCount follows the list length as matched keys
                                // are taken out.
                                mutableResourceKeys = new List<ResourceKey>(searchList.ResourceKeys);
                                mutableResourceKeysCount = mutableResourceKeys.Count;
                            }

                            #endregion

                            foreach (var keyEntry in originValue.Value)
                            {
                                // Dispatches on the type of each of the file's type dictionaries.
                                // The CAS part type, the skin tone type and the type shared by
                                // aspirations and traits only feed the first list. Every other
                                // type, including the two object types, can feed the second.
                                switch ((uint)keyEntry.Key)
                                {
                                    case 0x034AEECB:
                                        if (useComplexSearch && useCAS)
                                        {
                                            foreach (var item in searchList.CASParts)
                                                if (keyEntry.Value.TryGetValue(item, out var indexEntry))
                                                {
                                                    // The group comes from the cached entry, while the
                                                    // instance is the searched ID. originValue.Key
                                                    // records the file the hit came from.
                                                    primaryResourceKeyRefs.Add(new ResourceKeyRef(0x034AEECB, indexEntry.mGroup, item, null, null, originValue.Key));
                                                    usedCASIDs.Add(item);
                                                }
                                        }
                                        break;
                                    case 0x0354796A:
                                        if (useComplexSearch && useSkintones)
                                        {
                                            foreach (var item in searchList.SkinTones)
                                                if (keyEntry.Value.TryGetValue(item, out var indexEntry))
                                                {
                                                    primaryResourceKeyRefs.Add(new ResourceKeyRef(0x0354796A, indexEntry.mGroup, item, null, null, originValue.Key));
                                                    usedSkintoneIDs.Add(item);
                                                }
                                        }
                                        break;
                                    case 0x545AC67A:
                                        // Aspirations and traits are looked up in the same type
                                        // dictionary, whose entries were limited to two groups
                                        // when cached. Each hit keeps the group of the entry it
                                        // found.
                                        if (useComplexSearch)
                                        {
                                            if (useAspirations)
                                            {
                                                foreach (var item in searchList.Aspirations)
                                                    if (keyEntry.Value.TryGetValue(item, out var indexEntry))
                                                    {
                                                        primaryResourceKeyRefs.Add(new ResourceKeyRef(0x545AC67A, indexEntry.mGroup, item, null, null, originValue.Key));
                                                        usedAspirationIDs.Add(item);
                                                    }
                                            }

                                            if (useTraits)
                                            {
                                                foreach (var item in searchList.Traits)
                                                    if (keyEntry.Value.TryGetValue(item, out var indexEntry))
                                                    {
                                                        primaryResourceKeyRefs.Add(new ResourceKeyRef(0x545AC67A, indexEntry.mGroup, item, null, null, originValue.Key));
                                                        usedTraitIDs.Add(item);
                                                    }
                                            }
                                        }
                                        break;
                                    default:
                                        if (useSimpleSearch)
                                        {
                                            if (useObjects)
                                            {
                                                // Objects are looked up under two types. An ID
                                                // present under both, in one file, produces two
                                                // references.
                                                if ((uint)keyEntry.Key == 0x319E4F1D || (uint)keyEntry.Key == 0x1D6DF1CF)
                                                {
                                                    foreach (var item in searchList.Objects)
                                                    {
                                                        if (keyEntry.Value.TryGetValue(item, out var indexEntry))
                                                        {
                                                            objectResourceKeyRefs.Add(new ResourceKeyRef(indexEntry.mType, indexEntry.mGroup, item, null, null, originValue.Key));
                                                            usedObjects.Add(item);
                                                        }
                                                    }
                                                }
                                            }

                                            if (useResourceKeys)
                                            {
                                                // Use manual loop so we can remove used (valid) items
                                                for (int i = 0; i < mutableResourceKeysCount; i++)
                                                {
                                                    var key = mutableResourceKeys[i];
                                                    // TryGetValue only matches the instance, and Equals
                                                    // then also requires the type and group. A key is
                                                    // therefore found only in the dictionary of its own
                                                    // type. Example: key (type T, group 0, instance 5)
                                                    // that meets an entry with instance 5 in type U's
                                                    // dictionary is rejected.
                                                    if (keyEntry.Value.TryGetValue(key.Instance, out var indexEntry) && indexEntry.Equals(key.Type, key.Group, key.Instance))
                                                    {
                                                        objectResourceKeyRefs.Add(new ResourceKeyRef(key, null, null, originValue.Key));
                                                        usedXKeys.Add(key);
                                                        // Decrementing i makes the loop re-read the slot
                                                        // that the next key has moved into.
                                                        mutableResourceKeys.RemoveAt(i--);
                                                        mutableResourceKeysCount--;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        catch { }
                    }
                }

                if (useComplexSearch)
                {
                    if (primaryResourceKeyRefs.Count > 0)
                    {
                        #region Remove duplicates

                        // Duplicates are only looked for among references from origins Common
                        // through Deltas. For a Key held by several of them, the one with the
                        // highest GetPriority stays, and entries equal to the others are removed.
                        // References from origins before Common are all kept, even when they share
                        // a Key.
                        var dups = primaryResourceKeyRefs.Where(k => k.Origin >= FolderOrigin.Common && k.Origin <= FolderOrigin.Deltas).GroupBy(k => k.Key).Where(k => k.Count() > 1);
                        List<ResourceKeyRef> list = new List<ResourceKeyRef>();
                        foreach (var dup in dups)
                            list.AddRange(dup.OrderByDescending(k => GetPriority(k)).Skip(1));

                        foreach (var item in list)
                            primaryResourceKeyRefs.RemoveAll(k => k == item);

                        #endregion
                    }

                    // Orphans
                    if (useCAS && includeOrphans && usedCASIDs.Count != searchList.CASParts.Count())
                    {
                        // The counts are compared first; then each searched ID never hit in any
                        // file is added with group 0 and no file. Example: searched {10, 20, 30}
                        // and hits {10, 30} give counts 3 and 2, so 20 is added.
                        var missedCASIDs = searchList.CASParts.Except(usedCASIDs);
                        primaryResourceKeyRefs.AddRange(missedCASIDs.Select(k => new ResourceKeyRef(0x034AEECB, 0, k, null, null)));
                    }
                    if (useSkintones && includeOrphans && usedSkintoneIDs.Count != searchList.SkinTones.Count())
                    {
                        var missedSkintoneIDs = searchList.SkinTones.Except(usedSkintoneIDs);
                        primaryResourceKeyRefs.AddRange(missedSkintoneIDs.Select(k => new ResourceKeyRef(0x0354796A, 0, k, null, null)));
                    }
                    if (useAspirations && includeOrphans && usedAspirationIDs.Count != searchList.Aspirations.Count())
                    {
                        var missedAspirationIDs = searchList.Aspirations.Except(usedAspirationIDs);
                        // Orphan aspirations and orphan traits get the two groups this type is
                        // limited to in the cache, 2161773 and 6282508 respectively.
                        primaryResourceKeyRefs.AddRange(missedAspirationIDs.Select(k => new ResourceKeyRef(0x545AC67A, 2161773, k, null, null)));
                    }
                    if (useTraits && includeOrphans && usedTraitIDs.Count != searchList.Traits.Count())
                    {
                        var missedTraitIDs = searchList.Traits.Except(usedTraitIDs);
                        primaryResourceKeyRefs.AddRange(missedTraitIDs.Select(k => new ResourceKeyRef(0x545AC67A, 6282508, k, null, null)));
                    }

                    if (primaryResourceKeyRefs.Count > 0)
                        resourceKeyRefs.AddRange(primaryResourceKeyRefs);
                }

                if (useSimpleSearch)
                {
                    if (objectResourceKeyRefs.Count > 0)
                    {
                        #region Remove duplicates

                        // Unlike the first list, every origin from Common onward takes part here.
                        // The same rule applies: the highest priority stays.
                        var dups = objectResourceKeyRefs.Where(k => k.Origin >= FolderOrigin.Common).GroupBy(k => k.Key).Where(k => k.Count() > 1);
                        List<ResourceKeyRef> list = new List<ResourceKeyRef>();
                        foreach (var dup in dups)
                            list.AddRange(dup.OrderByDescending(k => GetPriority(k)).Skip(1));

                        foreach (var item in list)
                            objectResourceKeyRefs.RemoveAll(k => k == item);

                        #endregion
                    }

                    // Orphans
                    if (useObjects && includeOrphans && usedObjects.Count != searchList.Objects.Count())
                    {
                        var missedObjectIDs = searchList.Objects.Except(usedObjects);
                        // Orphan objects always get the first of the two object types, whichever
                        // type they were searched under.
                        objectResourceKeyRefs.AddRange(missedObjectIDs.Select(k => new ResourceKeyRef(0x319E4F1D, 0, k, null, null)));
                    }
                    if (useResourceKeys && includeOrphans && usedXKeys.Count != searchList.ResourceKeys.Count())
                    {
                        var missedXKeys = searchList.ResourceKeys.Except(usedXKeys);
                        // Orphan full keys keep the type, group and instance they were searched
                        // with.
                        objectResourceKeyRefs.AddRange(missedXKeys.Select(k => new ResourceKeyRef(k, null, null)));
                    }

                    if (objectResourceKeyRefs.Count > 0)
                        resourceKeyRefs.AddRange(objectResourceKeyRefs);
                }
            }
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            return resourceKeyRefs;
        }

        /// <summary>
        /// The one entry point FindCC uses. It forwards to BuildPackageListNEW5 unchanged.
        /// </summary>
        private List<ResourceKeyRef> BuildPackageList(string[] customFolders, SearchLists searchList, CancellationToken cancellationToken)
        {
            return BuildPackageListNEW5(customFolders, searchList, cancellationToken);
        }

        /// <summary>
        /// Ranks references for duplicate removal. Bits 8 and up come from the origin, with lower
        /// origin values ranking higher, and the low bits come from the file name: ClientDeltaBuild
        /// 4, ClientFullBuild 3, SimulationDeltaBuild 2, SimulationFullBuild 1, other 0. Origins
        /// before Common score on origin alone. Example: origin value 4 with a ClientDeltaBuild
        /// file gives (5 - 4) &lt;&lt; 8 | 4 = 260, which beats 259 for ClientFullBuild in the same
        /// origin.
        /// </summary>
        private int GetPriority(ResourceKeyRef keyRef)
        {
            int release = 0;
            if (keyRef.Origin >= FolderOrigin.Common)
            {
                // A null Location counts as an empty name, which matches no prefix and scores 0.
                var fileName = Path.GetFileName(keyRef.Location ?? "");

                if (fileName.StartsWith("SimulationDeltaBuild", StringComparison.InvariantCultureIgnoreCase)) release = 2;
                else if (fileName.StartsWith("SimulationFullBuild", StringComparison.InvariantCultureIgnoreCase)) release = 1;
                else if (fileName.StartsWith("ClientDeltaBuild", StringComparison.InvariantCultureIgnoreCase)) release = 4;
                else if (fileName.StartsWith("ClientFullBuild", StringComparison.InvariantCultureIgnoreCase)) release = 3;
            }

            return release |= (0x05 - (int)keyRef.Origin) << 8;
        }

        #endregion

        /// <summary>
        /// Runs FindCC through TaskEx.Run and awaits the result, with no cancellation.
        /// </summary>
        public async Task<List<ResourceKeyRef>> FindCCAsync(TrayItem trayItem)
        {
            return await TaskEx.Run(() => FindCC(trayItem));
        }

        public async Task<List<ResourceKeyRef>> FindCCAsync(TrayItem trayItem, CancellationToken cancellationToken)
        {
            // The token goes both to TaskEx.Run and to FindCC, which checks it between its steps.
            return await TaskEx.Run(() => FindCC(trayItem, cancellationToken), cancellationToken);
        }

        /// <summary>
        /// Synchronous form that cannot be cancelled.
        /// </summary>
        public List<ResourceKeyRef> FindCC(TrayItem trayItem)
        {
            return FindCC(trayItem, CancellationToken.None);
        }

        /// <summary>
        /// Reads the tray item's contents and handles each part that is present, household,
        /// blueprint and room in that order. For each part it fills searchList and calls
        /// BuildPackageList, appending all results. searchList is one object shared by the three
        /// parts: a list that an earlier part set stays set unless a later part assigns it again.
        /// Pass2 then adds the keys each found CAS part names, and cancellation throws
        /// OperationCanceledException at the checks between steps.
        /// </summary>
        private List<ResourceKeyRef> FindCC(TrayItem trayItem, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            SearchLists searchList = new SearchLists();

            var resourceKeyRefs = new List<ResourceKeyRef>(32);

            var trayContentFileAll = TrayContentFileAll.FromTrayItem(trayItem);

            if (trayContentFileAll.HhContent != null)
            {
                if (cancellationToken.IsCancellationRequested)
                    cancellationToken.ThrowIfCancellationRequested();

                #region Household

                // Sorted sets merge the IDs of all Sims without repeats. Their smallest element is
                // the one BuildPackageListNEW5 tests to decide whether a list is searched.
                SortedSet<ulong> clothingIDs = new SortedSet<ulong>();
                SortedSet<ulong> skintoneIDs = new SortedSet<ulong>();
                SortedSet<ulong> aspirationIDs = new SortedSet<ulong>();
                SortedSet<ulong> traitIDs = new SortedSet<ulong>();

                try
                {
                    // An exception while reading a Sim ends the loop. IDs gathered before it are
                    // kept and still searched.
                    foreach (var item in trayContentFileAll.HhContent.HhMetadata.FamilyAccount.Sim)
                    {
                        // Part IDs from every outfit and from the genetic data both count as CAS
                        // parts.
                        clothingIDs.UnionWith(item.Outfits?.Outfits?.SelectMany(outfit => outfit?.Parts?.Ids));
                        clothingIDs.UnionWith(item.GeneticData?.PartsList?.Parts?.Where(part => part != null).Select(part => part.Id));

                        // A skin tone of 0 is left out, for the same reason as the aspiration
                        // below.
                        if (item.SkinTone != 0)
                            skintoneIDs.Add(item.SkinTone);

                        // A primary aspiration of 0 is left out. Being the smallest in the sorted
                        // set, it would turn off the aspiration search (see the first-element test
                        // in BuildPackageListNEW5).
                        if (item.PrimaryAspiration != 0)
                            aspirationIDs.Add(item.PrimaryAspiration);

                        if (item.Attributes?.TraitTracker?.TraitIds?.Length > 0)
                            traitIDs.UnionWith(item.Attributes.TraitTracker.TraitIds);
                    }
                }
                catch { }

                if (cancellationToken.IsCancellationRequested)
                    cancellationToken.ThrowIfCancellationRequested();

                // Lists are assigned only when non-empty. An empty set leaves the property as it
                // was.
                if (clothingIDs.Count > 0)
                    searchList.CASParts = clothingIDs;
                if (skintoneIDs.Count > 0)
                    searchList.SkinTones = skintoneIDs;
                if (aspirationIDs.Count > 0)
                    searchList.Aspirations = aspirationIDs;
                if (traitIDs.Count > 0)
                    searchList.Traits = traitIDs;


                resourceKeyRefs.AddRange(BuildPackageList(customSearchFolders, searchList, cancellationToken));

                #endregion
            }


            if (trayContentFileAll.BpContent != null)
            {
                if (cancellationToken.IsCancellationRequested)
                    cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    List<ResourceKey> resKeys;

                    // The object definition ID of every lot object is searched as an object,
                    // merged below with the IDs from the parsed architecture.
                    var bpContent = trayContentFileAll.BpContent.BpMetadata;
                    SortedSet<ulong> objIds = new SortedSet<ulong>();
                    objIds.UnionWith(bpContent?.LotObjectList?.LotObjects?.Select(k => k.ObjectDefGuid64));

                    #region BuildBuyUnlockList

                    try
                    {
                        BPArchitecture bpArch = new BPArchitecture();
                        // If the architecture cannot be parsed, resKeys becomes null. Only lot
                        // object IDs and mannequin parts are then searched for this blueprint.
                        bpArch.Parse(bpContent.Unknown, bpContent.Architecture);

                        if (bpArch.ObjectIDList != null)
                            objIds.UnionWith(bpArch.ObjectIDList.Indices.Select(k => k.Id));

                        // Keys of two types are left out of the full-key search.
                        resKeys = new List<ResourceKey>(bpArch.ResourceKeys2.ResourceKeys.Where(k => k.Type != 2673671952 && !(k.Type == 2438063804)));
                    }
                    catch
                    {
                        resKeys = null;
                    }

                    #endregion

                    // Outfit parts and skin tones of mannequins among the lot objects. Both are
                    // null when the tray item reports no mannequins or reading them fails.
                    var clothingIDs = GetMannequinsCASPartIds(trayItem, bpContent.LotObjectList, out var skintoneIDs);

                    // The HashSet drops repeated keys, and the all-zero key is then removed.
                    HashSet<ResourceKey> sortedKeys = new HashSet<ResourceKey>(resKeys ?? new List<ResourceKey>());
                    sortedKeys.Remove(new ResourceKey(0, 0, 0));
                    // An object ID that is also the instance of one of the full keys is removed
                    // from the object search, so it is looked up only through its full key.
                    // Example: objIds {7, 9} with a key of instance 9 leave {7}.
                    objIds?.RemoveWhere(k => null != sortedKeys.FirstOrDefault(k1 => k1.Instance == k));

                    // If cancellation arrives here, the blueprint search is skipped without
                    // throwing. The check after the room part throws instead.
                    if (!cancellationToken.IsCancellationRequested)
                    {

                        if (clothingIDs != null && clothingIDs.Length > 0)
                            searchList.CASParts = clothingIDs;
                        if (skintoneIDs != null && skintoneIDs.Length > 0)
                            searchList.SkinTones = skintoneIDs;
                        if (objIds?.Count > 0)
                            searchList.Objects = objIds;
                        if (sortedKeys?.Count > 0)
                            searchList.ResourceKeys = sortedKeys;


                        resourceKeyRefs.AddRange(BuildPackageList(customSearchFolders, searchList, cancellationToken));
                    }
                }
                catch { }
            }


            if (trayContentFileAll.RoContent != null)
            {
                if (cancellationToken.IsCancellationRequested)
                    cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    var alreadyUseds = new List<ResourceKey>(20);

                    var roContent = trayContentFileAll.RoContent.RoMetadata;
                    // The room's unlock list seeds the keys. The architecture keys and the
                    // architecture object IDs are added to it below.
                    alreadyUseds.AddRange(roContent.BuildBuyUnlockList.ResourceKeys);

                    #region RoomArchitecture
                    try
                    {
                        RoomArchitecture roArch = new RoomArchitecture();
                        bool successful = false;
                        // A parse failure only skips the architecture keys. The unlock list and
                        // the lot objects are still searched.
                        try
                        {
                            roArch.Parse(roContent.Architecture);
                            successful = true;
                        }
                        catch { }

                        if (successful)
                        {
                            // Keys whose type, group and instance are all zero are skipped. The
                            // Contains test keeps each key once in the list.
                            foreach (var item1 in roArch.section1)
                                foreach (var item2 in item1.resourceKeys.values)
                                    if (item2.instance != 0x0 || item2.type != 0x0 || item2.group != 0x0)
                                    {
                                        var resourceKey1 = new ResourceKey() { Instance = item2.instance, Type = item2.type, Group = item2.group };
                                        if (!alreadyUseds.Contains(resourceKey1))
                                            alreadyUseds.Add(resourceKey1);
                                    }

                            foreach (var item1 in roArch.section4)
                                foreach (var item2 in item1.resourceKeys.values)
                                    if (item2.instance != 0x0 || item2.type != 0x0 || item2.group != 0x0)
                                    {
                                        var resourceKey2 = new ResourceKey() { Instance = item2.instance, Type = item2.type, Group = item2.group };
                                        if (!alreadyUseds.Contains(resourceKey2))
                                            alreadyUseds.Add(resourceKey2);
                                    }

                            // Architecture object IDs become full keys under the object type with
                            // group 0, so they join the full-key search. They skip the Contains
                            // test, and the HashSet below drops repeats.
                            if (roArch.objectIDList != null)
                                foreach (var item1 in roArch.objectIDList.Indices)
                                    alreadyUseds.Add(new ResourceKey(0x319E4F1D, 0, item1.Id));
                        }
                    }
                    catch { }
                    #endregion

                    if (cancellationToken.IsCancellationRequested)
                        cancellationToken.ThrowIfCancellationRequested();

                    var clothingIDs = GetMannequinsCASPartIds(trayItem, roContent.LotObjectList, out var skintoneIDs);

                    #region Rooms

                    // Null when the room has no lot object list. Objects is then left as it was.
                    SortedSet<ulong> roomObjIds = roContent.LotObjectList == null ? null : new SortedSet<ulong>(roContent.LotObjectList.LotObjects.Select(k => k.ObjectDefGuid64));
                    HashSet<ResourceKey> sortedKeys = new HashSet<ResourceKey>(alreadyUseds);
                    sortedKeys.Remove(new ResourceKey(0, 0, 0));
                    // As in the blueprint part, an object ID that is the instance of a full key is
                    // searched only by that key. This covers every architecture object ID added
                    // above.
                    roomObjIds?.RemoveWhere(k => null != sortedKeys.FirstOrDefault(k1 => k1.Instance == k));

                    #endregion

                    if (!cancellationToken.IsCancellationRequested)
                    {
                        if (clothingIDs != null && clothingIDs.Length > 0)
                            searchList.CASParts = clothingIDs;
                        if (skintoneIDs != null && skintoneIDs.Length > 0)
                            searchList.SkinTones = skintoneIDs;
                        if (roomObjIds?.Count > 0)
                            searchList.Objects = roomObjIds;
                        if (sortedKeys?.Count > 0)
                            searchList.ResourceKeys = sortedKeys;


                        resourceKeyRefs.AddRange(BuildPackageList(customSearchFolders, searchList, cancellationToken));
                    }
                }
                catch { }
            }

            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            // Runs once on the combined results of all three parts.
            Pass2(resourceKeyRefs, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            return resourceKeyRefs;
        }

        /// <summary>
        /// Collects outfit part IDs and skin tones from mannequins on the lot. It only runs when
        /// the tray metadata reports at least one mannequin. Mannequins are the lot objects whose
        /// definition ID is in a fixed list, and each one's attributes are deserialized as
        /// PersistenceMaster. Part IDs come back without repeats, and any failure makes both
        /// results null.
        /// </summary>
        private ulong[] GetMannequinsCASPartIds(TrayItem trayItem, LotObjectList buildObjectList, out ulong[] skintones)
        {
            var mannequinCount = trayItem.Metadata.MannequinCount;

            if (mannequinCount > 0)
            {
                try
                {
                    var mann_ids = new List<ulong>() { 71052, 71054, 71056, 71059, 75024, 75025, 75033, 75034, 75042, 75045, 75050, 75051, 78613, 78628 };
                    var mannequins = buildObjectList.LotObjects.Where(k => mann_ids.Contains(k.ObjectDefGuid64));
                    var mannequinCount2 = mannequins.Count();
                    // Only checked in debug builds. A mismatch does not change the result.
                    Debug.Assert(mannequinCount2 == mannequinCount);

                    var primaryCASPartIds = new List<ulong>(20);
                    var skintoneIDList = new HashSet<ulong>();

                    foreach (var mannequin in mannequins)
                    {
                        var mannequinIndexEntry = new PersistenceMaster();
                        ((ProtoMessageBaseReduce<PersistenceMaster>)mannequinIndexEntry).Deserialize(mannequin.Attributes);

                        // Only data blocks that carry a mannequin component contribute. Outfits
                        // without parts are passed over.
                        foreach (var mannequinItem in mannequinIndexEntry.Data)
                            if (mannequinItem.PersistableData_PersistableMannequinComponent != null)
                            {
                                var mannequinSimData = mannequinItem.PersistableData_PersistableMannequinComponent.SimInfoData;

                                foreach (var outfit in mannequinSimData.Outfits.Outfits)
                                    if (outfit.Parts != null)
                                    {
                                        primaryCASPartIds.AddRange(outfit.Parts.Ids);
                                    }

                                if (mannequinSimData.SkinTone != 0)
                                    skintoneIDList.Add(mannequinSimData.SkinTone);
                            }
                    }

                    skintones = skintoneIDList.ToArray();
                    // Distinct keeps the first occurrence of each ID, so parts stay in the order
                    // they were first seen.
                    return primaryCASPartIds.Distinct().ToArray();
                }
                catch { }
            }

            skintones = null;
            return null;
        }

        /// <summary>
        /// Returns a file's full-key index, or null when the file is not in _cache4Ex. This is the
        /// case for every file of an origin from Common onward.
        /// </summary>
        private Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>> GetFileFromCache(FileSource file)
        {
            if (_cache4Ex.TryGetValue(file.Origin, out var originValue1) && originValue1.TryGetValue(file, out var fileEntries))
            {
                return fileEntries;
            }

            return null;
        }

        /// <summary>
        /// For each package that holds found CAS parts, opens it once and reads each part's key
        /// table. Every non-empty key not already in the file's CAS-type index becomes a child
        /// reference of its part. Children go into the part's ResourceKeyRefs and into a list that
        /// Pass3 resolves to files. Only references from origins before Common that have a
        /// FileSource are considered, and a failure on one package, part or key skips just that
        /// item.
        /// </summary>
        private void Pass2(List<ResourceKeyRef> resourceKeyRefs, CancellationToken cancellationToken)
        {
            List<ResourceKeyRef> newResourceKeyRefs = new List<ResourceKeyRef>();

            // Grouping by FileSource lets each package be opened once for all its references.
            foreach (var item in resourceKeyRefs.Where(k => k.Origin < FolderOrigin.Common && k.FileSource != null).GroupBy(k => k.FileSource))
            {
                if (cancellationToken.IsCancellationRequested)
                    cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    var fileDataEx = GetFileFromCache(item.Key);
                    // A file missing from _cache4Ex is skipped, since there is no index to check
                    // its keys against.
                    if (fileDataEx == null)
                        continue;

                    using (Package pkg = Package.Open(item.Key.FullName))
                    {
                        foreach (var itemEntry in item)
                        {
                            var key = itemEntry.Key;
                            switch (key.Type)
                            {
                                case 0x034AEECB:
                                    {
                                        try
                                        {
                                            using (Stream input = pkg.OpenResource(key.Type, key.Group, key.Instance, false))
                                            {
                                                // The part is parsed from the resource stream. A
                                                // KeyTable count of 0 leaves nothing to follow.
                                                PartDataResource partDataResource = new PartDataResource(input);

                                                if (partDataResource.KeyTable.count > 0)
                                                {
                                                    foreach (var item1 in partDataResource.KeyTable.key)
                                                    {
                                                        try
                                                        {
                                                            if (item1.IsEmpty)
                                                                continue;

                                                            // The lookup takes the dictionary for the part's own
                                                            // type and the referenced key's full key. A key is
                                                            // skipped only when that exact key, type included,
                                                            // is in that dictionary of this file.
                                                            if (fileDataEx.TryGetValue((CommonFileTypes)key.Type, out var fileRef) && fileRef.TryGetValue(new PackageResourceKey(item1.Type, item1.Group, item1.Instance), out _))
                                                                continue;

                                                            // The new reference has no file yet and points to
                                                            // its part as parent. Pass3 either sets its
                                                            // FileSource or removes it.
                                                            var resourceKeyRef2 = new ResourceKeyRef(item1.Type, item1.Group, item1.Instance, null, itemEntry);
                                                            itemEntry.ResourceKeyRefs.Add(resourceKeyRef2);

                                                            newResourceKeyRefs.Add(resourceKeyRef2);
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch { }
            }

            // Pass3 only runs when some part named a key not already skipped.
            if (newResourceKeyRefs.Count > 0)
                Pass3(newResourceKeyRefs, cancellationToken);
        }

        private void Pass2Extras(List<ResourceKeyRef> resourceKeyRefs, CancellationToken cancellationToken)
        {
        }

        /// <summary>
        /// Looks for each pending key in every file of _cache4Ex. A key present in its parent
        /// part's own file is removed from the parent's children. Otherwise the first other file
        /// reached that contains it becomes its FileSource. Keys found nowhere stay under their
        /// parent with no FileSource.
        /// </summary>
        private void Pass3(List<ResourceKeyRef> resourceKeyRefs, CancellationToken cancellationToken)
        {
            // Working copy that shrinks as keys are settled. The caller's list is not changed.
            List<ResourceKeyRef> cache = new List<ResourceKeyRef>(resourceKeyRefs);

            // Grouping by type only checks whether this file has a dictionary for some pending
            // type. The scan then walks all pending references, and ContainsKey matches only those
            // whose full key, type included, is present.
            foreach (var item in _cache4Ex)
                foreach (var item1 in item.Value)
                    foreach (var item2 in cache.GroupBy(k => k.Key.Type))
                        if (item1.Value.TryGetValue((CommonFileTypes)item2.Key, out var item3))
                            for (int i = 0; i < cache.Count; i++)
                            {
                                var item4 = cache[i];
                                // A match needs the whole key present in this file.
                                if (item3.ContainsKey(new PackageResourceKey(item4.Key.Type, item4.Key.Group, item4.Key.Instance)))
                                {
                                    if (ReferenceEquals(item1.Key, item4.Parent.FileSource) || ReferenceEquals(item1.Key, item4.FileSource))  // Cross file usage
                                    {
                                        // Settled here: the reference leaves the working copy, its
                                        // FileSource is cleared and its parent no longer lists it.
                                        // i-- re-reads the slot the next reference moved into.
                                        cache.Remove(item4);
                                        i--;

                                        if (item4.FileSource != null)
                                            item4.FileSource = null;

                                        item4.Parent.ResourceKeyRefs.Remove(item4);
                                    }
                                    else
                                    {
                                        // Only the first other file sets FileSource. The reference
                                        // stays pending, so reaching its parent's file later can
                                        // still remove it.
                                        if (item4.FileSource == null)
                                            item4.FileSource = item1.Key;
                                    }
                                }
                            }
        }

        #region Util

        /// <summary>
        /// Combines origins into FolderOriginFlags. A value above Custom becomes bit (value - 1),
        /// and Custom or below is cast as it is. Example: an origin value of 3 gives 1 &lt;&lt; 2 =
        /// 4. A null array gives None.
        /// </summary>
        private FolderOriginFlags FolderOriginToFlags(params FolderOrigin[] folderOrigins)
        {
            FolderOriginFlags folderOriginFlags = FolderOriginFlags.None;

            if (folderOrigins != null)
                for (int i = 0; i < folderOrigins.Length; i++)
                    if (folderOrigins[i] > FolderOrigin.Custom)
                        folderOriginFlags |= (FolderOriginFlags)(1 << ((int)folderOrigins[i] - 1));
                    else
                        folderOriginFlags |= (FolderOriginFlags)folderOrigins[i];

            return folderOriginFlags;
        }

        /// <summary>
        /// Builds the caches from disk for all origins only when none exist. Otherwise it does
        /// nothing, so neither staleness nor changed folder settings are checked here.
        /// </summary>
        private void LoadCache(string[] customFolders, CancellationToken cancellationToken)
        {
            if (_cache4 == null)
            {
                try
                {
                    BuildCache4(customFolders, FolderOriginFlags.All, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    // BuildCache4 creates the caches before scanning, so after a cancel they hold
                    // partial data. Clearing them makes the next call start a full build.
                    ResetCache();
                    throw;
                }
            }
        }

        /// <summary>
        /// Reports which origins have a cached file or folder that changed on disk. For each
        /// origin, each file's parent folder is checked once, then the file itself, by existence
        /// and last write time. The first mismatch or exception marks that origin and stops
        /// checking it. Files of the Custom origin are never checked, and the result is false when
        /// no cache exists.
        /// </summary>
        private bool IsCacheNeedUpdate(out FolderOriginFlags updateOrigins)
        {
            updateOrigins = FolderOriginFlags.None;
            if (_cache4 != null)
            {
                foreach (var item in _cache4)
                {
                    // Parents already checked for this origin, so each folder's write time is read
                    // only once.
                    Dictionary<FolderSource, FolderSource> updatedFolders = new Dictionary<FolderSource, FolderSource>(16);

                    foreach (var item1 in item.Value)
                    {
                        // Entries with the default origin and a blank name are passed over.
                        if (item1.Key.Origin == default(FolderOrigin) && string.IsNullOrWhiteSpace(item1.Key.Name))
                            continue;

                        if (item1.Key.Origin != FolderOrigin.Custom)
                        {
                            try
                            {
                                var cacheFolder = item1.Key.Parent;
                                if (!updatedFolders.TryGetValue(cacheFolder, out _))
                                {
                                    updatedFolders.Add(cacheFolder, cacheFolder);
                                    var absolute_path = cacheFolder.FullName;

                                    // A missing folder or a changed write time marks the whole
                                    // origin. break leaves the file loop for this origin.
                                    if (!Directory.Exists(absolute_path) || Directory.GetLastWriteTime(absolute_path) != cacheFolder.TimeStamp)
                                    {
                                        updateOrigins |= FolderOriginToFlags(item.Key);
                                        break;
                                    }
                                }

                                var absolute_path1 = item1.Key.FullName;
                                // An unchanged file passes. A missing file or a different write
                                // time marks its origin.
                                if (File.Exists(absolute_path1) && File.GetLastWriteTime(absolute_path1) == item1.Key.TimeStamp)
                                    continue;

                                updateOrigins |= FolderOriginToFlags(item1.Key.Origin);
                                break;
                            }
                            catch
                            {
                                // An error while reading the disk state also marks the origin.
                                updateOrigins |= FolderOriginToFlags(item.Key);
                                break;
                            }
                        }
                    }
                }

                return updateOrigins != FolderOriginFlags.None;
            }

            return false;
        }

        /// <summary>
        /// Clears both static caches for every instance. The next search rebuilds them from disk.
        /// </summary>
        public static void ResetCache()
        {
            _cache4 = null;
            _cache4Ex = null;
        }

        /// <summary>
        /// ReadCache and ReadCacheCommon accept only files carrying this version. SaveCache and
        /// SaveCacheCommon write 2.
        /// </summary>
        const int currentVersion = 2;
        const string cache_filename = "packages.cache";
        const string common_pps_filename = "common_packages_v2.cache";
        const string other_pps_filename = "other_packages_v2.cache";

        /// <summary>
        /// Loads both caches from one file in the SaveCacheOLD layout; the version is read but not
        /// compared. Per origin come an ignored int, the origin and a file count. Per file come its
        /// folder chain root first, its name and ticks, then per type the type, an entry count and
        /// 28 bytes per entry. The statics are replaced only when the origin count is positive. A
        /// missing file or any exception returns false and leaves them untouched.
        /// </summary>
        private bool ReadCacheOLD(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    using (FileStream fs = File.OpenRead(filename))
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        var version = br.ReadInt32();
                        var count = br.ReadInt32();
                        if (count > 0)
                        {
                            var _cache4_1 = new Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>>(count);
                            var _cache4Ex_1 = new Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>>(count);

                            for (int i = 0; i < count; i++)
                            {
                                var countx = br.ReadInt32();
                                var origin = (FolderOrigin)br.ReadInt32();
                                var groupcount = br.ReadInt32();
                                var dict0 = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>(groupcount);
                                // Full-key maps are built only for origins before Common, as in
                                // BuildCache4.
                                var dict0Ex = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>(origin < FolderOrigin.Common ? groupcount : 0);

                                _cache4_1[origin] = dict0;
                                _cache4Ex_1[origin] = dict0Ex;

                                for (int j = 0; j < groupcount; j++)
                                {
                                    FileSource fileSource;

                                    FolderSource folderSource = default;
                                    // Each true flag starts one folder (a root flag, its name and
                                    // ticks), nested under the one before. False means the file's
                                    // own name and ticks come next. Example: true Mods, true Hair,
                                    // false a.package gives a.package in Hair in Mods.
                                    while (br.ReadBoolean())
                                    {
                                        // The root flag is read to keep the stream in step.
                                        // Nesting alone decides which folder is the root.
                                        var folderAtRoot = br.ReadBoolean();
                                        {
                                            folderSource = new FolderSource(br.ReadString(), origin, folderSource);
                                            folderSource.TimeStamp = new DateTime(br.ReadInt64());
                                        }
                                    }

                                    fileSource = new FileSource(br.ReadString(), origin, folderSource);
                                    fileSource.TimeStamp = new DateTime(br.ReadInt64());

                                    var countsx = br.ReadInt32();
                                    var dict = new Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>(countsx);
                                    var dictEx = origin < FolderOrigin.Common ? new Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>(countsx) : null;

                                    dict0[fileSource] = dict;
                                    if (dictEx != null)
                                        dict0Ex[fileSource] = dictEx;

                                    for (int k = 0; k < countsx; k++)
                                    {
                                        var type = (CommonFileTypes)br.ReadUInt32();
                                        var count1 = br.ReadInt32();
                                        var dict2 = new Dictionary<ulong, IndexEntry>(count1);
                                        var dict2Ex = origin < FolderOrigin.Common ? new Dictionary<PackageResourceKey, IndexEntry>(count1) : null;

                                        dict[type] = dict2;
                                        if (dict2Ex != null)
                                            dictEx[type] = dict2Ex;

                                        var utype = (uint)type;
                                        for (int l = 0; l < count1; l++)
                                        {
                                            // Fields are read in the order SaveCacheOLD writes
                                            // them. The type is not stored per entry; it comes
                                            // from the type header.
                                            IndexEntry indexEntry = new IndexEntry
                                            {
                                                mType = utype,

                                                mGroup = br.ReadUInt32(),
                                                mInstanceEx = br.ReadUInt32(),
                                                mInstance = br.ReadUInt32(),
                                                mnPosition = br.ReadUInt32(),
                                                mnSizeAndExtendedCompressionType = br.ReadUInt32(),
                                                mnSizeDecompressed = br.ReadUInt32(),
                                                mnCompressionType = (CompressionType)br.ReadUInt16(),
                                                mnCommitted = br.ReadUInt16()
                                            };

                                            // A later entry with the same instance overwrites an
                                            // earlier one instead of throwing.
                                            dict2[indexEntry.FullInstance] = indexEntry;
                                            if (dict2Ex != null)
                                                dict2Ex[new PackageResourceKey(utype, indexEntry.mGroup, indexEntry.FullInstance)] = indexEntry;
                                        }
                                    }
                                }
                            }

                            _cache4 = _cache4_1;
                            _cache4Ex = _cache4Ex_1;
                        }
                    }

                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Writes _cache4 in the layout ReadCacheOLD reads, with 0 in the version slot. File
        /// records are written only for origins whose value is above Custom. All errors are
        /// swallowed.
        /// </summary>
        private void SaveCacheOLD(string filename)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(0);
                    var count = _cache4.Count;
                    bw.Write(count);
                    if (count > 0)
                        foreach (var item in _cache4)
                        {
                            // null for Custom and lower origins. Their header, file count
                            // included, is still written.
                            var item2 = (int)item.Key > (int)FolderOrigin.Custom ? item.Value : null;

                            bw.Write(0);
                            bw.Write((int)item.Key);
                            bw.Write(item.Value.Count);

                            if (item2 != null)
                            {
                                foreach (var item1 in item2)
                                {
                                    var fileSources = new List<IFileSource>(2);
                                    // Walks up the Parent links, inserting at the front, so the
                                    // chain comes out root first. Example: a.package in Hair in
                                    // Mods gives [Mods, Hair, a.package].
                                    for (IFileSource fileSource = item1.Key; fileSource != null; fileSource = fileSource.Parent)
                                        fileSources.Insert(0, fileSource);

                                    for (int i = 0; i < fileSources.Count; i++)
                                    {
                                        // Every item except the last is a folder, preceded by true
                                        // and its root flag. The last, the file itself, is
                                        // preceded by false.
                                        if (i < fileSources.Count - 1)
                                        {
                                            bw.Write(true);
                                            bw.Write(fileSources[i].Parent == null);
                                        }
                                        else
                                            bw.Write(false);

                                        bw.Write(fileSources[i].Name);
                                        bw.Write(fileSources[i].TimeStamp.Ticks);
                                    }

                                    bw.Write(item1.Value.Count);
                                    foreach (var item3 in item1.Value)
                                    {
                                        bw.Write((uint)item3.Key);

                                        bw.Write(item3.Value.Count);

                                        foreach (var item4 in item3.Value)
                                        {
                                            bw.Write(item4.Value.mGroup);
                                            bw.Write(item4.Value.mInstanceEx);
                                            bw.Write(item4.Value.mInstance);
                                            bw.Write(item4.Value.mnPosition);
                                            bw.Write(item4.Value.mnSizeAndExtendedCompressionType);
                                            bw.Write(item4.Value.mnSizeDecompressed);
                                            bw.Write((ushort)item4.Value.mnCompressionType);
                                            bw.Write(item4.Value.mnCommitted);
                                        }
                                    }
                                }
                            }
                        }

                    // The file is only created once the whole image is built in memory. A failure
                    // while serializing therefore leaves any existing file untouched.
                    using (FileStream fs = File.Create(filename))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        ms.CopyTo(fs);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads the common and the other cache file into fresh dictionaries and installs them only
        /// if both reads succeed. A failed read never replaces the caches in use. Both files fill
        /// the same dictionaries, so an origin found in both ends up with the files from both.
        /// </summary>
        private bool ReadCaches(string filename1, string filename2)
        {
            var cache1 = new Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>>();
            var cacheEx1 = new Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>>();
            var result1 = ReadCacheCommon(filename1, cache1, cacheEx1);
            var result2 = ReadCache(filename2, cache1, cacheEx1);

            if (result1 && result2)
            {
                _cache4 = cache1;
                _cache4Ex = cacheEx1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads one cache file of version currentVersion into the given dictionaries, adding to
        /// any origin maps already there. ReadEntries reads the entries in bulk and deleted ones
        /// are skipped. The instance map keeps only the listed types, one of them in two groups
        /// only. The full-key map, built only for origins before Common, keeps every remaining
        /// entry. Returns true if the file existed with the right version, and false if it is
        /// missing, of another version or fails to parse.
        /// </summary>
        private bool ReadCacheCommon(string filename, Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>> cache, Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>> cacheEx)
        {
            try
            {
                if (File.Exists(filename))
                {
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(filename)))
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        var version = br.ReadInt32();
                        var count = br.ReadInt32();

                        // Count is read before the version test. A file shorter than eight bytes
                        // therefore throws and yields false through the catch.
                        if (version != currentVersion)
                            return false;

                        if (count > 0)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                var countx = br.ReadInt32();
                                var origin = (FolderOrigin)br.ReadInt32();
                                var groupcount = br.ReadInt32();

                                // An origin already added by an earlier file is reused, so files
                                // from both reads share one map.
                                if (!cache.TryGetValue(origin, out var dict0))
                                    cache[origin] = dict0 = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>(groupcount);
                                if (!cacheEx.TryGetValue(origin, out var dict0Ex))
                                    cacheEx[origin] = dict0Ex = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>(origin < FolderOrigin.Common ? groupcount : 0);

                                for (int j = 0; j < groupcount; j++)
                                {
                                    FileSource fileSource;

                                    FolderSource folderSource = default;
                                    while (br.ReadBoolean())
                                    {
                                        var folderAtRoot = br.ReadBoolean();
                                        {
                                            folderSource = new FolderSource(br.ReadString(), origin, folderSource);
                                            folderSource.TimeStamp = new DateTime(br.ReadInt64());
                                        }
                                    }

                                    fileSource = new FileSource(br.ReadString(), origin, folderSource);
                                    fileSource.TimeStamp = new DateTime(br.ReadInt64());

                                    var countsx = br.ReadInt32();
                                    var dict = new Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>(countsx);
                                    var dictEx = origin < FolderOrigin.Common ? new Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>(countsx) : null;

                                    dict0[fileSource] = dict;
                                    if (dictEx != null)
                                        dict0Ex[fileSource] = dictEx;

                                    for (int k = 0; k < countsx; k++)
                                    {
                                        var type = (CommonFileTypes)br.ReadUInt32();
                                        var count1 = br.ReadInt32();
                                        // A type outside the list still gets an instance map, left
                                        // empty.
                                        var dict2 = new Dictionary<ulong, IndexEntry>(count1);
                                        var dict2Ex = origin < FolderOrigin.Common ? new Dictionary<PackageResourceKey, IndexEntry>(count1) : null;

                                        dict[type] = dict2;
                                        if (dict2Ex != null)
                                            dictEx[type] = dict2Ex;

                                        var utype = (uint)type;
                                        var indexEntries = ReadEntries(br, utype, count1);

                                        for (int l = 0; l < count1; l++)
                                            if (indexEntries[l].mnCompressionType != CompressionType.Deleted)
                                            {
                                                switch ((int)utype)
                                                {
                                                    case 55242443:
                                                    case 55867754:
                                                    case 68746794:
                                                    case 127102176:
                                                    case 471658999:
                                                    case 493744591:
                                                    case 799971390:
                                                    case 832458525:
                                                    case 1057772186:
                                                    case -2067647975:
                                                    case -1856903492:
                                                    case -1846690498:
                                                    case -1709126372:
                                                    case -1621295344:
                                                    case -1606083395:
                                                    case -1604878052:
                                                    case -1512047373:
                                                    case -1443177379:
                                                    case -1338958577:
                                                    case -1258855735:
                                                    case -705627871:
                                                    case -408049763:
                                                    case -236077690:
                                                    case -30210418:
                                                    case -11140852:
                                                        // The same instance filter that BuildCache4 applies,
                                                        // so maps loaded from a file match maps built from
                                                        // packages.
                                                        dict2[indexEntries[l].FullInstance] = indexEntries[l];
                                                        break;
                                                    case 1415235194:
                                                        if (indexEntries[l].mGroup == 2161773 || indexEntries[l].mGroup == 6282508)
                                                            dict2[indexEntries[l].FullInstance] = indexEntries[l];
                                                        break;
                                                }

                                                // The full-key map takes every non-deleted entry
                                                // whatever its type.
                                                if (dict2Ex != null)
                                                    dict2Ex[new PackageResourceKey(utype, indexEntries[l].mGroup, indexEntries[l].FullInstance)] = indexEntries[l];
                                            }
                                    }
                                }
                            }
                        }
                    }

                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Writes _cache4 as a version 2 file for ReadCacheCommon, in the same layout as
        /// SaveCacheOLD. Only origins above Custom get file records. It is built in memory first,
        /// so a failure leaves any old file as it was.
        /// </summary>
        private void SaveCacheCommon(string filename)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(2);
                    var count = _cache4.Count;
                    bw.Write(count);
                    if (count > 0)
                        foreach (var item in _cache4)
                        {
                            var item2 = (int)item.Key > (int)FolderOrigin.Custom ? item.Value : null;

                            bw.Write(0);
                            bw.Write((int)item.Key);
                            bw.Write(item.Value.Count);

                            if (item2 != null)
                            {
                                foreach (var item1 in item2)
                                {
                                    var fileSources = new List<IFileSource>(2);
                                    for (IFileSource fileSource = item1.Key; fileSource != null; fileSource = fileSource.Parent)
                                        fileSources.Insert(0, fileSource);

                                    for (int i = 0; i < fileSources.Count; i++)
                                    {
                                        if (i < fileSources.Count - 1)
                                        {
                                            bw.Write(true);
                                            bw.Write(fileSources[i].Parent == null);
                                        }
                                        else
                                            bw.Write(false);

                                        bw.Write(fileSources[i].Name);
                                        bw.Write(fileSources[i].TimeStamp.Ticks);
                                    }

                                    bw.Write(item1.Value.Count);
                                    foreach (var item3 in item1.Value)
                                    {
                                        bw.Write((uint)item3.Key);

                                        bw.Write(item3.Value.Count);

                                        foreach (var item4 in item3.Value)
                                        {
                                            bw.Write(item4.Value.mGroup);
                                            bw.Write(item4.Value.mInstanceEx);
                                            bw.Write(item4.Value.mInstance);
                                            bw.Write(item4.Value.mnPosition);
                                            bw.Write(item4.Value.mnSizeAndExtendedCompressionType);
                                            bw.Write(item4.Value.mnSizeDecompressed);
                                            bw.Write((ushort)item4.Value.mnCompressionType);
                                            bw.Write(item4.Value.mnCommitted);
                                        }
                                    }
                                }
                            }
                        }

                    using (FileStream fs = File.Create(filename))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        ms.CopyTo(fs);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same layout, version test and filtering as ReadCacheCommon. ReadCaches calls it second,
        /// into the same dictionaries.
        /// </summary>
        private bool ReadCache(string filename, Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>> cache, Dictionary<FolderOrigin, Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>> cacheEx)
        {
            try
            {
                if (File.Exists(filename))
                {
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(filename)))
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        var version = br.ReadInt32();
                        var count = br.ReadInt32();

                        if (version != currentVersion)
                            return false;

                        if (count > 0)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                var countx = br.ReadInt32();
                                var origin = (FolderOrigin)br.ReadInt32();
                                var groupcount = br.ReadInt32();

                                if (!cache.TryGetValue(origin, out var dict0))
                                    cache[origin] = dict0 = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>>(groupcount);
                                if (!cacheEx.TryGetValue(origin, out var dict0Ex))
                                    cacheEx[origin] = dict0Ex = new Dictionary<FileSource, Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>>(origin < FolderOrigin.Common ? groupcount : 0);

                                for (int j = 0; j < groupcount; j++)
                                {
                                    FileSource fileSource;

                                    FolderSource folderSource = default;
                                    while (br.ReadBoolean())
                                    {
                                        var folderAtRoot = br.ReadBoolean();
                                        {
                                            folderSource = new FolderSource(br.ReadString(), origin, folderSource);
                                            folderSource.TimeStamp = new DateTime(br.ReadInt64());
                                        }
                                    }

                                    fileSource = new FileSource(br.ReadString(), origin, folderSource);
                                    fileSource.TimeStamp = new DateTime(br.ReadInt64());

                                    var countsx = br.ReadInt32();
                                    var dict = new Dictionary<CommonFileTypes, Dictionary<ulong, IndexEntry>>(countsx);
                                    var dictEx = origin < FolderOrigin.Common ? new Dictionary<CommonFileTypes, Dictionary<PackageResourceKey, IndexEntry>>(countsx) : null;

                                    dict0[fileSource] = dict;
                                    if (dictEx != null)
                                        dict0Ex[fileSource] = dictEx;

                                    for (int k = 0; k < countsx; k++)
                                    {
                                        var type = (CommonFileTypes)br.ReadUInt32();
                                        var count1 = br.ReadInt32();
                                        var dict2 = new Dictionary<ulong, IndexEntry>(count1);
                                        var dict2Ex = origin < FolderOrigin.Common ? new Dictionary<PackageResourceKey, IndexEntry>(count1) : null;

                                        dict[type] = dict2;
                                        if (dict2Ex != null)
                                            dictEx[type] = dict2Ex;

                                        var utype = (uint)type;
                                        var indexEntries = ReadEntries(br, utype, count1);

                                        for (int l = 0; l < count1; l++)
                                            if (indexEntries[l].mnCompressionType != CompressionType.Deleted)
                                            {
                                                switch ((int)utype)
                                                {
                                                    case 55242443:
                                                    case 55867754:
                                                    case 68746794:
                                                    case 127102176:
                                                    case 471658999:
                                                    case 493744591:
                                                    case 799971390:
                                                    case 832458525:
                                                    case 1057772186:
                                                    case -2067647975:
                                                    case -1856903492:
                                                    case -1846690498:
                                                    case -1709126372:
                                                    case -1621295344:
                                                    case -1606083395:
                                                    case -1604878052:
                                                    case -1512047373:
                                                    case -1443177379:
                                                    case -1338958577:
                                                    case -1258855735:
                                                    case -705627871:
                                                    case -408049763:
                                                    case -236077690:
                                                    case -30210418:
                                                    case -11140852:
                                                        dict2[indexEntries[l].FullInstance] = indexEntries[l];
                                                        break;
                                                    case 1415235194:
                                                        if (indexEntries[l].mGroup == 2161773 || indexEntries[l].mGroup == 6282508)
                                                            dict2[indexEntries[l].FullInstance] = indexEntries[l];
                                                        break;
                                                }

                                                if (dict2Ex != null)
                                                    dict2Ex[new PackageResourceKey(utype, indexEntries[l].mGroup, indexEntries[l].FullInstance)] = indexEntries[l];
                                            }
                                    }
                                }
                            }
                        }
                    }

                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Writes _cache4Ex, so the full-key entries are saved. _cache4Ex holds files only for
        /// origins before Common, and records are written only for origins above Custom. Only
        /// origins ordered between those two therefore produce file records.
        /// </summary>
        private void SaveCache(string filename)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(2);
                    var count = _cache4Ex.Count;
                    bw.Write(count);
                    if (count > 0)
                        foreach (var item in _cache4Ex)
                        {
                            var item2 = (int)item.Key > (int)FolderOrigin.Custom ? item.Value : null;

                            bw.Write(0);
                            bw.Write((int)item.Key);
                            bw.Write(item.Value.Count);

                            if (item2 != null)
                            {
                                foreach (var item1 in item2)
                                {
                                    var fileSources = new List<IFileSource>(2);
                                    for (IFileSource fileSource = item1.Key; fileSource != null; fileSource = fileSource.Parent)
                                        fileSources.Insert(0, fileSource);

                                    for (int i = 0; i < fileSources.Count; i++)
                                    {
                                        if (i < fileSources.Count - 1)
                                        {
                                            bw.Write(true);
                                            bw.Write(fileSources[i].Parent == null);
                                        }
                                        else
                                            bw.Write(false);

                                        bw.Write(fileSources[i].Name);
                                        bw.Write(fileSources[i].TimeStamp.Ticks);
                                    }

                                    bw.Write(item1.Value.Count);
                                    foreach (var item3 in item1.Value)
                                    {
                                        bw.Write((uint)item3.Key);

                                        bw.Write(item3.Value.Count);

                                        foreach (var item4 in item3.Value)
                                        {
                                            bw.Write(item4.Value.mGroup);
                                            bw.Write(item4.Value.mInstanceEx);
                                            bw.Write(item4.Value.mInstance);
                                            bw.Write(item4.Value.mnPosition);
                                            bw.Write(item4.Value.mnSizeAndExtendedCompressionType);
                                            bw.Write(item4.Value.mnSizeDecompressed);
                                            bw.Write((ushort)item4.Value.mnCompressionType);
                                            bw.Write(item4.Value.mnCommitted);
                                        }
                                    }
                                }
                            }
                        }

                    using (FileStream fs = File.Create(filename))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        ms.CopyTo(fs);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads count packed entries of 28 bytes each (seven 32-bit words) and rebuilds every
        /// IndexEntry. It writes resType and the seven words into a 32-byte scratch buffer and
        /// copies that buffer out as an IndexEntry. This relies on IndexEntry laying out the type
        /// first, then the fields in the order the save methods write them, with the two 16-bit
        /// fields sharing the last word. Example: count 2 reads 56 bytes, and entry 1 takes words 7
        /// to 13. count must be at least 1, since pinning element 0 of an empty buffer throws.
        /// </summary>
        private unsafe IndexEntry[] ReadEntries(BinaryReader reader, uint resType, int count)
        {
            var cbPackedItem = 28;
            var allSize = (uint)(cbPackedItem * count);
            var buffer = new byte[allSize];
            // The callers read through a MemoryStream, which fills the buffer unless the data ends
            // first. A missing tail stays zero.
            reader.BaseStream.Read(buffer, 0, (int)allSize);

            var items = new IndexEntry[count];
            fixed (byte* p = &buffer[0])
            fixed (byte* p1 = &(new byte[cbPackedItem + sizeof(uint)])[0])
            { 
                var ptr1 = (uint*)p1;
                var ptr = (uint*)p;
                uint sizeSkip = 0;
                for (int i = 0; i < count; i++)
                {
                    *ptr1++ = resType;

                    *ptr1++ = ptr[sizeSkip++];
                    *ptr1++ = ptr[sizeSkip++];
                    *ptr1++ = ptr[sizeSkip++];
                    *ptr1++ = ptr[sizeSkip++];
                    *ptr1++ = ptr[sizeSkip++];
                    *ptr1++ = ptr[sizeSkip++];
                    *ptr1++ = ptr[sizeSkip++];

                    // Copies the whole 32-byte scratch buffer into the array as one IndexEntry.
                    items[i] = *(IndexEntry*)p1;
                    // The write pointer returns to the start of the scratch buffer, while sizeSkip
                    // keeps advancing through the packed data.
                    ptr1 = (uint*)p1;
                }
            }
            return items;
        }
        #endregion
    }
}
