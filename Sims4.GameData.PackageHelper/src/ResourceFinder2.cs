/*
 * Finds resources by type, group and instance across game package files. GetGameDirectories turns
 * GameDirectories flags into install and user directories, GetPackageFiles expands those lazily
 * into *.package paths, and the FindAll variants open files and yield a ResourceReference for each
 * matching index entry. The nullable-filter FindAll keeps a per-instance cache of each file's
 * index entries, so repeat searches do not reopen files, while the key and mask variants open
 * every file on each call. All searches are iterators, so no file is touched until results are
 * enumerated, and the Find wrappers stop at the first hit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sims4.GameData.Component;
using Sims4.GameInfo;

namespace Sims4.GameData.PackageHelper
{
    public class ResourceFinder2
    {
        private static ResourceFinder2 _default;

        /// <summary>
        /// Maps a file path to its index entries. A null value marks a file whose entries were not
        /// stored and is handled like a miss, so the file is opened again.
        /// </summary>
        private Dictionary<string, Package.IndexEntry[]> cache;

        /// <summary>
        /// Created on first access and shared from then on.
        /// </summary>
        public static ResourceFinder2 Default => _default ?? (_default = new ResourceFinder2());

        /// <summary>
        /// Flags may be combined, but Default (0) is a separate preset, not an empty set.
        /// </summary>
        [Flags]
        public enum GameDirectories
        {
            Default = 0,
            Common = 0x1,
            Deltas = 0x2,
            GamePacks = 0x4,
            UserDir = 0x8,
            UserMods = 0x10,
        }

        /// <summary>
        /// Default yields the client data folder, the Delta pack folders, the install-level pack
        /// folders and the user Mods folder, but not UserDir. Otherwise each set flag adds its
        /// folders in the fixed order Common, Deltas, GamePacks, UserDir, UserMods.
        /// </summary>
        public static IEnumerable<string> GetGameDirectories(GameDirectories gameDirectories = GameDirectories.Default)
        {
            if (gameDirectories == GameDirectories.Default)
            {
                yield return Path.Combine(GameInstallation.InstallDir, "Data", "Client");
                // The "?P0?" pattern matches four-character folder names with P0 in the middle.
                foreach (var k in Directory.EnumerateDirectories(Path.Combine(GameInstallation.InstallDir, "Delta"), "?P0?"))
                    yield return k;
                foreach (var k in Directory.EnumerateDirectories(GameInstallation.InstallDir, "?P0?"))
                    yield return k;
                yield return GameInstallation.UserDataModsDir;
                yield break;
            }
            if ((gameDirectories & GameDirectories.Common) == GameDirectories.Common)
                yield return Path.Combine(GameInstallation.InstallDir, "Data", "Client");
            if ((gameDirectories & GameDirectories.Deltas) == GameDirectories.Deltas)
            {
                foreach (var k in Directory.EnumerateDirectories(Path.Combine(GameInstallation.InstallDir, "Delta"), "?P0?"))
                    yield return k;
            }
            if ((gameDirectories & GameDirectories.GamePacks) == GameDirectories.GamePacks)
            {
                foreach (var k in Directory.EnumerateDirectories(GameInstallation.InstallDir, "?P0?"))
                    yield return k;
            }
            if ((gameDirectories & GameDirectories.UserDir) == GameDirectories.UserDir)
                yield return GameInstallation.UserDataDir;
            if ((gameDirectories & GameDirectories.UserMods) == GameDirectories.UserMods)
                yield return GameInstallation.UserDataModsDir;
            yield break;
        }

        /// <summary>
        /// Lazily enumerates matching files under each path in turn, so an unreadable directory
        /// throws only when enumeration reaches it.
        /// </summary>
        public static IEnumerable<string> GetPackageFiles(IEnumerable<string> paths,
            SearchOption searchOption = SearchOption.TopDirectoryOnly, string searchPattern = "*.package")
        {
            foreach (var path in paths)
            {
                foreach (var k in Directory.EnumerateFiles(path, searchPattern, searchOption))
                    yield return k;
            }
        }

        /// <summary>
        /// Each null filter is ignored, and when all three are null nothing is yielded. At most one
        /// reference is yielded per file.
        /// </summary>
        public IEnumerable<ResourceReference> FindAll(IEnumerable<string> filenames, uint? type, uint? group,
            ulong? instance)
        {
            bool byType = type.HasValue;
            bool byGroup = group.HasValue;
            bool byInstance = instance.HasValue;
            if (byType | byGroup | byInstance)
            {
                uint typeValue = byType ? type.Value : 0;
                uint groupValue = byGroup ? group.Value : 0;
                ulong instanceValue = byInstance ? instance.Value : 0UL;
                if (cache == null)
                    cache = new Dictionary<string, Package.IndexEntry[]>();
                foreach (var filename in filenames)
                {
                    if (cache.TryGetValue(filename, out var cacheEntry) && cacheEntry != null)
                    {
                        // Each term of the form by == (by && match) is true when that filter is
                        // off and otherwise equals the match. For example, type 5 with group and
                        // instance null compares only mType. Deleted records are skipped.
                        var item = Array.Find(cacheEntry, entry => entry.mnCompressionType != Package.CompressionType.DeletedRecord &&
                                                                   byType == (byType && entry.mType == typeValue) &
                                                                   byGroup ==
                                                                   (byGroup && entry.mGroup == groupValue) &
                                                                   byInstance ==
                                                                   (byInstance && entry.FullInstance == instanceValue));
                        // Array.Find returns a default entry when nothing matches, which IsEmpty
                        // detects. References built from the cache carry no open package, only the
                        // file name.
                        if (!item.IsEmpty)
                            yield return new ResourceReference(item, null, filename);
                    }
                    else
                    {
                        // The null placeholder is written before Open. If Open throws, the file
                        // stays cached as null, and the next search on it opens the file again.
                        cache[filename] = null;
                        var package = Package.Open(filename);
                        if (cache[filename] == null)
                        {
                            // Entries are cached before searching, so the next search of this file
                            // takes the cached path.
                            cache[filename] = package.Entries;
                            var item = package.Find(type, group, instance);
                            // On a hit, the open package goes into the returned reference; on a
                            // miss, it is disposed here.
                            if (item != null)
                            {
                                yield return new ResourceReference(item.Value, package, SourceLocation.DataClient);
                            }
                            else
                                package.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches the Default directory set, top-level files only.
        /// </summary>
        public ResourceReference Find(uint? type, uint? group, ulong? instance)
        {
            var files = GetPackageFiles(GetGameDirectories());
            return FindAll(files, type, group, instance).FirstOrDefault();
        }

        public ResourceReference Find(IEnumerable<string> filenames, uint? type, uint? group, ulong? instance)
        {
            return FindAll(filenames, type, group, instance).FirstOrDefault();
        }

        /// <summary>
        /// Mutable key with public fields, where IsEmpty is true only when all three are zero.
        /// </summary>
        public class ResourceKey
        {
            public uint type;

            public uint group;

            public ulong instance;

            public bool IsEmpty => type == 0 && group == 0 && instance == 0;

            public ResourceKey()
            {
            }

            public ResourceKey(uint type, uint group, ulong id)
            {
                this.type = type;
                this.group = group;
                this.instance = id;
            }


            /// <summary>
            /// The conversions copy the three fields; the ResourceKeyInverted constructor receives
            /// them in instance, group, type order.
            /// </summary>
            public static implicit operator ResourceFinder2.ResourceKey(Sims4.GameData.Component.Keys.ResourceKeyInverted other)
            {
                return new ResourceFinder2.ResourceKey(other.Type, other.Group, other.Instance);
            }

            public static implicit operator Sims4.GameData.Component.Keys.ResourceKeyInverted(ResourceFinder2.ResourceKey other)
            {
                return new Sims4.GameData.Component.Keys.ResourceKeyInverted(other.instance, other.group, other.type);
            }


            public static implicit operator ResourceFinder2.ResourceKey(Sims4.GameData.Component.Keys.ResourceKey other)
            {
                return new ResourceFinder2.ResourceKey(other.Type, other.Group, other.Instance);
            }

            public static implicit operator Sims4.GameData.Component.Keys.ResourceKey(ResourceFinder2.ResourceKey other)
            {
                return new Sims4.GameData.Component.Keys.ResourceKey(other.type, other.group, other.instance);
            }
        }

        /// <summary>
        /// All three fields must match exactly. Every file is opened and read in full, and a
        /// reference is yielded for each matching entry and key pair, so an entry equal to two
        /// duplicate keys is yielded twice.
        /// </summary>
        public IEnumerable<ResourceReference> FindAll(IEnumerable<string> filenames, params ResourceKey[] resourceKeys)
        {
            bool byType = true;
            bool byGroup = true;
            bool byInstance = true;
            if (byType | byGroup | byInstance)
            {
                foreach (var filename in filenames)
                {
                    // pp is disposed when iteration leaves this file or the enumerator is
                    // disposed, so references yielded from it see an open package only until then.
                    using (var pp = Package.Open(filename))
                    {
                        var foundList = new List<ResourceKey>(resourceKeys.Length);
                        foreach (var entry in pp.Entries)
                        {
                            if (entry.mnCompressionType == Package.CompressionType.DeletedRecord)
                                continue;

                            foreach (var key in resourceKeys)
                            {
                                if (!foundList.Contains(key) &&
                                    (byType == (entry.mType == key.type) &
                                     byGroup == (entry.mGroup == key.group) &
                                     byInstance == (entry.FullInstance == key.instance)))
                                {
                                    yield return new ResourceReference(entry, pp);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A zero mask field turns that field's comparison off and any nonzero value turns it on;
        /// mask bits are not applied to the values. A null mask compares all three fields. For
        /// example, mask {type 1, group 0, instance 0} matches on type alone, and an all-zero mask
        /// yields nothing.
        /// </summary>
        public IEnumerable<ResourceReference> FindAllWithMask(IEnumerable<string> filenames, ResourceKey[] resourceKeys, ResourceKey resourceMask)
        {
            bool byType = resourceMask == null || resourceMask.type != 0;
            bool byGroup = resourceMask == null || resourceMask.group != 0;
            bool byInstance = resourceMask == null || resourceMask.instance != 0UL;
            if (byType | byGroup | byInstance)
            {
                foreach (var filename in filenames)
                {
                    // As in the exact-key FindAll, this package is disposed once iteration leaves
                    // the file or the enumerator is disposed.
                    using (var pp = Package.Open(filename))
                    {
                        var foundList = new List<ResourceKey>(resourceKeys.Length);
                        foreach (var entry in pp.Entries)
                        {
                            if (entry.mnCompressionType == Package.CompressionType.DeletedRecord)
                                continue;

                            foreach (var key in resourceKeys)
                            {
                                if (!foundList.Contains(key) &&
                                    (byType == (byType && entry.mType == key.type) &
                                     byGroup == (byGroup && entry.mGroup == key.group) &
                                     byInstance == (byInstance && entry.FullInstance == key.instance)))
                                {
                                    yield return new ResourceReference(entry, pp);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the single key in an array for the array overload.
        /// </summary>
        public IEnumerable<ResourceReference> FindAllWithMask(IEnumerable<string> filenames, ResourceKey resourceKey,
            ResourceKey resourceMask = null)
        {
            foreach (var item in FindAllWithMask(filenames, new ResourceKey[] {resourceKey}, resourceMask))
                yield return item;
        }

        /// <summary>
        /// Returns the first match or null. FirstOrDefault then disposes the iterator, which runs
        /// the using block's Dispose on that file's package.
        /// </summary>
        public ResourceReference FindWithMask(IEnumerable<string> filenames, ResourceKey resourceKey,
            ResourceKey resourceMask = null)
        {
            return FindAllWithMask(filenames, resourceKey, resourceMask).FirstOrDefault();
        }
    }
}
