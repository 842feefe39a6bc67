/*
 * Finds which packages in the content cache hold the resources named in a search request, and
 * returns one reference for each match. It loads the cache, then walks every origin and package
 * file, sending each per-type cache to the matcher for that resource type. Sim-related hits
 * (parts, tones, aspirations, traits, presets, sliders) collect in one list; objects, lot traits
 * and raw keys collect in a second. Each list is trimmed of lower-priority duplicates and can be
 * padded with sourceless entries for IDs never found. Both lists are then appended to the output.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using static Sims4.GameData.Package;
using Sims4.GameData.PackageHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ResourceKey = DRASANEX.Sims4.Network.ResourceKeys.ResourceKey;

namespace Sims4TrayImporter.CCTracking
{
	partial class CCTracker4
	{
		private List<ResourceKeyRef> BuildPackageListNEW(string[] customFolders, SearchLists searchList, CancellationToken cancellationToken)
		{
			if (cancellationToken.IsCancellationRequested)
			{
				cancellationToken.ThrowIfCancellationRequested();
			}
			// The cache must be loaded before it is enumerated below, because the scan reads only
			// what LoadCache leaves in _contentCache.
			LoadCache(customFolders, cancellationToken);
			var output = new List<ResourceKeyRef>(256);
			// `?.Length > 0` is false for a null list as well as an empty one, so each flag means
			// the list has at least one entry.
			var matchParts = searchList.CASParts?.Length > 0;
			var matchTones = searchList.SkinTones?.Length > 0;
			var matchAspirations = searchList.SimAspirations?.Length > 0;
			var matchTraits = searchList.SimTraits?.Length > 0;
			var matchLotTraits = searchList.LotTraits?.Length > 0;
			var matchObjects = searchList.Objects?.Length > 0;
			var matchKeys = searchList.ResourceKeys?.Length > 0;
			var matchPresets = searchList.CASPresets?.Length > 0;
			var matchFaceSlider = searchList.FaceSliders?.Length > 0;
			var matchBodySlider = searchList.BodySliders?.Length > 0;
			var matchSliders = matchFaceSlider || matchBodySlider;
			// Presets and sliders are grouped here so they take the presentResult branch after the
			// scan.
			var haveData = matchPresets || matchFaceSlider || matchBodySlider;
			// If every search list is null or empty, no scan runs and an empty list is returned.
			if (matchParts || matchTones || matchAspirations || matchTraits || matchLotTraits || matchObjects || matchKeys || haveData)
			{
				var presentResult = new List<ResourceKeyRef>(32);
				var presentList = new List<ResourceKeyRef>(256);
				// These sets record which searched IDs were found, so AddOrphans can later report
				// the ones that were not.
				var hitParts = new HashSet<ulong>();
				var hitTones = new HashSet<ulong>();
				var hitAspirations = new HashSet<ulong>();
				var hitTraits = new HashSet<ulong>();
				var hitLotTraits = new HashSet<ulong>();
				var hitKeys = new HashSet<ResourceKey>();
				var hitObjs = new HashSet<ulong>();
				var hitPresets = new HashSet<ulong>();
				var hitFace = new HashSet<ulong>();
				var hitBody = new HashSet<ulong>();
				// Grouping the requested keys by type lets each file test only the keys whose type
				// it actually contains.
				var keyGroups = !matchKeys ? null : searchList.ResourceKeys.ToLookup(k => (CommonFileTypes)k.Type);
				var remainingKeys = matchKeys ? searchList.ResourceKeys.Length : 0;
				foreach (var fileCache in _contentCache.GetAllOrigins())
				{
					// When includeOriginals is false, any origin ordered at or after User is
					// skipped.
					if (!includeOriginals && fileCache.Origin >= FileOrigin.User)
					{
						continue;
					}
					if (fileCache.Count == 0)
					{
						continue;
					}
					var custom = fileCache.Origin == FileOrigin.Custom;
					// Custom origins are searched only when custom search is allowed and at least
					// one custom folder is given.
					if (custom && (!allowCustomSearch || customFolders?.Length is null or 0))
					{
						continue;
					}
					foreach (var entries in fileCache.FileEntries)
					{
						try
						{
							// The file's root path must match a customFolders entry exactly as a
							// string.
							if (custom && Array.IndexOf(customFolders, entries.Value.FileSource.Root.FullName) == -1)
							{
								continue;
							}
							var source = entries.Value.FileSource;
							var typeList = entries.Value.FileCache;
							// The lists are rebuilt for every file, so removing a matched key
							// below leaves keyGroups untouched.
							var typeQueue = !matchKeys ? null
								: keyGroups.Where(k => typeList.TypeCaches.ContainsKey(k.Key)).ToDictionary(k => k.Key, v => v.ToList());
							// The counter restarts at the full key count for each file, so a key
							// found in one file is still searched for in later files.
							var typeRefs = remainingKeys;
							foreach (var typeCache in typeList.TypeCaches)
							{
								switch (typeCache.Key)
								{
									case CommonFileTypes.CASPART:
										if (matchParts)
										{
											CollectMatches((uint)CommonFileTypes.CASPART, searchList.CASParts, typeCache.Value, source, presentResult, hitParts);
										}
										break;
									case CommonFileTypes.SKINTONE:
										if (matchTones)
										{
											CollectMatches((uint)CommonFileTypes.SKINTONE, searchList.SkinTones, typeCache.Value, source, presentResult, hitTones);
										}
										break;
									case CommonFileTypes.DATA:
										if (matchAspirations)
										{
											// DATA resources share one type, so the group
											// separates aspirations, traits and lot traits.
											CollectMatches((uint)CommonFileTypes.DATA, FileGroups.SimAspiration, searchList.SimAspirations, typeCache.Value, source, presentResult, hitAspirations);
										}
										if (matchTraits)
										{
											CollectMatches((uint)CommonFileTypes.DATA, FileGroups.SimTrait, searchList.SimTraits, typeCache.Value, source, presentResult, hitTraits);
										}
										if (matchLotTraits)
										{
											// Lot traits go to presentList, not presentResult.
											CollectMatches((uint)CommonFileTypes.DATA, FileGroups.LotTrait, searchList.LotTraits, typeCache.Value, source, presentList, hitLotTraits);
										}
										break;
									case CommonFileTypes.SCPT:
										if (matchPresets)
										{
											CollectMatches((uint)CommonFileTypes.SCPT, searchList.CASPresets, typeCache.Value, source, presentResult, hitPresets);
										}
										break;
									case CommonFileTypes.SMOD:
										if (matchSliders)
										{
											if (matchFaceSlider)
											{
												CollectMatches((uint)CommonFileTypes.SMOD, searchList.FaceSliders, typeCache.Value, source, presentResult, hitFace);
											}
											if (matchBodySlider)
											{
												CollectMatches((uint)CommonFileTypes.SMOD, searchList.BodySliders, typeCache.Value, source, presentResult, hitBody);
											}
										}
										break;
									default:
										if (matchObjects || matchKeys)
										{
											// Object IDs are matched in both catalog and
											// definition caches, and each hit keeps the type it
											// was found under.
											if (matchObjects && (typeCache.Key is CommonFileTypes.OBJCATALOG or CommonFileTypes.OBJECTDEFINITION))
											{
												CollectMatches((uint)typeCache.Key, searchList.Objects, typeCache.Value, source, presentList, hitObjs);
											}
											if (typeRefs > 0)
											{
												if (typeQueue.ContainsKey(typeCache.Key) && typeQueue[typeCache.Key].Count > 0)
												{
													var keys = typeQueue[typeCache.Key];
													var keysLeft = keys.Count;
													for (var i = 0; i < keysLeft; i++)
													{
														// The type cache is keyed by instance only, so a hit
														// must still match the key's full type, group and
														// instance.
														if (typeCache.Value.TryGetValue(keys[i].Instance, out IndexEntry found))
														{
															var key = keys[i];
															if (found.Equals(key.Type, key.Group, key.Instance))
															{
																presentList.Add(new ResourceKeyRef(key, null, null, source));
																hitKeys.Add(key);
																// `i--` makes up for the removal; with keys [A,B,C]
																// and a hit on B at i=1, i drops to 0 and then steps
																// to 1, which now holds C.
																keys.RemoveAt(i--);
																keysLeft--;
																// Once typeRefs reaches zero, the check at the top
																// skips key matching for the rest of this file's
																// types.
																if (--typeRefs == 0)
																{
																	break;
																}
															}
														}
													}
													if (keysLeft == 0)
													{
														typeQueue.Remove(typeCache.Key);
													}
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
				}
				// Lot traits are left out here on purpose, because their hits were collected in
				// presentList.
				if (matchParts || matchTones || matchAspirations || matchTraits || haveData)
				{
					if (presentResult.Count > 0)
					{
						presentResult = CleanUpDuplicates(presentResult);
					}
					// Orphans are added after de-duplication, so they never compete with real
					// hits.
					if (includeOrphans)
					{
						if (matchParts)
						{
							AddOrphans(presentResult, searchList.CASParts, hitParts, (uint)CommonFileTypes.CASPART, 0u);
						}
						if (matchTones)
						{
							AddOrphans(presentResult, searchList.SkinTones, hitTones, (uint)CommonFileTypes.SKINTONE, 0u);
						}
						if (matchAspirations)
						{
							AddOrphans(presentResult, searchList.SimAspirations, hitAspirations, (uint)CommonFileTypes.DATA, FileGroups.SimAspiration);
						}
						if (matchTraits)
						{
							AddOrphans(presentResult, searchList.SimTraits, hitTraits, (uint)CommonFileTypes.DATA, FileGroups.SimTrait);
						}
					}
					if (presentResult.Count > 0)
					{
						output.AddRange(presentResult);
					}
				}
				if (matchObjects || matchLotTraits || matchKeys)
				{
					if (presentList.Count > 0)
					{
						presentList = CleanUpDuplicates(presentList);
					}
					if (includeOrphans)
					{
						if (matchObjects)
						{
							// Object orphans are always typed as OBJCATALOG, even when the ID was
							// searched in definitions too.
							AddOrphans(presentList, searchList.Objects, hitObjs, FileTypes.OBJCATALOG, 0u);
						}
						if (matchKeys)
						{
							AddOrphanKeys(presentList, searchList.ResourceKeys, hitKeys);
						}
						if (matchLotTraits)
						{
							AddOrphans(presentList, searchList.LotTraits, hitLotTraits, (uint)CommonFileTypes.DATA, FileGroups.LotTrait);
						}
					}
					if (presentList.Count > 0)
					{
						output.AddRange(presentList);
					}
				}
				List<ResourceKeyRef> CleanUpDuplicates(List<ResourceKeyRef> keyrefs)
				{
					// Only references with origin User or later are grouped by key, and only keys
					// that occur more than once are affected; for priorities 3, 1 and 2 the
					// priority-3 reference stays and the other two are marked for removal. Lower
					// origins are never removed.
					var cleanup = (from k in keyrefs where k.Origin >= FileOrigin.User group k by k.Key into k where k.Skip(1).Any() from items in k.OrderByDescending(item => GetPriority(item)).Skip(1) select items).ToList();
					if (cleanup.Count > 0)
					{
						// Except also gives back distinct elements under the ref comparer, so
						// equal references collapse to one.
						return keyrefs.Except(cleanup, ResourceKeyRef.EqualityRefComparer.Default).ToList();
					}
					return keyrefs;
				}
				void AddOrphans(List<ResourceKeyRef> output, ulong[] searchParts, ICollection<ulong> matchedParts, uint type, uint group)
				{
					// If the hit count equals the search length, every ID was found and nothing is
					// added; when counts differ, Except works out the actual missing IDs.
					if (matchedParts.Count != searchParts.Length)
					{
						var missing = searchParts.Except(matchedParts);
						// Orphan references carry no source, which marks them as not found in any
						// package.
						output.AddRange(missing.Select(k => new ResourceKeyRef(type, group, k, null)));
					}
				}
				void AddOrphanKeys(List<ResourceKeyRef> output, ResourceKey[] searchParts, ICollection<ResourceKey> matchedParts)
				{
					if (matchedParts.Count != searchParts.Length)
					{
						var missing = searchParts.Except(matchedParts);
						// Missing keys are added with their full type, group and instance as given
						// in the request.
						output.AddRange(missing.Select(k => new ResourceKeyRef(k, null)));
					}
				}
			}
			// The second check makes a cancellation requested during the scan throw here instead
			// of returning partial results.
			if (cancellationToken.IsCancellationRequested)
			{
				cancellationToken.ThrowIfCancellationRequested();
			}
			return output;
		}
	}
}
