/*
 * Models a content catalog as the CreateASim, BuyMode and BuildMode item collections plus any
 * number of further collections in Others, each item carrying a pack id, a catalog group id and an
 * optional remap id. Groups of items live in MtxGroupCollection, which looks a group up by either
 * of its ids. MtxCatalogCollector takes a list of content ids, finds each item section by section,
 * and reports which game packs the ids need. Ids found in no searched section come back separately
 * as sorted orphans. Save passes the whole catalog to MtxCatalogWriter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sims4.Common;
using Sims4.Common.Enums;
using Sims4.GameData.Component.Keys;

namespace Sims4TrayImporter.Helpers
{
	[System.Diagnostics.DebuggerDisplay("[Count: {Count()}]")]
	public class MtxCatalog
	{
		internal const int CATALOG_VERSION = 7;
		internal const int SECTION_VERSION = 7;

		public MtxCatalog(Int32 version, Int32 reserved0, Int32 reserved1)
		{
			Version = version;
			Reserved0 = reserved0;
			Reserved1 = reserved1;
		}

		public Int32 Version { get; }
		public Int32 Reserved0 { get; }
		public Int32 Reserved1 { get; }
		public MtxItemCollection CreateASim { get; set; }
		public MtxItemCollection BuyMode { get; set; }
		public MtxItemCollection BuildMode { get; set; }
		public List<MtxItemCollection> Others { get; set; }
		/// <summary>
		/// Lazily yields CreateASim, BuyMode, BuildMode and then each Others entry, in that order,
		/// skipping null ones; the properties are read when the sequence is enumerated, not when it
		/// is obtained.
		/// </summary>
		public IEnumerable<MtxItemCollection> All
		{
			get
			{
				if (CreateASim != null)
					yield return CreateASim;
				if (BuyMode != null)
					yield return BuyMode;
				if (BuildMode != null)
					yield return BuildMode;
				if (Others != null)
				{
					foreach (var i in Others)
						yield return i;
				}
			}
		}
		/// <summary>
		/// Sums items only in the three fixed sections; Others is not counted, and a null section
		/// or a null item list adds zero. The class's DebuggerDisplay shows this value.
		/// </summary>
		public Int32 Count()
		{
			int count = 0;
			if (CreateASim != null && CreateASim.Items != null)
				count += CreateASim.Items.Count;
			if (BuyMode != null && BuyMode.Items != null)
				count += BuyMode.Items.Count;
			if (BuildMode != null && BuildMode.Items != null)
				count += BuildMode.Items.Count;
			return count;
		}
		public MtxGroupCollection CatalogGroups { get; set; }
		
		/// <summary>
		/// The text flag is passed unchanged to MtxCatalogWriter.Save.
		/// </summary>
		public void Save(string filename, bool text = true)
		{
			var mw = new MtxCatalogWriter();
			mw.Save(filename, this, text);
		}
	}

	[System.Diagnostics.DebuggerDisplay("[Count: {Count}]")]
	public class MtxGroupCollection
	{
		/// <summary>
		/// Cache for the indexer: the last id looked up and the group found for it, which may be
		/// null.
		/// </summary>
		private ulong lastGroupId = UInt64.MaxValue;
		private MtxGroup lastGroup;

		public MtxGroupCollection() : this(0)
		{ }
		public MtxGroupCollection(Int32 count)
		{
			Groups = new List<MtxGroup>(count);
		}
		public MtxGroupCollection(IEnumerable<MtxGroup> groups)
		{
			Groups = new List<MtxGroup>(groups);
		}

		public List<MtxGroup> Groups { get; }
		/// <summary>
		/// Returns the first group in list order whose CatalogGroupId or RemapId equals the id, or
		/// null. A repeat of the previous id returns the cached group without searching again, so
		/// changes to Groups made since that lookup are not seen for that id.
		/// </summary>
		public MtxGroup this[UInt64 groupid]
		{
			get
			{
				if (groupid != lastGroupId)
				{
					lastGroupId = groupid;
					lastGroup = Groups.FirstOrDefault(k => (k.CatalogGroupId == groupid) || (k.RemapId == groupid));
				}
				return lastGroup;
			}
		}
		public Int32 Count => Groups.Count;
	}

	[System.Diagnostics.DebuggerDisplay("[{CatalogGroupId}], GroupItems.Count: {GroupItems.Count}")]
	public class MtxGroup
	{
		public MtxGroup(UInt64 groupId)
		{
			CatalogGroupId = groupId;
		}

		public UInt64 CatalogGroupId { get; }
		/// <summary>
		/// RemapId is 32 bits while lookups pass 64-bit ids, so only ids up to UInt32.MaxValue can
		/// match it.
		/// </summary>
		public UInt32 RemapId { get; set; }
		public MtxItemCollection Items { get; set; }
		public MtxGroupCollection Parent { get; internal set; }
	}

	[System.Diagnostics.DebuggerDisplay("[Count: {Count}]")]
	public class MtxItemCollection
	{
		/// <summary>
		/// count only sets the initial capacity of Items; the list starts empty.
		/// </summary>
		public MtxItemCollection(Int16 version, Int32 count, string gameVersion)
		{
			Version = version;
			GameVersion = gameVersion;
			Items = new List<MtxItem>(count);
		}
		/// <summary>
		/// The passed list becomes Items itself, so later changes the caller makes to that list
		/// show through here.
		/// </summary>
		public MtxItemCollection(Int16 version, List<MtxItem> items, string gameVersion)
		{
			Version = version;
			GameVersion = gameVersion;
			Items = items;
		}
		public MtxItemCollection(string name, Int16 version, Int32 count, string gameVersion)
		{
			Name = name;
			Version = version;
			GameVersion = gameVersion;
			Items = new List<MtxItem>(count);
		}
		public MtxItemCollection(string name, Int16 version, List<MtxItem> items, string gameVersion)
		{
			Name = name;
			Version = version;
			GameVersion = gameVersion;
			Items = items;
		}

		public string Name { get; }
		public Int32 Version { get; }
		public string GameVersion { get; internal set; }

		public List<MtxItem> Items { get; }
		public Int32 Count => Items.Count;
	}

	[System.Diagnostics.DebuggerDisplay("[{PackId}], {CatalogGroupId}, {RemapId}")]
	public class MtxItem
	{
		public MtxItem(GamePackIDEx packId, Int16 reserved, UInt64 groupId)
		{
			PackId = packId;
			Reserved = reserved;
			CatalogGroupId = groupId;
		}

		public GamePackIDEx PackId { get; internal set; }
		public Int16 Reserved { get; }
		public UInt64 CatalogGroupId { get; }
		public UInt32 RemapId { get; set; }
		public LocalizationKey NameKey { get; set; }
		public LocalizationKey DescriptionKey { get; set; }
		public List<ResourceKeyInstanceFirst> ObjectKeys { get; set; }
		public MtxItemCollection Parent { get; internal set; }
		public MtxGroup Group { get; internal set; }
	}

	public sealed class MtxCatalogCollector
	{
		/// <summary>
		/// Overload for callers that do not need the orphan ids; they are still computed and then
		/// discarded.
		/// </summary>
		public GamePackID[] CollectPacks(MtxCatalog catalog, params UInt64[] content_ids)
		{
			UInt64[] dummy;
			return CollectPacks(catalog, content_ids, out dummy);
		}
		public GamePackID[] CollectPacks(MtxCatalog catalog, UInt64[] content_ids, out UInt64[] orphans)
		{
			// gets the game packs required for the specified CatalogGroupId(s)
			if (content_ids != null)
			{
				List<GamePackID> packs = new List<GamePackID>();
				List<UInt64> catalogOrphans = new List<ulong>(content_ids.Length);
				int count = content_ids.Length;
				for (int i = 0; i < count; i++)
				{
					MtxItem mtxItem;
					// Sections are searched in the order CreateASim, BuyMode, BuildMode and the
					// first match wins; Others is not searched here, so an item found only there
					// counts as an orphan.
					if (catalog.CreateASim != null)
						mtxItem = Find(catalog.CreateASim.Items, content_ids[i]);
					else
						mtxItem = null;
					if (mtxItem == null && catalog.BuyMode != null)
						mtxItem = Find(catalog.BuyMode.Items, content_ids[i]);
					if (mtxItem == null && catalog.BuildMode != null)
						mtxItem = Find(catalog.BuildMode.Items, content_ids[i]);
					if (mtxItem != null)
					{
						// IndexOf keeps each pack once, so several ids from one pack add it a
						// single time.
						if (packs.IndexOf((GamePackID)mtxItem.PackId) == -1)
							packs.Add((GamePackID)mtxItem.PackId);
					}
					else
						catalogOrphans.Add(content_ids[i]);
				}
				// Orphans are returned in ascending order; an unknown id passed twice appears
				// twice.
				catalogOrphans.Sort();
				orphans = catalogOrphans.ToArray();
				// Pack order comes from PackComparer.
				return packs.Distinct().OrderBy(k => k, new PackComparer()).ToArray();
			}
			// A null id array yields empty pack and orphan arrays, never null.
			orphans = new ulong[0];
			return new GamePackID[0];
		}
		/// <summary>
		/// Maps each needed pack to the input ids it supplies, kept in input order, with a repeated
		/// id listed once per occurrence. Unlike CollectPacks, it returns null when content_ids is
		/// null.
		/// </summary>
		public Dictionary<GamePackID, List<ulong>> CollectPackInfos(MtxCatalog catalog, ulong[] content_ids, out ulong[] orphans)
		{
			// returns the packcode / game ids from the specified id(s)
			if (content_ids != null)
			{
				// A SortedDictionary keyed through PackComparer groups the ids by pack; its
				// entries are copied into a plain Dictionary on return.
				SortedDictionary<GamePackID, List<ulong>> packInfos = new SortedDictionary<GamePackID, List<ulong>>(new PackComparer());

				List<UInt64> catalogOrphans = new List<UInt64>(content_ids.Length);
				int count = content_ids.Length;
				for (int i = 0; i < count; i++)
				{
					MtxItem mtxItem;
					if (catalog.CreateASim != null)
						mtxItem = Find(catalog.CreateASim.Items, content_ids[i]);
					else
						mtxItem = null;
					if (mtxItem == null && catalog.BuyMode != null)
						mtxItem = Find(catalog.BuyMode.Items, content_ids[i]);
					if (mtxItem == null && catalog.BuildMode != null)
						mtxItem = Find(catalog.BuildMode.Items, content_ids[i]);
					if (mtxItem != null)
					{
						// add the pack if it does not exist
						List<UInt64> packLink;
						if (!packInfos.TryGetValue((GamePackID)mtxItem.PackId, out packLink))
							packInfos[(GamePackID)mtxItem.PackId] = packLink = new List<UInt64>();
						packLink.Add(content_ids[i]);
					}
					else
						catalogOrphans.Add(content_ids[i]);
				}
				catalogOrphans.Sort();
				orphans = catalogOrphans.ToArray();
				return packInfos.ToDictionary(k => k.Key, v => v.Value);
			}
			orphans = new ulong[0];
			return null;
		}
		/// <summary>
		/// Keeps the full GamePackIDEx as the key and, after the three fixed sections, also
		/// searches each Others collection in list order, stopping at the first collection that has
		/// a match.
		/// </summary>
		public Dictionary<GamePackIDEx, List<ulong>> CollectPackInfosEx(MtxCatalog catalog, ulong[] content_ids, out ulong[] orphans)
		{
			// returns the packcode / game ids from the specified id(s)
			if (content_ids != null)
			{
				SortedDictionary<GamePackIDEx, List<ulong>> packInfos = new SortedDictionary<GamePackIDEx, List<ulong>>(new PackComparerEx());

				List<UInt64> catalogOrphans = new List<UInt64>(content_ids.Length);
				int count = content_ids.Length;
				for (int i = 0; i < count; i++)
				{
					MtxItem mtxItem;
					if (catalog.CreateASim != null)
						mtxItem = Find(catalog.CreateASim.Items, content_ids[i]);
					else
						mtxItem = null;
					if (mtxItem == null && catalog.BuyMode != null)
						mtxItem = Find(catalog.BuyMode.Items, content_ids[i]);
					if (mtxItem == null && catalog.BuildMode != null)
						mtxItem = Find(catalog.BuildMode.Items, content_ids[i]);
					if (mtxItem == null && catalog.Others != null)
					{
						foreach (var collection in catalog.Others)
						{
							mtxItem = Find(collection.Items, content_ids[i]);
							if (mtxItem != null)
								break;
						}
					}
					if (mtxItem != null)
					{
						// add the pack if it does not exist
						List<UInt64> packLink;
						if (!packInfos.TryGetValue(mtxItem.PackId, out packLink))
							packInfos[mtxItem.PackId] = packLink = new List<UInt64>();
						packLink.Add(content_ids[i]);
					}
					else
						catalogOrphans.Add(content_ids[i]);
				}
				catalogOrphans.Sort();
				orphans = catalogOrphans.ToArray();
				return packInfos.ToDictionary(k => k.Key, v => v.Value);
			}
			orphans = new ulong[0];
			return null;
		}

		/// <summary>
		/// Finds the specified CatalogGroupId or RemapId
		/// </summary>
		/// <param name="items"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		private MtxItem Find(List<MtxItem> items, ulong id)
		{
			// Linear scan that returns the first item in list order matching on either id, with
			// RemapId widened to 64 bits for the comparison; returns null when nothing matches.
			var count = items.Count;
			for (int i = 0; i < count; i++)
			{
				if (items[i].CatalogGroupId == id || items[i].RemapId == id)
					return items[i];
			}
			return null;
		}
	}
}
