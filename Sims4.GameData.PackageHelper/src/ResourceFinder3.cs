/*
 * Finds resources in game package files by type, group and instance, or by whole resource keys.
 * Directory and file lists are produced lazily from the game installation paths, and each package
 * file is then opened once. Its index entries are kept in a per-filename cache, plus a second
 * cache that groups the usable entries by type. A file that fails to open is cached as null, so
 * later searches skip it until ResetCache. The mask-based searches bypass both caches and open
 * every package on each pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sims4.GameInfo;

namespace Sims4.GameData.PackageHelper
{
	public class ResourceFinder3
	{
		public string DefaultPattern => defaultPattern;
		/// <summary>
		/// Created on first access and bound to the shared ResourceFinderCache dictionaries, so
		/// every user of Default shares one set of cached package indexes.
		/// </summary>
		public static ResourceFinder3 Default => _default ?? (_default = new ResourceFinder3(true));
		private static ResourceFinder3 _default;
		private bool _useDefaultCache;
		/// <summary>
		/// Maps a package path to its raw index entries, including empty and deleted ones; a null
		/// value marks a file that could not be opened.
		/// </summary>
		private Dictionary<string, Package.IndexEntry[]> cache;
		/// <summary>
		/// Maps a package path to its non-empty, non-deleted entries grouped by type; null for a
		/// file that could not be opened.
		/// </summary>
		private Dictionary<string, Dictionary<uint, Package.IndexEntry[]>> cacheByType;
		private const string defaultPattern = "Client*Build?.package";

		/// <summary>
		/// Without the shared cache both dictionaries stay null until the first search creates
		/// private ones.
		/// </summary>
		public ResourceFinder3(bool useDefaultCache = false)
		{
			if(useDefaultCache)
			{
				_useDefaultCache = true;
				cache = ResourceFinderCache.FileCache;
				cacheByType = ResourceFinderCache.FileCacheByType;
			}
		}

		private static string GetGameInstallDir()
		{
			return GameInstallation.InstallDir;
		}
		private static string GetGameUserDir()
		{
			return GameInstallation.UserDataDir;
		}
		private static string GetGameModsDir()
		{
			return GameInstallation.UserDataModsDir;
		}
		/// <summary>
		/// The order here decides which file wins in Find, because later callers take the first
		/// match. Default yields Data\Client, then Delta subfolders matching "?P??", then the
		/// "?P??" pack folders in the install root, then the mods folder. Default does not include
		/// Data\Simulation or the user data folder.
		/// </summary>
		public static IEnumerable<string> GetGameDirectories(GameDirectories gameDirectories = GameDirectories.Default)
		{
			if(gameDirectories == GameDirectories.Default)
			{
				string tsDir = GetGameInstallDir();
				yield return Path.Combine(tsDir, @"Data\Client");
				foreach(string path in Directory.EnumerateDirectories(Path.Combine(tsDir, @"Delta"), "?P??"))
					yield return path;
				foreach(string path in Directory.EnumerateDirectories(tsDir, "?P??"))
					yield return path;
				yield return GetGameModsDir();
			}
			else
			{
				// Install-dir paths are resolved only when an install flag is set. With only
				// user flags tsDir stays null, and it is never combined in that case.
				string tsDir = (gameDirectories & (GameDirectories.Common | GameDirectories.CommonSimulation | GameDirectories.Deltas | GameDirectories.Packs)) != 0 ? GetGameInstallDir() : null;

				// Each flag is tested on its own and yields in this fixed order, whatever the
				// combination, so Common | UserMods yields Data\Client first and the mods folder
				// last.
				if((gameDirectories & GameDirectories.Common) == GameDirectories.Common)
					yield return Path.Combine(tsDir, @"Data\Client");

				if((gameDirectories & GameDirectories.CommonSimulation) == GameDirectories.CommonSimulation)
					yield return Path.Combine(tsDir, @"Data\Simulation");

				if((gameDirectories & GameDirectories.Deltas) == GameDirectories.Deltas)
					foreach(string path in Directory.EnumerateDirectories(Path.Combine(tsDir, @"Delta"), "?P??"))
						yield return path;

				if((gameDirectories & GameDirectories.Packs) == GameDirectories.Packs)
					foreach(string path in Directory.EnumerateDirectories(tsDir, "?P??"))
						yield return path;

				if((gameDirectories & GameDirectories.UserData) == GameDirectories.UserData)
					yield return GetGameUserDir();

				if((gameDirectories & GameDirectories.UserMods) == GameDirectories.UserMods)
					yield return GetGameModsDir();
			}
		}
		/// <summary>
		/// Files are yielded folder by folder in the order the paths arrive, and nothing is listed
		/// until the caller enumerates.
		/// </summary>
		public static IEnumerable<string> GetPackageFiles(IEnumerable<string> paths, SearchOption searchOption = SearchOption.TopDirectoryOnly, string searchPattern = "*.package")
		{
			foreach(string dir in paths)
				foreach(string file in Directory.EnumerateFiles(dir, searchPattern, searchOption))
					yield return file;
		}
		public static IEnumerable<string> GetPackageFiles(GameDirectories gameDirectories = GameDirectories.Default, SearchOption searchOption = SearchOption.TopDirectoryOnly, string searchPattern = "*.package")
		{
			return GetPackageFiles(GetGameDirectories(gameDirectories), searchOption, searchPattern);
		}


		public IEnumerable<ResourceReference> FindAll(uint? type, uint? group, ulong? instance)
		{
			return FindAll(GetPackageFiles(), type, group, instance);
		}
		public IEnumerable<ResourceReference> FindAll(GameDirectories searchLocations, uint? type, uint? group, ulong? instance)
		{
			return FindAll(GetPackageFiles(searchLocations), type, group, instance);
		}
		public IEnumerable<ResourceReference> FindAll(IEnumerable<string> filenames, uint type)
		{
			return FindAll(filenames, type, null, null);
		}
		/// <summary>
		/// If type, group and instance are all null, nothing is yielded. An omitted filter is
		/// stored as 0, but that 0 is never compared because the matching below only tests a value
		/// when its flag is set.
		/// </summary>
		public IEnumerable<ResourceReference> FindAll(IEnumerable<string> filenames, uint? type, uint? group, ulong? instance)
		{
			bool byType = type.HasValue;
			bool byGroup = group.HasValue;
			bool byInstance = instance.HasValue;

			if(byType || byGroup || byInstance)
			{
				uint typeValue = byType ? (uint)type.Value : 0;
				uint groupValue = byGroup ? (uint)group.Value : 0;
				ulong instanceValue = byInstance ? (ulong)instance : 0;

				// Each search creates the dictionaries on first use rather than in the
				// constructor, so an instance made without the shared cache still works.
				if(cache == null) cache = new Dictionary<string, Package.IndexEntry[]>();
				if(cacheByType == null) cacheByType = new Dictionary<string, Dictionary<uint, Package.IndexEntry[]>>();

				foreach(string filename in filenames)
				{
					Package.IndexEntry[] cachedEntries;

					// With a type filter the per-type grouping is used, so only that type's
					// entries are scanned instead of the whole index.
					if(byType)
					{
						Dictionary<uint, Package.IndexEntry[]> cachedTypes;

						if(!cacheByType.TryGetValue(filename, out cachedTypes))
						{
							if(!cache.TryGetValue(filename, out cachedEntries))
							{
								try
								{
									using(var package = Package.Open(filename, false))
									{
										cache[filename] = cachedEntries = package.Entries;
									}
								}
								catch
								{
									cache[filename] = cachedEntries = null; // failed after first attempt, don't try again
									continue;
								}
							}

							// Empty and deleted entries are dropped before grouping by mType. A
							// null from an earlier failed open is stored as null, so the next step
							// skips the file.
							cacheByType[filename] = cachedTypes = cachedEntries == null ? null : cachedEntries.Where(k => (!k.IsEmpty && k.mnCompressionType != Package.CompressionType.DeletedRecord)).GroupBy(k => k.mType).ToDictionary(k => k.Key, v => v.ToArray());
						}

						if(cachedTypes == null) continue;
						// A file with no entries of the requested type contributes nothing.
						if(!cachedTypes.TryGetValue(typeValue, out cachedEntries)) continue;
					}
					else
					{
						// Without a type filter the raw index is scanned, so deleted and empty
						// entries are filtered out below instead.
						if(!cache.TryGetValue(filename, out cachedEntries))
						{
							try
							{
								using(var package = Package.Open(filename, false))
								{
									cache[filename] = cachedEntries = package.Entries;
								}
							}
							catch
							{
								cache[filename] = cachedEntries = null; // failed after first attempt, don't try again
								continue;
							}
						}
					}

					if(cachedEntries != null)
					{
						// With all three values given at most one entry per file is returned, the
						// first that matches. The IsEmpty check skips the default value
						// FirstOrDefault gives when nothing matches.
						if(byType && byGroup && byInstance)
						{
							// searching for single resource, use the quickest search method
							var found = cachedEntries.FirstOrDefault(entry => entry.mnCompressionType != Package.CompressionType.DeletedRecord && entry.mType == typeValue && entry.mGroup == groupValue && entry.FullInstance == instanceValue);
							if(!found.IsEmpty) yield return new ResourceReference(found, null, filename);
						}
						else
						{
							// not searching for a single resource so use the more generic search
							var entries = cachedEntries.Where(entry => entry.mnCompressionType != Package.CompressionType.DeletedRecord && (byType == (byType && entry.mType == typeValue) && byGroup == (byGroup && entry.mGroup == groupValue) && byInstance == (byInstance && entry.FullInstance == instanceValue)));

							foreach(var entry in entries)
								if(!entry.IsEmpty) yield return new ResourceReference(entry, null, filename);
						}
					}
				}
			}
		}
		/// <summary>
		/// Takes the first match from the default package files, or the default value when none
		/// matches. Because enumeration is lazy, files after the match are not opened.
		/// </summary>
		public ResourceReference Find(uint? type, uint? group, ulong? instance)
		{
			return FindAll(GetPackageFiles(), type, group, instance).FirstOrDefault();
		}
		public ResourceReference Find(GameDirectories searchLocations, uint? type, uint? group, ulong? instance)
		{
			return FindAll(GetPackageFiles(searchLocations), type, group, instance).FirstOrDefault();
		}
		public ResourceReference Find(IEnumerable<string> filenames, uint? type, uint? group, ulong? instance)
		{
			return FindAll(filenames, type, group, instance).FirstOrDefault();
		}

		public IEnumerable<ResourceReference> Find(params ResourceKey[] resourceKeys)
		{
			return Find(GetPackageFiles(), resourceKeys);
		}
		public IEnumerable<ResourceReference> Find(GameDirectories searchLocations, params ResourceKey[] resourceKeys)
		{
			return Find(GetPackageFiles(searchLocations), resourceKeys);
		}
		/// <summary>
		/// Yields each key at most once, from the first file that holds it. A found key is removed
		/// from the pending list so later files are not searched for it, and the scan stops when
		/// none remain.
		/// </summary>
		public IEnumerable<ResourceReference> Find(IEnumerable<string> filenames, params ResourceKey[] resourceKeys)
		{
			if(resourceKeys == null) yield break;
			if(resourceKeys.Length == 0) yield break;

			if(cache == null) cache = new Dictionary<string, Package.IndexEntry[]>();
			if(cacheByType == null) cacheByType = new Dictionary<string, Dictionary<uint, Package.IndexEntry[]>>();

			int left = resourceKeys.Length;
			List<ResourceKey> singles = new List<ResourceKey>(resourceKeys);

			foreach(string filename in filenames)
			{
				// previousType lets consecutive keys of the same type reuse one type lookup, so
				// passing keys sorted by type saves lookups. It resets for each file.
				uint previousType = 0;
				Package.IndexEntry[] cachedEntries;

				if(!cacheByType.TryGetValue(filename, out var cachedTypes))
				{
					if(!cache.TryGetValue(filename, out cachedEntries))
					{
						try
						{
							using(var package = Package.Open(filename, false))
							{
								cache[filename] = cachedEntries = package.Entries;
							}
						}
						catch
						{
							cache[filename] = cachedEntries = null; // failed after first attempt, don't try again
							continue;
						}
					}

					cacheByType[filename] = cachedTypes = cachedEntries == null ? null : cachedEntries.Where(k => (!k.IsEmpty && k.mnCompressionType != Package.CompressionType.DeletedRecord)).GroupBy(k => k.mType).ToDictionary(k => k.Key, v => v.ToArray());
				}
				else cachedEntries = null;

				if(cachedTypes != null)
				{
					for(int i = 0; i < left; i++)
					{
						ResourceKey resourceKey = singles[i];

						if(previousType != resourceKey.mType)
						{
							previousType = resourceKey.mType;

							// A failed TryGetValue sets cachedEntries to null, so later keys of
							// the same type fall through the null check without another lookup.
							if(!cachedTypes.TryGetValue(resourceKey.mType, out cachedEntries)) continue;
						}

						if(cachedEntries != null)
						{
							var found = cachedEntries.FirstOrDefault(entry => (entry.mnCompressionType != Package.CompressionType.DeletedRecord && (entry.mType == resourceKey.mType && entry.mGroup == resourceKey.mGroup && entry.FullInstance == resourceKey.mInstance)));

							if(!found.IsEmpty)
							{
								// Removing at i and stepping i back keeps the index on the next
								// pending key, and left shrinks with the list.
								singles.RemoveAt(i--); --left;
								yield return new ResourceReference(found, null, filename);
							}
						}
					}
				}

				if(left <= 0) break;
				cachedEntries = null;
				cachedTypes = null;
			}
		}
		/// <summary>
		/// Finds each listed instance of one type at most once, from the first file that has it. A
		/// null or empty groups array accepts any group; otherwise the entry's group must appear in
		/// it. A type of 0 or no instances yields nothing.
		/// </summary>
		public IEnumerable<ResourceReference> Find(IEnumerable<string> filenames, uint type, uint[] groups, params ulong[] instances)
		{
			if(type == 0 || instances == null) yield break;
			if(instances.Length == 0) yield break;

			if(cache == null) cache = new Dictionary<string, Package.IndexEntry[]>();
			if(cacheByType == null) cacheByType = new Dictionary<string, Dictionary<uint, Package.IndexEntry[]>>();

			int left = instances.Length;
			List<ulong> singles = new List<ulong>(instances);
			bool hasGroup = (groups != null && groups.Length > 0);
			Package.IndexEntry[] cachedEntries;

			foreach(string filename in filenames)
			{
				if(!cacheByType.TryGetValue(filename, out var cachedTypes))
				{
					if(!cache.TryGetValue(filename, out cachedEntries))
					{
						try
						{
							using(var package = Package.Open(filename, false))
							{
								cache[filename] = cachedEntries = package.Entries;
							}
						}
						catch
						{
							cache[filename] = cachedEntries = null; // failed after first attempt, don't try again
							continue;
						}
					}

					cacheByType[filename] = cachedTypes = cachedEntries == null ? null : cachedEntries.Where(k => (!k.IsEmpty && k.mnCompressionType != Package.CompressionType.DeletedRecord)).GroupBy(k => k.mType).ToDictionary(k => k.Key, v => v.ToArray());
				}
				else cachedEntries = null;

				if(cachedTypes != null && cachedTypes.TryGetValue(type, out cachedEntries))
				{
					if(cachedEntries != null && cachedEntries.Length > 0)
					{
						for(int i = 0; i < left; i++)
						{
							// The lambda reads singles[i] while FirstOrDefault runs, before i
							// changes, so each pass compares against the current pending instance.
							var found = cachedEntries.FirstOrDefault(entry => (entry.mnCompressionType != Package.CompressionType.DeletedRecord && (entry.mType == type && (!hasGroup || Array.IndexOf(groups, entry.mGroup) != -1) && entry.FullInstance == singles[i])));

							if(!found.IsEmpty)
							{
								singles.RemoveAt(i--); --left;
								yield return new ResourceReference(found, null, filename);
							}
						}

						// Stops reading further files once every instance has been found.
						if(left <= 0) break;
					}
				}
				cachedEntries = null;
			}
		}

		public IEnumerable<ResourceReference> FindAll(params ResourceKey[] resourceKeys)
		{
			return FindAll(GetPackageFiles(), resourceKeys);
		}
		public IEnumerable<ResourceReference> FindAll(GameDirectories searchLocations, params ResourceKey[] resourceKeys)
		{
			return FindAll(GetPackageFiles(searchLocations), resourceKeys);
		}
		/// <summary>
		/// Unlike Find, keys are never removed, so a key present in several files is yielded once
		/// per file, and a duplicated key is yielded once per copy. Empty keys are skipped.
		/// </summary>
		public IEnumerable<ResourceReference> FindAll(IEnumerable<string> filenames, params ResourceKey[] resourceKeys)
		{
			if(resourceKeys == null) yield break;
			if(resourceKeys.Length == 0) yield break;

			if(cache == null) cache = new Dictionary<string, Package.IndexEntry[]>();
			if(cacheByType == null) cacheByType = new Dictionary<string, Dictionary<uint, Package.IndexEntry[]>>();

			foreach(string filename in filenames)
			{
				uint previousType = 0;
				Package.IndexEntry[] cachedEntries;

				if(!cacheByType.TryGetValue(filename, out var cachedTypes))
				{
					if(!cache.TryGetValue(filename, out cachedEntries))
					{
						try
						{
							using(Package package = Package.Open(filename, false))
							{
								cache[filename] = cachedEntries = package.Entries;
							}
						}
						catch
						{
							cache[filename] = cachedEntries = null; // failed after first attempt, don't try again
							continue;
						}
					}

					cacheByType[filename] = cachedTypes = cachedEntries == null ? null : cachedEntries.Where(k => (!k.IsEmpty && k.mnCompressionType != Package.CompressionType.DeletedRecord)).GroupBy(k => k.mType).ToDictionary(k => k.Key, v => v.ToArray());
				}
				else cachedEntries = null;

				if(cachedTypes == null) continue;

				for(int i = 0; i < resourceKeys.Length; i++)
				{
					var resourceKey = resourceKeys[i];

					if(!resourceKey.IsEmpty)
					{
						if(previousType != resourceKey.mType)
						{
							previousType = resourceKey.mType;

							if(!cachedTypes.TryGetValue(resourceKey.mType, out cachedEntries)) continue;
						}

						if(cachedEntries != null)
						{
							var found = cachedEntries.FirstOrDefault(entry => (entry.mnCompressionType != Package.CompressionType.DeletedRecord && entry.mType == resourceKey.mType && entry.mGroup == resourceKey.mGroup && entry.FullInstance == resourceKey.mInstance));

							if(!found.IsEmpty) yield return new ResourceReference(found, null, filename);
						}
					}
				}
				cachedEntries = null;
				cachedTypes = null;
			}
		}
		/// <summary>
		/// Mask-based search: a null mask compares type, group and instance exactly, and a nonzero
		/// mask field requires that field to be equal.
		/// </summary>
		public IEnumerable<ResourceReference> FindAllWithMask(GameDirectories searchLocations, ResourceKey resourceMask, params ResourceKey[] resourceKeys)
		{
			return FindAllWithMask(GetPackageFiles(searchLocations), resourceKeys, resourceMask);
		}
		/// <summary>
		/// Only reorders the arguments for the mask overload.
		/// </summary>
		public IEnumerable<ResourceReference> FindAllWithMaskNEW(IEnumerable<string> filenames, ResourceKey resourceMask, ResourceKey[] resourceKeys)
		{
			return FindAllWithMask(filenames, resourceKeys, resourceMask);
		}
		[Obsolete]
		public IEnumerable<ResourceReference> FindAllWithMask(IEnumerable<string> filenames, ResourceKey[] resourceKeys, ResourceKey resourceMask)
		{
			bool byType = resourceMask == null || resourceMask.mType != 0;
			bool byGroup = resourceMask == null || resourceMask.mGroup != 0;
			bool byInstance = resourceMask == null || resourceMask.mInstance != 0UL;

			if(byType || byGroup || byInstance)
			{
				foreach(string filename in filenames)
				{
					// Each package stays open only while enumeration is inside its using block.
					// Every yielded reference is given that package, and the package is disposed
					// once enumeration moves to the next file or stops.
					using(var package = Package.Open(filename, false))
					{
						List<ResourceKey> foundList = new List<ResourceKey>(resourceKeys.Length);
						foreach(var entry in package.Entries)
						{
							if(entry.mnCompressionType != Package.CompressionType.DeletedRecord)
							{
								foreach(ResourceKey resourceKey in resourceKeys)
								{
									if(!foundList.Contains(resourceKey) && entry.mnCompressionType != Package.CompressionType.DeletedRecord && (byType == (entry.mType == resourceKey.mType) & byGroup == (entry.mGroup == resourceKey.mGroup) & byInstance == (entry.FullInstance == resourceKey.mInstance)))
									{
										yield return new ResourceReference(entry, package);
									}
								}
							}
						}
					}
				}
			}
		}
		[Obsolete]
		public IEnumerable<ResourceReference> FindAllWithMask(IEnumerable<string> filenames, ResourceKey resourceKey, ResourceKey resourceMask)
		{
			foreach(var entry in FindAllWithMask(filenames, new ResourceKey[] { resourceKey }, resourceMask))
			{
				yield return entry;
			}
		}
		/// <summary>
		/// Searches the default package files and returns the first mask match, or the default
		/// value when there is none.
		/// </summary>
		public ResourceReference FindWithMask(ResourceKey resourceKey, ResourceKey resourceMask)
		{
			return FindWithMask(GetPackageFiles(), resourceKey, resourceMask);
		}
		public ResourceReference FindWithMask(IEnumerable<string> filenames, ResourceKey resourceKey, ResourceKey resourceMask)
		{
			return FindAllWithMask(filenames, resourceKey, resourceMask).FirstOrDefault();
		}
		/// <summary>
		/// For the shared-cache instance the shared store is cleared and both fields are read again
		/// from it. Otherwise the private dictionaries are dropped and the next search rebuilds
		/// them. In both cases files that failed to open before will be tried again.
		/// </summary>
		public void ResetCache()
		{
			if(_useDefaultCache)
			{
				ResourceFinderCache.ResetCache();
				cache = ResourceFinderCache.FileCache;
				cacheByType = ResourceFinderCache.FileCacheByType;
			}
			else
			{
				cache = null;
				cacheByType = null;
			}
		}
	}
}
