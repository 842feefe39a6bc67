/*
 * Looks up Sims 4 package resources by any mix of type, group and 64-bit instance, and reads
 * localized strings from string tables. Find and FindAll first check byTypeCache, a per-instance
 * map from a type to the last package that gave a hit for it. They then scan the index arrays
 * already held in cache, and after that open new package files from the install's Data\Client
 * folder, the Delta and ?P0? pack folders and the user mods folder, adding each opened file's
 * entries to cache. Files that fail to open in Find go into cache_broken, so later searches skip
 * them. Both dictionaries are either private to the instance or the static ResourceFinderCache
 * ones, and ResetCache empties them so files are indexed again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sims4.GameData;
using Sims4.GameData.Resources;
using Sims4.GameInfo;

namespace Sims4.GameData.PackageHelper
{
    /// <summary>
    /// Provides the tools for finding resources both in Sims 4 Data\Client and other folders.
    /// </summary>
    [Obsolete]
    public class ResourceFinder
    {
        /// <summary>
        /// Set only when the shared static caches were chosen; ResetCache uses it to decide which
        /// dictionaries to rebuild.
        /// </summary>
        bool _useDefaultCache;

        /// <summary>
        /// Maps a package file path to its index entries. A file listed here is never opened again
        /// by a search: its entries are matched in memory, and hits from it carry only the path.
        /// </summary>
        Dictionary<string, Package.IndexEntry[]> cache;

        /// <summary>
        /// Per instance even in shared mode: maps a resource type to the package that last produced
        /// a hit of that type, so the next lookup of that type tries that package before any scan.
        /// </summary>
        Dictionary<uint, Package> byTypeCache;

        /// <summary>
        /// Filled from the base locale package on the first FindLocaleString call and dropped by
        /// ResetCache when stringsCache is true.
        /// </summary>
        Dictionary<uint, string> localeStrings; // last search locale strings

        /// <summary>
        /// Delta string tables keyed by full file path; created on the first delta lookup, and
        /// ResetCache leaves it intact.
        /// </summary>
        Dictionary<string, Dictionary<uint, string>> cachedDeltaLocales;

        /// <summary>
        /// A default value has a zero SearchPath, which Find treats as no restriction, so both game
        /// data and mods are searched.
        /// </summary>
        ResourceFinderSearchOption options;

        /// <summary>
        /// Backs Default; created on first read with private caches and default options.
        /// </summary>
        private static ResourceFinder s_default;

        /// <summary>
        /// Paths whose Package.Open threw inside Find, each mapped to a fixed message. Find skips
        /// these files; FindAll does not consult this dictionary.
        /// </summary>
        Dictionary<string, string> cache_broken;

        /// <summary>
        /// Create a new ResourceFinder instance
        /// </summary>
        /// <param name="options">Search options</param>
        public ResourceFinder(ResourceFinderSearchOption options, bool useDefaultCache = false) : this(useDefaultCache)
        {
            // The chained constructor has already chosen the caches; only the options are added
            // here.
            this.options = options;
        }

        /// <summary>
        /// Create a new ResourceFinder instance
        /// </summary>
        /// <param name="useDefaultCache">use the shared cache, default by false</param>
        public ResourceFinder(bool useDefaultCache = false)
        {
            // Private mode gets fresh dictionaries. Shared mode aliases the static
            // ResourceFinderCache dictionaries, so every finder built with useDefaultCache reads
            // and fills the same file index and broken list.
            if (useDefaultCache == false)
            {
                this.cache = new Dictionary<string, Package.IndexEntry[]>();
                this.byTypeCache = new Dictionary<uint, Package>();
                this.cache_broken = new Dictionary<string, string>();
            }
            else
            {
                _useDefaultCache = useDefaultCache;
                this.cache = ResourceFinderCache.FileCache;
                this.byTypeCache = new Dictionary<uint, Package>();
                this.cache_broken = ResourceFinderCache.BrokenFiles;
            }
        }

        /// <summary>
        /// The options used for this finder instance
        /// </summary>
        public ResourceFinderSearchOption Options { get => options; set => options = value; }

        /// <summary>
        /// gets the default (readonly) instance of the resource search process.
        /// </summary>
        public static ResourceFinder Default { get => s_default == null ? (s_default = new ResourceFinder()) : s_default; }

        /// <summary>
        /// Read anew by each search rather than stored in the finder.
        /// </summary>
        private static string GetGameInstallDir()
        {
            return GameInstallation.InstallDir;
        }

        /// <summary>
        /// Appends a failed package to ResourceFinderLog.txt on the desktop; when the log cannot be
        /// written (no desktop folder), the line is dropped.
        /// </summary>
        private static void LogBroken(string file)
        {
            try
            {
                using (StreamWriter sw = File.AppendText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "ResourceFinderLog.txt")))
                {
                    sw.WriteLine($"{DateTime.Now}:  '{file}' {"failed to load!"}");
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        private static string GetGameModsDir()
        {
            return GameInstallation.UserDataModsDir;
        }

        /// <summary>
        /// Returns the first resource whose key matches every non-null part, or null; with all
        /// three parts null nothing matches. Search order: the byTypeCache package for the type,
        /// then the cached index arrays, then unopened files from the sources allowed by options,
        /// in the order set by SearchPriority. A hit from the cached arrays has no opened package,
        /// only its path, and its SourceLocation stays at the default value.
        /// </summary>
        public ResourceReference Find(uint? type, uint? group, ulong? id)
        {
            // Fast path, used only when type is given; a miss here falls through to the full
            // search.
            if (type != null && byTypeCache.TryGetValue(type.Value, out var cachedPackage))
            {
                var entry = cachedPackage.Find(type, group, id);

                if (entry != null)
                {
                    return new ResourceReference(entry.Value, cachedPackage);
                }
            }

            bool byType = type != null;
            bool byGroup = group != null;
            bool byId = id != null;

            // Scans the index arrays of every file opened by earlier searches, in the dictionary's
            // enumeration order.
            foreach (var kvp in cache)
            {
                var entries = kvp.Value;

                bool success = false;
                // success is captured so the caller can tell a real match from FirstOrDefault's
                // default entry. The lambda writes it for each entry, and the search stops at the
                // first entry that sets it true.
                var result = entries.FirstOrDefault(entry =>
                {
                    if (byType)
                    {
                        success = entry.mType == type.Value;

                        // Each given part must match. A mismatch returns false at once when
                        // another part is still to be checked; otherwise the false success falls
                        // through to the final return.
                        if (!success && (byGroup | byId))
                            return success = false;
                    }

                    if (byGroup)
                    {
                        success = entry.mGroup == group.Value;

                        if (!success && byId)
                            return success = false;
                    }

                    if (byId)
                    {
                        // The 64-bit instance is split across two 32-bit fields: mInstanceEx
                        // 0x00000001 and mInstance 0x00000002 give 0x0000000100000002.
                        success = (((ulong)entry.mInstanceEx << 32) | entry.mInstance) == id.Value;
                    }

                    return success;
                });

                if (success)
                {
                    // The package object is not kept for cached files, so the reference holds a
                    // null package and the path, and GetResource later reads from the file.
                    return new ResourceReference(result, null, kvp.Key);
                }
            }

            // With Default priority, pass 0 searches game data and pass 1 searches mods. Any other
            // priority swaps them, because (pass == 0) == false selects the data branch on pass 1.
            bool dataClientFirst = options.SearchPriority == SearchPriority.Default;

            for (int pass = 0; pass < 2; pass++)
            {
                if ((pass == 0) == dataClientFirst)
                {
                    // A zero SearchPath means no restriction; otherwise the DataClient flag must
                    // be set.
                    if (options.SearchPath == default || (options.SearchPath & SearchPath.DataClient) == SearchPath.DataClient)
                    {
                        string installDir = GetGameInstallDir();
                        // Base game packages; the pattern requires exactly one character after
                        // Build.
                        foreach (string file in Directory.EnumerateFiles(Path.Combine(installDir, "Data\\Client\\"), "Client*Build?.package"))
                        {
                            // Indexed files were already covered by the scan of cache above, and
                            // broken ones failed before, so only new files are opened.
                            if (!cache.ContainsKey(file) && !cache_broken.ContainsKey(file))
                            {
                                Package package;

                                try
                                {
                                    package = Package.Open(file);
                                }
                                catch
                                {
                                    // Recording the failure keeps the file from being reopened and
                                    // logged again on later searches, until ResetCache clears the
                                    // list.
                                    cache_broken[file] = "failed to load!";

                                    LogBroken(file);

                                    continue;
                                }

                                // Indexed before matching, so a file without a hit is not reopened
                                // by later searches.
                                this.cache[file] = package.Entries;

                                var entry = package.Find(type, group, id);
                                if (entry != null)
                                {
                                    // Stores the package under the hit's type so that the next
                                    // Find or FindAll for that type checks it first.
                                    byTypeCache[entry.Value.mType] = package;
                                    return new ResourceReference(entry.Value, package, SourceLocation.DataClient);
                                }
                            }
                        }

                        // Pack folders: ?P0? directories under Delta first, then the same pattern
                        // directly under the install folder.
                        foreach (string folder in Directory.EnumerateDirectories(Path.Combine(installDir, "Delta"), "?P0?").Concat(Directory.EnumerateDirectories(installDir, "?P0?")))
                        {
                            foreach (string file in Directory.EnumerateFiles(folder, "Client*Build?.package"))
                            {
                                if (!cache.ContainsKey(file) && !cache_broken.ContainsKey(file))
                                {
                                    Package package;
                                    try
                                    {
                                        package = Package.Open(file);
                                    }
                                    catch
                                    {
                                        cache_broken[file] = "failed to load!";

                                        LogBroken(file);

                                        continue;
                                    }

                                    this.cache[file] = package.Entries;

                                    var entry = package.Find(type, group, id);
                                    if (entry != null)
                                    {
                                        byTypeCache[entry.Value.mType] = package;
                                        return new ResourceReference(entry.Value, package, SourceLocation.DataClient);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // search in mods
                    if (options.SearchPath == default || (options.SearchPath & SearchPath.UserDataMods) == SearchPath.UserDataMods)
                    {
                        // Every subfolder of the mods folder is searched for any .package name;
                        // hits report UserDataMods.
                        string modDir = GetGameModsDir();

                        foreach (var file in Directory.EnumerateFiles(modDir, "*.package", SearchOption.AllDirectories))
                        {
                            if (!cache.ContainsKey(file) && !cache_broken.ContainsKey(file))
                            {
                                Package package;
                                try
                                {
                                    package = Package.Open(file);
                                }
                                catch
                                {
                                    cache_broken[file] = "failed to load!";

                                    LogBroken(file);

                                    continue;
                                }
                                this.cache[file] = package.Entries;

                                var entry = package.Find(type, group, id);
                                if (entry != null)
                                {
                                    byTypeCache[entry.Value.mType] = package;
                                    return new ResourceReference(entry.Value, package, SourceLocation.UserDataMods);
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no source had a match, including when every candidate file was already
            // cached or broken.
            return null;
        }

        /// <summary>
        /// Lazily yields every matching resource. Nothing runs, not even reading the install
        /// folder, until enumeration starts, and the caches are filled as enumeration advances.
        /// Unlike Find, it ignores options and cache_broken and always walks byTypeCache, cache,
        /// Data\Client, Delta, the ?P0? folders and mods, in that order.
        /// </summary>
        public IEnumerable<ResourceReference> FindAll(uint? type, uint? group, ulong? id)
        {
            var installDir = GetGameInstallDir();
            var root = Path.Combine(installDir, "Data\\Client\\");
            // When a type is given, entries from the remembered package are yielded first.
            if (type != null && byTypeCache.TryGetValue(type.Value, out var package))
            {
                var entry = package.Find(type, group, id);

                if (entry != null)
                {
                    yield return new ResourceReference(entry.Value, package);
                }
            }
            bool byType = type != null;
            bool byGroup = group != null;
            bool byId = id != null;

            // Entries from already indexed files are yielded with a null package and their file
            // path, and deleted records are not filtered in this scan.
            foreach (var kvp in cache)
            {
                var entries = kvp.Value;
                foreach (var entry in entries)
                {
                    bool success = false;

                    if (byType)
                    {
                        success = entry.mType == type.Value;

                        if (!success && (byGroup | byId))
                            continue;
                    }

                    if (byGroup)
                    {
                        success = entry.mGroup == group.Value;

                        if (!success && byId)
                            continue;
                    }

                    if (byId)
                    {
                        success = (((ulong)entry.mInstanceEx << 32) | entry.mInstance) == id.Value;
                    }

                    if (success)
                    {
                        yield return new ResourceReference(entry, null, kvp.Key);
                    }
                }
            }

            // Unlike Find, this pattern accepts any characters after Build, and an exception from
            // Package.Open here ends the enumeration.
            var v = Directory.EnumerateFiles(root, "Client*Build*.package");

            foreach (var file in v)
            {
                // Files that were indexed before enumeration began were already yielded by the
                // cache scan, so they are skipped here.
                if (!cache.ContainsKey(file))
                {
                    package = Package.Open(file);

                    cache[file] = package.Entries;

                    bool cacheFileYield = false;
                    foreach (var entry in package.Entries)
                    {
                        // Deleted records in the index are skipped so that removed resources are
                        // not reported.
                        if (entry.mnCompressionType == Package.CompressionType.DeletedRecord)
                        {
                            continue;
                        }
                        bool success = false;

                        if (byType)
                        {
                            success = entry.mType == type.Value;

                            if (!success && (byGroup | byId))
                                continue;
                        }

                        if (byGroup)
                        {
                            success = entry.mGroup == group.Value;

                            if (!success && byId)
                                continue;
                        }

                        if (byId)
                        {
                            success = (((ulong)entry.mInstanceEx << 32) | entry.mInstance) == id.Value;
                        }

                        if (success)
                        {
                            if (cacheFileYield == false)
                            {
                                cacheFileYield = true;
                                cache[file] = package.Entries;
                            }
                            yield return new ResourceReference(entry, package, SourceLocation.DataClient);
                        }
                    }
                }
            }

            // Delta is searched recursively here, not only its ?P0? subfolders as in Find.
            root = Path.Combine(installDir, "Delta\\");

            v = Directory.EnumerateFiles(root, "Client*Build*.package", SearchOption.AllDirectories);
            foreach (var file in v)
            {
                if (!cache.ContainsKey(file))
                {
                    package = Package.Open(file);

                    cache[file] = package.Entries;

                    bool cacheFileYield = false;
                    foreach (var entry in package.Entries)
                    {
                        if (entry.mnCompressionType == Package.CompressionType.DeletedRecord)
                        {
                            continue;
                        }
                        bool success = false;

                        if (byType)
                        {
                            success = entry.mType == type.Value;

                            if (!success && (byGroup | byId))
                                continue;
                        }

                        if (byGroup)
                        {
                            success = entry.mGroup == group.Value;

                            if (!success && byId)
                                continue;
                        }

                        if (byId)
                        {
                            success = (((ulong)entry.mInstanceEx << 32) | entry.mInstance) == id.Value;
                        }

                        if (success)
                        {
                            if (cacheFileYield == false)
                            {
                                cacheFileYield = true;
                                cache[file] = package.Entries;
                            }
                            yield return new ResourceReference(entry, package, SourceLocation.DataClient);
                        }
                    }
                }
            }

            root = installDir;
            // Top-level ?P0? folders of the install, each searched recursively.
            var hashDirs = Directory.EnumerateDirectories(root, "?P0?");

            foreach (var dir in hashDirs)
            {
                v = Directory.EnumerateFiles(dir, "Client*Build*.package", SearchOption.AllDirectories);

                foreach (var file in v)
                {
                    if (!cache.ContainsKey(file))
                    {
                        package = Package.Open(file);

                        cache[file] = package.Entries;

                        bool cacheFileYield = false;
                        foreach (var entry in package.Entries)
                        {
                            if (entry.mnCompressionType == Package.CompressionType.DeletedRecord)
                            {
                                continue;
                            }
                            bool success = false;

                            if (byType)
                            {
                                success = entry.mType == type.Value;

                                if (!success && (byGroup | byId))
                                    continue;
                            }

                            if (byGroup)
                            {
                                success = entry.mGroup == group.Value;

                                if (!success && byId)
                                    continue;
                            }

                            if (byId)
                            {
                                success = (((ulong)entry.mInstanceEx << 32) | entry.mInstance) == id.Value;
                            }

                            if (success)
                            {
                                if (cacheFileYield == false)
                                {
                                    cacheFileYield = true;
                                    cache[file] = package.Entries;
                                }
                                yield return new ResourceReference(entry, package, SourceLocation.DataClient);
                            }
                        }
                    }
                }
            }

            // search in mods

            root = GetGameModsDir();

            v = Directory.EnumerateFiles(root, "*.package", SearchOption.AllDirectories);
            foreach (var file in v)
            {
                if (!cache.ContainsKey(file))
                {
                    // Only invalid-package and access errors are skipped, and they are not
                    // recorded; any other exception from Package.Open ends the enumeration.
                    try
                    {
                        package = Package.Open(file);
                    }
                    catch (Exception ex) when (ex is Exceptions.InvalidPackageException || ex is Exceptions.InvalidPackageFormatException || ex is UnauthorizedAccessException)
                    {
                        // Fix for the file is invalid
                        continue;
                    }

                    // Indexed only after a successful open, so a skipped file is tried again by
                    // the next FindAll.
                    cache[file] = package.Entries;

                    bool cacheFileYield = false;
                    foreach (var entry in cache[file])
                    {
                        if (entry.mnCompressionType == Package.CompressionType.DeletedRecord)
                        {
                            continue;
                        }
                        bool success = false;

                        if (byType)
                        {
                            success = entry.mType == type.Value;

                            if (!success && (byGroup | byId))
                                continue;
                        }

                        if (byGroup)
                        {
                            success = entry.mGroup == group.Value;

                            if (!success && byId)
                                continue;
                        }

                        if (byId)
                        {
                            success = (((ulong)entry.mInstanceEx << 32) | entry.mInstance) == id.Value;
                        }

                        if (success)
                        {
                            if (cacheFileYield == false)
                            {
                                cacheFileYield = true;
                                cache[file] = package.Entries;
                            }
                            yield return new ResourceReference(entry, package, SourceLocation.UserDataMods);
                        }
                    }
                }
            }
        }

        // Locale string search


        /// <summary>
        /// Find a locale string with key
        /// </summary>
        /// <param name="key">the string key</param>
        /// <returns>the string, or null if it was not found</returns>
        public string FindLocaleString(uint key, bool allowDelta = true)
        {
            var installDir = GetGameInstallDir();
            string localestringspath = GameInstallation.LocaleStringsPath;

            // The first call loads the base table: the first STBL entry of the locale strings
            // package is read whole into localeStrings. entry.Value throws when the package has no
            // STBL entry.
            if (localeStrings == null)
            {
                var package = Package.Open(localestringspath);
                var entry = package.Find(FileTypes.STBL, null, null);
                var s = StringTable.Open(package.GetResource(entry.Value));
                this.localeStrings = s.Entries;

                if (s.Entries.TryGetValue(key, out string value))
                {
                    return value;
                }
            }
            else
            {
                // Later calls answer from memory without reopening the package.
                if (localeStrings.TryGetValue(key, out string value))
                {
                    return value;
                }
            }

            // Used only after a miss in the base table. Each Delta folder with a four-character
            // name whose second character is P may hold a file with the same name as the base
            // locale package, and the first table holding the key wins.
            if (allowDelta)
            {
                if (cachedDeltaLocales == null)
                    cachedDeltaLocales = new Dictionary<string, Dictionary<uint, string>>(10);

                var root = Path.Combine(installDir, "Delta");
                var filename = Path.GetFileName(localestringspath);

                foreach (var foldera in Directory.EnumerateDirectories(root, "?P??", SearchOption.TopDirectoryOnly))
                {
                    string deltaPath = Path.Combine(foldera, filename);
                    if (File.Exists(deltaPath))
                    {
                        // Each delta table is opened once per finder and then kept in
                        // cachedDeltaLocales.
                        if (!this.cachedDeltaLocales.TryGetValue(deltaPath, out var deltaStrings))
                        {
                            // cache

                            var package = Package.Open(Path.Combine(foldera, filename));
                            var entry = package.Find(FileTypes.STBL, null, null);
                            var s = StringTable.Open(package.GetResource(entry.Value));

                            this.cachedDeltaLocales[deltaPath] = deltaStrings = s.Entries;
                        }

                        if (deltaStrings.TryGetValue(key, out string str))
                        {
                            return str;
                        }
                    }
                }
            }

            // Null when no table holds the key, or when allowDelta is false and the base table
            // lacks it.
            return null;
        }

        /// <summary>
        /// Reset cache variables, requires call this method to reset this instance after perform serveral searching, or search new resource after 
        /// change installation diretory or go to page of Mods.
        /// </summary>
        /// <param name="resourcesCache">reset file cache and by types cache?</param>
        /// <param name="stringsCache">reset localestring cache?</param>
        public void ResetCache(bool resourcesCache, bool stringsCache = false)
        {
            if (resourcesCache)
            {
                // Shared mode: the static dictionaries are replaced and this finder takes the new
                // ones. Other finders created with useDefaultCache keep the references they
                // already hold.
                if (this._useDefaultCache)
                {
                    ResourceFinderCache.ResetCache();
                    this.cache = ResourceFinderCache.FileCache;
                    this.byTypeCache = new Dictionary<uint, Package>();
                    cache_broken = ResourceFinderCache.BrokenFiles;
                }
                else
                {
                    // Only non-empty dictionaries are replaced; the lifted Count comparison is
                    // false for a null dictionary.
                    if (this.cache?.Count > 0)
                        this.cache = new Dictionary<string, Package.IndexEntry[]>();

                    if (this.byTypeCache?.Count > 0)
                        this.byTypeCache = new Dictionary<uint, Package>();

                    if (cache_broken?.Count > 0)
                        cache_broken = new Dictionary<string, string>();
                }
            }

            if (stringsCache)
            {
                // Only the base table is dropped, so the next FindLocaleString reloads it; delta
                // tables stay cached.
                if (this.localeStrings?.Count > 0)
                    this.localeStrings = null;
            }
        }
    }
}
