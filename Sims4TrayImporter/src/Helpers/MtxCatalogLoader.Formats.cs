/*
 * Turns a saved catalog stream back into an MtxCatalog. It looks at the first byte and hands off
 * to a binary, a protocol buffer or a line-based JSON reader. Each reader rebuilds packs, sections
 * and items in the layout the writer produced. It resolves each item's pack through GetPackId and
 * files each section by its name through AddCollection. The binary and protocol buffer readers
 * also push their pack lists to the global table via UpdatePacks before reading items. A reader
 * that throws yields null rather than a partial catalog.
 */
using ProtoBuffer.Serialization;
using Sims4.Common;
using Sims4.Common.Enums;
using Sims4.GameData.Component.Keys;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Sims4TrayImporter.Helpers
{
    public sealed partial class MtxCatalogLoader
    {
        /// <summary>
        /// Reads the binary and JSON catalog forms written by MtxCatalogWriter: the table-based binary
        /// form (first byte 7), the protocol buffer form and the two JSON forms (first byte '{').
        /// Returns null when the data is none of them.
        /// </summary>
        public MtxCatalog Load(Stream stream)
        {
            // Every exception from the readers is swallowed by the empty catch and turns into
            // null. This includes Length on a non-seekable stream in the binary path and an
            // out-of-range table index.
            try
            {
                // ReadByte consumes the marker byte, so each reader starts at the second byte. On
                // an empty stream it returns -1, which matches no branch and gives null.
                int first = stream.ReadByte();
                if (first == MtxCatalog.CATALOG_VERSION)
                {
                    return LoadFromBinary(stream, first);
                }
                // The protocol buffer form opens with field 1 (the version) as a varint: 0x08.
                if (first == 0x08)
                {
                    // The consumed byte is written back so the proto reader sees the message from
                    // field 1's tag. That tag is field number 1 shifted left three bits with wire
                    // type 0: 1 << 3 | 0 = 8.
                    var data = new MemoryStream();
                    data.WriteByte((byte)first);
                    stream.CopyTo(data);
                    return LoadFromProto(data.ToArray());
                }
                if (first == '{')
                {
                    // The opening brace stays consumed here, since LoadFromJson only looks for
                    // section header and item lines after it.
                    return LoadFromJson(stream);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Layout (see MtxCatalogWriter.SaveBinary): version, 4 bytes app version, 4 bytes game
        /// version, the pack list, a reserved byte, then named catalogs up to the end of the data.
        /// </summary>
        private MtxCatalog LoadFromBinary(Stream stream, int version)
        {
            // With leaveOpen set to true, the caller's stream stays open after the reader is
            // disposed. ReadString expects BinaryReader's 7-bit encoded length prefix followed by
            // UTF-8 bytes.
            using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
            {
                reader.ReadBytes(8); // app version, game version
                var packs = new Dictionary<int, GamePackIDEx>();
                // The pack count is one byte, so at most 255 packs. Ids and orders are signed
                // bytes, and a repeated id replaces the earlier entry.
                int packCount = reader.ReadByte();
                for (int i = 0; i < packCount; i++)
                {
                    var name = reader.ReadString();
                    int id = reader.ReadSByte();
                    int order = reader.ReadSByte();
                    packs[id] = new GamePackIDEx(id, name, order);
                }
                UpdatePacks(packs.Values);
                reader.ReadByte(); // reserved

                var result = new MtxCatalog(version, 0, 0);
                // Sections have no count and run to the end of the data. This needs a seekable
                // stream for Position and Length; otherwise the exception reaches Load and becomes
                // null.
                while (stream.Position < stream.Length)
                {
                    var name = reader.ReadString();
                    short sectionVersion = reader.ReadByte();
                    var gameVersion = new Version(reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte()).ToString();
                    reader.ReadByte(); // reserved

                    // These are per-section type and group tables. Each object key below stores
                    // one-byte indexes into them instead of full 32-bit values, so only the first
                    // 256 entries of each can be addressed.
                    var types = new uint[reader.ReadInt32()];
                    for (int i = 0; i < types.Length; i++)
                        types[i] = reader.ReadUInt32();
                    var groups = new uint[reader.ReadInt32()];
                    for (int i = 0; i < groups.Length; i++)
                        groups[i] = reader.ReadUInt32();

                    int count = reader.ReadInt32();
                    var collection = new MtxItemCollection(name, sectionVersion, count, gameVersion);
                    for (int i = 0; i < count; i++)
                    {
                        // Reads must follow the written order: pack id, reserved, remap flag with
                        // optional remap id, group id, then name and description keys. The
                        // initializer runs after the constructor's ReadUInt64 and in textual
                        // order, so moving a line reorders the reads.
                        var packId = GetPackId(packs, reader.ReadSByte());
                        var reserved = reader.ReadInt16();
                        // A false flag means no remap id is stored, giving 0.
                        var remapId = reader.ReadBoolean() ? reader.ReadUInt32() : 0U;
                        var item = new MtxItem(packId, reserved, reader.ReadUInt64())
                        {
                            RemapId = remapId,
                            NameKey = new LocalizationKey(reader.ReadUInt32()),
                            DescriptionKey = new LocalizationKey(reader.ReadUInt32()),
                        };
                        int keyCount = reader.ReadInt32();
                        // With zero keys, ObjectKeys is left unassigned rather than set to an
                        // empty list.
                        if (keyCount > 0)
                        {
                            item.ObjectKeys = new List<ResourceKeyInstanceFirst>(keyCount);
                            for (int k = 0; k < keyCount; k++)
                            {
                                // Each key is an instance, a type index and a group index. For
                                // example, index bytes 0 and 2 pick types[0] and groups[2].
                                var instance = reader.ReadUInt64();
                                var type = types[reader.ReadByte()];
                                item.ObjectKeys.Add(new ResourceKeyInstanceFirst(instance, type, groups[reader.ReadByte()]));
                            }
                        }
                        collection.Items.Add(item);
                    }
                    AddCollection(result, collection);
                }
                // This form holds no group data, so a new MtxGroupCollection is assigned.
                result.CatalogGroups = new MtxGroupCollection();
                return result;
            }
        }

        /// <summary>
        /// These field numbers must match those SaveProto writes; at the top level only version,
        /// packs and catalogs are described.
        /// </summary>
        private static readonly ProtoFieldInfo[] protoCatalogFields =
        {
            new ProtoFieldInfo(1, ValueTypes.UInt32, "version"),
            new ProtoFieldInfo(4, ValueTypes.Message, "packs", LabelKinds.Repeated),
            new ProtoFieldInfo(5, ValueTypes.Message, "catalogs", LabelKinds.Repeated),
        };

        private static readonly ProtoFieldInfo[] protoPackFields =
        {
            new ProtoFieldInfo(1, ValueTypes.String, "name"),
            new ProtoFieldInfo(2, ValueTypes.Int32, "id"),
            new ProtoFieldInfo(3, ValueTypes.Int32, "order"),
        };

        private static readonly ProtoFieldInfo[] protoSectionFields =
        {
            new ProtoFieldInfo(1, ValueTypes.String, "name"),
            new ProtoFieldInfo(2, ValueTypes.UInt32, "version"),
            new ProtoFieldInfo(3, ValueTypes.String, "gameVersion"),
            new ProtoFieldInfo(4, ValueTypes.Message, "items", LabelKinds.Repeated),
        };

        /// <summary>
        /// Field 4 is the catalog group id passed to the MtxItem constructor; field 7 repeats once
        /// per object key.
        /// </summary>
        private static readonly ProtoFieldInfo[] protoItemFields =
        {
            new ProtoFieldInfo(1, ValueTypes.Int32, "packId"),
            new ProtoFieldInfo(2, ValueTypes.Int32, "reserved"),
            new ProtoFieldInfo(3, ValueTypes.UInt32, "remapId"),
            new ProtoFieldInfo(4, ValueTypes.UInt64, "groupId"),
            new ProtoFieldInfo(5, ValueTypes.UInt32, "name"),
            new ProtoFieldInfo(6, ValueTypes.UInt32, "desc"),
            new ProtoFieldInfo(7, ValueTypes.Message, "objects", LabelKinds.Repeated),
        };

        /// <summary>
        /// Key fields come as type, group, instance, while ResourceKeyInstanceFirst takes the
        /// instance first, so the reader reorders them.
        /// </summary>
        private static readonly ProtoFieldInfo[] protoKeyFields =
        {
            new ProtoFieldInfo(1, ValueTypes.UInt32, "type"),
            new ProtoFieldInfo(2, ValueTypes.UInt32, "group"),
            new ProtoFieldInfo(3, ValueTypes.UInt64, "instance"),
        };

        /// <summary>
        /// Reads the protocol buffer form (see MtxCatalogWriter.SaveProto).
        /// </summary>
        private MtxCatalog LoadFromProto(byte[] data)
        {
            var fields = ProtoReader.ReadAllMessages(data, protoCatalogFields);
            // Field 1 is unboxed as uint before the int conversion. Without a field 1,
            // FirstOrDefault gives 0.
            var version = fields.Where(k => k.number == 1).Select(k => (int)(uint)k.value).FirstOrDefault();
            var packs = new Dictionary<int, GamePackIDEx>();
            foreach (var pack in fields.Where(k => k.number == 4))
            {
                var values = ProtoReader.ReadAllMessages((byte[])pack.value, protoPackFields);
                // A missing id or order becomes -1, and for a repeated id the last pack read is
                // kept.
                int id = Get(values, 2, -1);
                packs[id] = new GamePackIDEx(id, Get<string>(values, 1, null), Get(values, 3, -1));
            }
            UpdatePacks(packs.Values);

            var result = new MtxCatalog(version, 0, 0);
            foreach (var section in fields.Where(k => k.number == 5))
            {
                var values = ProtoReader.ReadAllMessages((byte[])section.value, protoSectionFields);
                var items = values.Where(k => k.number == 4).ToArray();
                var collection = new MtxItemCollection(Get<string>(values, 1, null), (short)Get(values, 2, 0U), items.Length, Get(values, 3, "0.0.0.0"));
                foreach (var entry in items)
                {
                    var itemValues = ProtoReader.ReadAllMessages((byte[])entry.value, protoItemFields);
                    // Each default's literal type fixes T in Get: 0 reads Int32 fields, 0U UInt32
                    // and 0UL UInt64. A literal whose type differs from the field's stored value
                    // returns the default instead.
                    var item = new MtxItem(GetPackId(packs, Get(itemValues, 1, 0)), (short)Get(itemValues, 2, 0), Get(itemValues, 4, 0UL))
                    {
                        RemapId = Get(itemValues, 3, 0U),
                        NameKey = new LocalizationKey(Get(itemValues, 5, 0U)),
                        DescriptionKey = new LocalizationKey(Get(itemValues, 6, 0U)),
                    };
                    foreach (var key in itemValues.Where(k => k.number == 7))
                    {
                        var keyValues = ProtoReader.ReadAllMessages((byte[])key.value, protoKeyFields);
                        // The key list is created only on the first key, so items without objects
                        // keep ObjectKeys unassigned, as in the binary form.
                        if (item.ObjectKeys == null)
                            item.ObjectKeys = new List<ResourceKeyInstanceFirst>();
                        item.ObjectKeys.Add(new ResourceKeyInstanceFirst(Get(keyValues, 3, 0UL), Get(keyValues, 1, 0U), Get(keyValues, 2, 0U)));
                    }
                    collection.Items.Add(item);
                }
                AddCollection(result, collection);
            }
            result.CatalogGroups = new MtxGroupCollection();
            return result;
        }

        /// <summary>
        /// Reads the JSON forms line by line as MtxCatalogWriter lays them out (see SaveJSON and
        /// SaveJSONMini): a section opens with a "NAME Catalog": { (Json) or "NAME":[ (Json
        /// (Minimal)) line, and each following line starting with '{' is one item (Json) or one
        /// pack's list of ids (Json (Minimal), no object keys). Numbers are decimal or 0x hex,
        /// versions unquoted, and every value ends with a comma.
        /// </summary>
        private MtxCatalog LoadFromJson(Stream stream)
        {
            // The JSON form carries no catalog version, so CATALOG_VERSION is used. Since packs
            // stays empty, GetPackId builds every non-zero pack from its id alone.
            var result = new MtxCatalog(MtxCatalog.CATALOG_VERSION, 0, 0);
            var packs = new Dictionary<int, GamePackIDEx>();
            MtxItemCollection collection = null;
            // The reader uses ASCII with no encoding detection, and leaveOpen set to true keeps
            // the caller's stream usable after disposal.
            using (var reader = new StreamReader(stream, Encoding.ASCII, false, 4096, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // A header is a line holding only a quoted name, a colon, an optional space
                    // and an opening bracket or brace. Headers named "CatalogIndex", "Catalog" and
                    // "Items" are skipped.
                    var header = Regex.Match(line, "^\\s*\"([^\"]+)\": ?[\\[{]$");
                    var name = header.Groups[1].Value;
                    if (header.Success && name != "CatalogIndex" && name != "Catalog" && name != "Items")
                    {
                        // Names without the suffix get it, so "CAS" becomes "CAS Catalog" and
                        // AddCollection files it as CreateASim.
                        collection = new MtxItemCollection(name.EndsWith(" Catalog") ? name : name + " Catalog", MtxCatalog.SECTION_VERSION, 0, "0.0.0.0");
                        AddCollection(result, collection);
                        continue;
                    }
                    if (collection == null)
                        continue; // the catalog header

                    // These values reset on every line, so nothing carries over from one item line
                    // to the next.
                    int packId = 0;
                    short reserved = 0;
                    uint remapId = 0, nameKey = 0, desc = 0, type = 0, group = 0;
                    var ids = new List<ulong>();
                    var keys = new List<ResourceKeyInstanceFirst>();
                    // An id list ("Items") has no braces, so the "Objects" list is not taken whole
                    // and its T, G and I values are read in turn.
                    foreach (Match field in Regex.Matches(line, "\"(\\w+)\": (\\[[^\\[\\]{}]*\\]|\"[^\"]*\"|[-\\w.]+)"))
                    {
                        // A value is one of three things: a bracketed list with no nested brackets
                        // or braces, a quoted string, or a bare token of word characters, dashes
                        // and dots. Bare tokens cover forms like 0x1F or 1.2.3.4.
                        var value = field.Groups[2].Value;
                        switch (field.Groups[1].Value)
                        {
                            // The last GameVersion seen in a section overwrites the collection's
                            // value.
                            case "GameVersion": collection.GameVersion = value; break;
                            case "PackId": packId = int.Parse(value); break;
                            case "Reserved": reserved = short.Parse(value); break;
                            case "RemapId": remapId = ParseUInt32(value); break;
                            case "GroupId": ids.Add(ParseUInt64(value)); break;
                            // Only tokens starting with 0x are taken, so ids in an Items list must
                            // be hex; for example, [0x10, 0x20] yields two ids.
                            case "Items": ids.AddRange(Regex.Matches(value, "0x\\w+").Cast<Match>().Select(k => ParseUInt64(k.Value))); break;
                            case "Name": nameKey = ParseUInt32(value); break;
                            case "Desc": desc = ParseUInt32(value); break;
                            case "T": type = ParseUInt32(value); break;
                            case "G": group = ParseUInt32(value); break;
                            case "I": keys.Add(new ResourceKeyInstanceFirst(ParseUInt64(value), type, group)); break;
                        }
                    }
                    // One item is added per id. A JSON item line gives one, an Items line gives
                    // one per listed id, and a line with neither adds nothing. Items from the same
                    // line share one keys list.
                    foreach (var id in ids)
                    {
                        collection.Items.Add(new MtxItem(GetPackId(packs, packId), reserved, id)
                        {
                            RemapId = remapId,
                            NameKey = new LocalizationKey(nameKey),
                            DescriptionKey = new LocalizationKey(desc),
                            ObjectKeys = keys.Count > 0 ? keys : null,
                        });
                    }
                }
            }
            result.CatalogGroups = new MtxGroupCollection();
            return result;
        }

        /// <summary>
        /// Returns the first field with that number, or the default when the field is absent or its
        /// boxed value is not a T.
        /// </summary>
        private static T Get<T>(ProtoFieldResult[] values, int number, T defaultValue)
        {
            var field = values.FirstOrDefault(k => k.number == number);
            return field != null && field.value is T value ? value : defaultValue;
        }

        /// <summary>
        /// Pack 0 is the base game; other ids come from the file's own pack list, else from the
        /// known packs.
        /// </summary>
        private static GamePackIDEx GetPackId(Dictionary<int, GamePackIDEx> packs, int id)
        {
            if (id == 0)
                return new GamePackIDEx(default(GamePackID));
            // An id missing from the file's list becomes a GamePackIDEx built from the id alone.
            return packs.TryGetValue(id, out var pack) ? pack : new GamePackIDEx(id);
        }

        /// <summary>
        /// As in the text form, packs with a positive id are pushed to the global pack table;
        /// failures there are ignored.
        /// </summary>
        private static void UpdatePacks(IEnumerable<GamePackIDEx> packs)
        {
            try
            {
                Pack.Update(packs.Where(k => (int)k > 0).ToArray());
            }
            catch { }
        }

        /// <summary>
        /// Puts a catalog read by name where the text loader puts its sections: CAS, BUY, BUILD,
        /// and any other catalog into Others.
        /// </summary>
        private static void AddCollection(MtxCatalog catalog, MtxItemCollection collection)
        {
            // Names are compared upper-cased, and a null name counts as empty and so goes to
            // Others. A repeated CAS, BUY or BUILD section replaces the earlier one, while other
            // names are all kept, duplicates included.
            switch ((collection.Name ?? "").ToUpperInvariant())
            {
                case "CAS CATALOG":
                    catalog.CreateASim = collection;
                    break;
                case "BUY CATALOG":
                    catalog.BuyMode = collection;
                    break;
                case "BUILD CATALOG":
                    catalog.BuildMode = collection;
                    break;
                default:
                    if (catalog.Others == null)
                        catalog.Others = new List<MtxItemCollection>();
                    catalog.Others.Add(collection);
                    break;
            }
        }
    }
}
