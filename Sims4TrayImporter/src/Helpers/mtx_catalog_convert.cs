/*
 * Builds a tree of pack groups and catalog items from MTXITEMEX entries. Convert keeps only
 * top-level entries that have at least one MTX ID and files each one under a group keyed by its
 * pack ID. AppendChildren then recurses through Children, giving each nested item a Parent link
 * and its parent's pack ID. Lists and arrays are copied into new collections, so the built items
 * do not share them with the source entries.
 */
using Sims4.Common.Enums;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.Resources;
using Sims4TrayImporter.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using static Sims4TrayImporter.Helpers.MtxCatalogHelper;

namespace Sims4TrayImporter.Helpers
{
    class MtxCatalogConverterNEW
    {
        /// <summary>
        /// Groups and items keep the order in which entries are first met. A null items array makes
        /// Where throw.
        /// </summary>
        public MtxCatalogNEW Convert(params MTXITEMEX[] items)
        {
            // Entries whose MTX_IDS is null or empty are dropped together with all their children,
            // because children are reached only through a kept parent.
            var root = items.Where(k => k.Original.MTX_IDS != null && k.Original.MTX_IDS.Length > 0);

            var data = new MtxCatalogNEW
            {
                Packs = new List<MtxPackGroupNEW>()
            };

            // Caches the group used last, so a run of entries with the same pack ID skips the list
            // search.
            MtxPackGroupNEW pack = null;

            foreach (var item in root)
            {
                // Items with no pack ID are collected under GamePackID.NOTDEFINED.
                var packId = item.Original.PackId ?? Sims4.Common.Enums.GamePackID.NOTDEFINED;

                // Example: pack IDs A, A, B, A search the list only at the first A, at the B and
                // at the last A. That last A finds A's existing group, so its item is appended
                // there and no second A group is created.
                if (pack == null || pack.PackId != packId)
                {
                    pack = data.Packs.FirstOrDefault(k => k.PackId == packId);
                    if (pack == null)
                    {
                        pack = new MtxPackGroupNEW { PackId = packId };
                        data.Packs.Add(pack);
                    }
                }

                // Priority comes from unk21_category, or uint.MaxValue when it is absent. Cast to
                // int in the default unchecked context, that becomes -1, and any value above
                // int.MaxValue also turns negative. ObjectIds takes the Instance of each object
                // key, in ObjectKeys order.
                var mitem = new MtxItemNEW
                {
                    PackId = packId,
                    GroupId = item.CatalogGroup,
                    NameKey = item.Original.NameHash,
                    DescKey = item.Original.DescriptionHash,
                    Ids = new List<uint>(item.Original.MTX_IDS ?? new uint[0]),
                    ObjectKeys = new List<ResourceKeyInstanceFirst>(item.Original.ObjectKeys ?? new ResourceKeyInstanceFirst[0]),
                    ObjectIds = new List<ulong>((item.Original.ObjectKeys ?? new ResourceKeyInstanceFirst[0]).Select(k => k.Instance)),
                    Priority = (int)item.Original.unk21_category.GetValueOrDefault(uint.MaxValue),
                    ThumbKeys = new ulong[] { item.Original.ThumbnailKey1, item.Original.ThumbnailKey2 }
                };

                // A newly created group has a null Items list until its first item arrives.
                if (pack.Items == null) pack.Items = new List<MtxItemNEW>();

                pack.Items.Add(mitem);

                // Children are built after the item is added. They take its pack ID rather than
                // their own, so a whole subtree stays in one pack group.
                mitem.Items = AppendChildren(mitem, item.Children);
            }

            return data;
        }

        /// <summary>
        /// Returns an empty list, never null, when children is null. The recursion goes as deep as
        /// the Children nesting.
        /// </summary>
        private List<MtxItemNEW> AppendChildren(MtxItemNEW parent, List<MTXITEMEX> children)
        {
            var data = new List<MtxItemNEW>(children?.Count ?? 0);

            if (children == null) return data;

            // Unlike in Convert, children are not filtered on MTX_IDS, so a child with no IDs is
            // still kept, with an empty Ids list.
            foreach (var item in children)
            {
                var mitem = new MtxItemNEW
                {
                    Parent = parent,
                    PackId = parent.PackId,
                    GroupId = item.CatalogGroup,
                    NameKey = item.Original.NameHash,
                    DescKey = item.Original.DescriptionHash,
                    Ids = new List<uint>(item.Original.MTX_IDS ?? new uint[0]),
                    ObjectKeys = new List<ResourceKeyInstanceFirst>(item.Original.ObjectKeys ?? new ResourceKeyInstanceFirst[0]),
                    ObjectIds = new List<ulong>((item.Original.ObjectKeys ?? new ResourceKeyInstanceFirst[0]).Select(k => k.Instance)),
                    Priority = (int)item.Original.unk21_category.GetValueOrDefault(uint.MaxValue),
                    ThumbKeys = new ulong[] { item.Original.ThumbnailKey1, item.Original.ThumbnailKey2 }
                };

                data.Add(mitem);

                mitem.Items = AppendChildren(mitem, item.Children);
            }

            return data;
        }
    }

    /// <summary>
    /// Convert sets only Packs; Version and Reserved stay zero.
    /// </summary>
    public class MtxCatalogNEW
    {
        public int Version { get; set; }
        public ulong Reserved { get; set; }
        public List<MtxPackGroupNEW> Packs { get; set; }
    }

    [System.Diagnostics.DebuggerDisplay("PackId: {PackId}")]
    public class MtxPackGroupNEW
    {
        public GamePackID PackId { get; set; }
        public uint Reserved { get; set; }
        public List<MtxItemNEW> Items { get; set; }
    }


    /// <summary>
    /// Parent is null for top-level items and set for nested ones. Items holds the converted
    /// children and is empty, not null, when there are none.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("GroupId: {GroupId}")]
    public class MtxItemNEW
    {

        public ulong GroupId { get; set; }
        public uint RemapId { get; set; }
        public GamePackID PackId { get; set; }
        public LocalizationKey NameKey { get; set; }
        public LocalizationKey DescKey { get; set; }
        /// <summary>
        /// The converter always fills this with two entries, ThumbnailKey1 then ThumbnailKey2.
        /// </summary>
        public ulong[] ThumbKeys { get; set; }
        public int Priority { get; set; }

        public MtxItemNEW Parent { get; set; }

        public List<uint> Ids { get; set; }
        public List<MtxItemNEW> Items { get; set; }

        public List<ulong> ObjectIds { get; set; }
        public List<ResourceKeyInstanceFirst> ObjectKeys { get; set; }
    }
}
