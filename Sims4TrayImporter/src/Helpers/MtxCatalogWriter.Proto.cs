/*
 * Serializes the three main catalogs and any extra ones into nested protocol buffer messages that
 * LoadFromProto reads back by the same field numbers. ToMessage renders each nested message (pack,
 * catalog, item, object key) into its own byte array. That array is then written as a field of its
 * parent. The whole output is assembled in memory before it is copied to the target stream.
 */
using ProtoBuffer.Serialization;
using Sims4.GameData.Component.Keys;
using Sims4TrayImporter.PackData;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sims4TrayImporter.Helpers
{
    public sealed partial class MtxCatalogWriter
    {
        /// <summary>
        /// Writes the catalog as protocol buffer messages:
        /// 1 version, 2 app version, 3 game version, 4 packs {1 name, 2 id, 3 order},
        /// 5 catalogs {1 name, 2 version, 3 game version, 4 items {1 pack id, 2 reserved,
        /// 3 remap id, 4 group id, 5 name, 6 description, 7 objects {1 type, 2 group, 3 instance}}}.
        /// Catalog order is CAS, BUY, BUILD, then the extra catalogs, as in the binary form.
        /// </summary>
        private void SaveProto(
            Stream stream,
            List<MtxItem> casParts,
            List<MtxItem> buyParts,
            List<MtxItem> buildParts,
            Dictionary<string, List<MtxItem>> otherParts = null)
        {
            // Both versions are read once, so the header and every catalog section carry the same
            // game version string.
            var appVersion  = ReadAppVersion();
            var gameVersion = ReadGameVersion();

            // Built in memory first, so a failure leaves the target stream untouched.
            using (var memory = new MemoryStream())
            {
                var writer = new ProtoWriter(memory);
                writer.WriteMessage(1, (uint)MtxCatalog.CATALOG_VERSION);
                writer.WriteMessage(2, appVersion.ToString());
                writer.WriteMessage(3, gameVersion.ToString());

                // Failures while listing packs are swallowed. The file then has no pack list, and
                // the loader builds each non-zero pack from its id.
                try
                {
                    // Same pack list as the binary and text forms.
                    foreach (var pack in PackInfo.GetPackInfos()
                        .Where(k => k.packName != null && k.packName.Length == 4 && (int)k.PackId != -1)
                        .OrderBy(k => k.packName))
                    {
                        // Only four-character pack names with an id other than -1 are written,
                        // sorted by name. Id and order go out as Int32, matching protoPackFields.
                        writer.WriteMessage(4, ToMessage(w =>
                        {
                            w.WriteMessage(1, pack.packName);
                            w.WriteMessage(2, (int)pack.PackId);
                            w.WriteMessage(3, pack.ReleaseOrder);
                        }));
                    }
                }
                catch {}

                // The loader's AddCollection matches these names case-insensitively, so an extra
                // catalog using one of them would replace the main one on load.
                var catalogs = new List<KeyValuePair<string, List<MtxItem>>>
                {
                    new KeyValuePair<string, List<MtxItem>>("CAS Catalog", casParts),
                    new KeyValuePair<string, List<MtxItem>>("BUY Catalog", buyParts),
                    new KeyValuePair<string, List<MtxItem>>("BUILD Catalog", buildParts)
                };
                // Extra catalogs follow in the dictionary's enumeration order.
                if (otherParts != null)
                    catalogs.AddRange(otherParts);

                foreach (var catalog in catalogs)
                {
                    writer.WriteMessage(5, ToMessage(w =>
                    {
                        w.WriteMessage(1, catalog.Key);
                        w.WriteMessage(2, (uint)MtxCatalog.SECTION_VERSION);
                        w.WriteMessage(3, gameVersion.ToString());
                        // A null item list still writes the section, just with no items.
                        foreach (var item in catalog.Value ?? new List<MtxItem>())
                        {
                            w.WriteMessage(4, ToMessage(iw => AddItemProto(iw, item)));
                        }
                    }));
                }

                // Rewinding is required: after writing, the position is at the end, and CopyTo
                // would copy nothing.
                memory.Position = 0L;
                memory.CopyTo(stream);
            }
        }

        private void AddItemProto(ProtoWriter w, MtxItem item)
        {
            // Field numbers match protoItemFields. PackId and Reserved are widened to int so they
            // read back as Int32.
            w.WriteMessage(1, (int)item.PackId);
            w.WriteMessage(2, (int)item.Reserved);
            w.WriteMessage(3, item.RemapId);
            w.WriteMessage(4, item.CatalogGroupId);
            w.WriteMessage(5, item.NameKey.Key);
            w.WriteMessage(6, item.DescriptionKey.Key);
            // Null ObjectKeys writes no field 7, which the loader reads as no object keys.
            foreach (var key in item.ObjectKeys ?? new List<ResourceKeyInstanceFirst>())
            {
                w.WriteMessage(7, ToMessage(kw =>
                {
                    kw.WriteMessage(1, key.Type);
                    kw.WriteMessage(2, key.Group);
                    kw.WriteMessage(3, key.Instance);
                }));
            }
        }

        private static byte[] ToMessage(Action<ProtoWriter> write)
        {
            // Each nested message gets a fresh writer and stream. ToArray returns the whole buffer
            // regardless of position, so no rewind is needed.
            using (var memory = new MemoryStream())
            {
                write(new ProtoWriter(memory));
                return memory.ToArray();
            }
        }
    }
}
