// The game's stand-in (part of stubs/SampleGame): byte layouts of the game resources and tray bodies
// for which the project has readers but no writers. Each follows the reader named in its comment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SampleGame
{
    internal static class Formats
    {
        static byte[] Bytes(Action<BinaryWriter> write)
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms, Encoding.UTF8, true)) write(w);
            return ms.ToArray();
        }

        /// <summary>STBL v5 (StringTable): "STBL", u16 5, u8 0, u64 count, 2 reserved, u32 size, then u32 key, u8 flags, u16 length, UTF-8.</summary>
        public static byte[] StringTable(IEnumerable<KeyValuePair<uint, string>> entries) => Bytes(w =>
        {
            var list = entries.ToList();
            w.Write(Encoding.ASCII.GetBytes("STBL"));
            w.Write((ushort)5); w.Write((byte)0); w.Write((ulong)list.Count); w.Write((ushort)0);
            w.Write((uint)list.Sum(e => Encoding.UTF8.GetByteCount(e.Value) + 1));
            foreach (var e in list)
            {
                var b = Encoding.UTF8.GetBytes(e.Value);
                w.Write(e.Key); w.Write((byte)0); w.Write((ushort)b.Length); w.Write(b);
            }
        });

        /// <summary>CAS part v43 (PartDataResource): header fields up to the swatch colours, then the key table (instance, group, type).</summary>
        public static byte[] CasPart(string name, uint catalogGroup, uint titleKey, int bodyType, short packId, params (uint type, ulong instance)[] keys) => Bytes(w =>
        {
            var nameBytes = Encoding.BigEndianUnicode.GetBytes(name);
            w.Write(43u); w.Write(0u); w.Write(0u);
            w.Write((byte)nameBytes.Length); w.Write(nameBytes);
            w.Write(1f); w.Write((ushort)0); w.Write(catalogGroup); w.Write(0u);
            w.Write((byte)0); w.Write((byte)0); w.Write(0UL); w.Write(0UL); w.Write(0UL);
            w.Write(0u); // tags
            w.Write(0u); w.Write(titleKey); w.Write(0u); w.Write(0u);
            w.Write((byte)0); w.Write(bodyType); w.Write(0); w.Write(0x3030u); w.Write(1u); // body type, sub type, YA/adult male+female, human
            w.Write(packId); w.Write((byte)0); w.Write(new byte[9]);
            w.Write((byte)1); w.Write(0xFF8899AAu);
            var keyTableAt = (uint)w.BaseStream.Position;
            w.Write((byte)keys.Length);
            foreach (var k in keys) { w.Write(k.instance); w.Write(0u); w.Write(k.type); }
            w.Seek(4, SeekOrigin.Begin); w.Write(keyTableAt - 8);
        });

        /// <summary>Object definition (ObjectDef): u16 version, u32 table offset, property data, then u16 count and (id, absolute offset) pairs.</summary>
        public static byte[] ObjectDefinition(string name, ulong tuningId, (uint type, ulong instance) model) => Bytes(w =>
        {
            var table = new List<(uint id, uint at)>();
            w.Write((ushort)2); w.Write(0u);
            void Name(uint id, string s) { table.Add((id, (uint)w.BaseStream.Position)); w.Write(s.Length); w.Write(Encoding.ASCII.GetBytes(s)); }
            Name(0xE7F07786, name);
            Name(0x790FA4BC, "object_" + name.Replace(' ', '_'));
            table.Add((0xB994039B, (uint)w.BaseStream.Position)); w.Write(tuningId);
            table.Add((0x8D20ACC6, (uint)w.BaseStream.Position)); w.Write(4);
            w.Write((uint)(model.instance >> 32)); w.Write((uint)model.instance); w.Write(model.type); w.Write(0u);
            table.Add((0xE4F4FAA4, (uint)w.BaseStream.Position)); w.Write(120u);
            var tableAt = (uint)w.BaseStream.Position;
            w.Write((ushort)table.Count);
            foreach (var (id, at) in table) { w.Write(id); w.Write(at); }
            w.Seek(2, SeekOrigin.Begin); w.Write(tableAt);
        });

        /// <summary>Catalog resource header (CTProductBaseResource): u32 version, then the CTProduct v11 block.</summary>
        static void CatalogProduct(BinaryWriter w, uint version, uint nameKey, short packId)
        {
            w.Write(version); w.Write(11u); w.Write(nameKey); w.Write(0u); w.Write(120u); w.Write(0UL); w.Write(0u);
            w.Write((byte)0); w.Write(packId); w.Write((byte)0); w.Write(new byte[9]);
            w.Write(0u); w.Write(0u); w.Write(0u); w.Write(0u); w.Write((ushort)0); w.Write(0UL);
        }

        /// <summary>AuralMaterials v1 (CTProductObjectResource): u32 version, three u32 materials.</summary>
        static void AuralMaterials(BinaryWriter w) { w.Write(1u); w.Write(0u); w.Write(0u); w.Write(0u); }

        /// <summary>
        /// Object catalog v25 (CTProductObjectResource): aural materials, aural properties v5 (quality, ambient
        /// object, no secondary objects, trailing byte), five u32s, slot type set, deco size, catalog group, state usage,
        /// swatch colours, fence height, stackable and depreciate flags, one fallback key.
        /// </summary>
        public static byte[] CatalogObject(uint nameKey, short packId, ulong catalogGroup) => Bytes(w =>
        {
            CatalogProduct(w, 0x19, nameKey, packId);
            AuralMaterials(w); w.Write(5u); w.Write(0u); w.Write(0u); w.Write((byte)0); w.Write((byte)0);
            w.Write(0u); w.Write(0u); w.Write(0u); w.Write(0u); w.Write(0u); w.Write(0UL); w.Write((byte)0);
            w.Write(catalogGroup); w.Write((byte)0);
            w.Write((byte)1); w.Write(0xFF8899AAu);
            w.Write(0u); w.Write((byte)0); w.Write((byte)1); w.Write(new byte[16]);
        });

        /// <summary>
        /// Floor pattern v6 (CTProductFloorPatternResource: aural materials first) or wall pattern
        /// (CTProductWallPatternResource): u32 count of material keys (none), swatch colours, u32, catalog group.
        /// </summary>
        public static byte[] CatalogPattern(bool floor, uint nameKey, short packId, ulong catalogGroup) => Bytes(w =>
        {
            CatalogProduct(w, 6, nameKey, packId);
            if (floor) AuralMaterials(w);
            w.Write(0u); w.Write((byte)1); w.Write(0xFF8899AAu); w.Write(0u); w.Write(catalogGroup);
        });

        /// <summary>A one-colour DXT1 DDS image (DDSFile).</summary>
        public static byte[] Dds(int size, ushort rgb565) => Bytes(w =>
        {
            int blocks = size / 4 * (size / 4);
            w.Write(Encoding.ASCII.GetBytes("DDS ")); w.Write(124); w.Write(0x81007);
            w.Write(size); w.Write(size); w.Write(blocks * 8); w.Write(0); w.Write(1);
            w.Write(new byte[44]);
            w.Write(32); w.Write(4); w.Write(Encoding.ASCII.GetBytes("DXT1")); w.Write(new byte[20]);
            w.Write(0x1000); w.Write(new byte[16]);
            // Every block carries the given RGB565 value as its first colour and a zero index
            // word, so by the DXT1 rule each texel takes that first colour and the whole picture
            // is one flat colour. Only one mip level is stored, matching the mip count of 1 in the
            // header, whereas DDS images may carry a full chain of smaller levels.
            for (int i = 0; i < blocks; i++) { w.Write(rgb565); w.Write((ushort)0); w.Write(0u); }
        });

        /// <summary>LDNB block (BlueprintArchitecture): 40-byte header, counts (i64), ids (u64 id, i32 index), offsets (24-bit BE), table data.</summary>
        public static byte[] Ldnb(params (ulong id, byte[] data)[] tables) => Bytes(w =>
        {
            int n = tables.Length, countsAt = 40, idsAt = countsAt + 8 * n, offsetsAt = idsAt + 12 * n, headerSize = offsetsAt + 3 * (n + 1);
            w.Write("LDNB".ToCharArray());
            foreach (var v in new[] { 1, 0, 0, n, countsAt, offsetsAt, headerSize, n, idsAt }) w.Write(v);
            foreach (var t in tables) w.Write(1L);
            for (int i = 0; i < n; i++) { w.Write(tables[i].id); w.Write(i); }
            int offset = 0;
            for (int i = 0; i <= n; offset += i < n ? tables[i].data.Length : 0, i++) w.Write(new[] { (byte)(offset >> 16), (byte)(offset >> 8), (byte)offset });
            foreach (var t in tables) w.Write(t.data);
        });

        public static byte[] Key(uint type, ulong instance) => Bytes(w => { w.Write(type); w.Write(0u); w.Write(instance); });

        /// <summary>Room body v14 (RoomData/RoomArchitecture): empty unlock list, unk2, unk3, object list, flag 0, minimal architecture.</summary>
        public static byte[] RoomBody(byte[] objects) => Bytes(w =>
        {
            w.Write(14u); w.Write(0); w.Write(0u); w.Write(1f);
            w.Write(objects.Length); w.Write(objects);
            w.Write(0);
            w.Write(0); w.Write(0u); w.Write(new byte[3 * 24]);
        });
    }

    /// <summary>
    /// SimData ("DATA", DataParser): header, table list, schemas with their columns, rows, a
    /// character table holding the strings, and the names. Offsets are relative to their own field.
    /// Cells: int (Int32), Loc (String8), string (String), Ref (TableReference), Vec (Vector),
    /// ResKey (ResourceKey).
    /// </summary>
    internal sealed class SimDataWriter
    {
        public struct Loc { public uint Key; public Loc(uint key) { Key = key; } }
        public struct ResKey { public uint Type; public ulong Instance; public ResKey(uint type, ulong instance) { Type = type; Instance = instance; } }
        public struct Ref { public Table Table; public int Row; public Ref(Table t, int row) { Table = t; Row = row; } }
        public struct Vec { public Table Table; public int First, Count; public Vec(Table t, int first, int count) { Table = t; First = first; Count = count; } }

        public sealed class Table
        {
            public string Name, SchemaName;
            public string[] Columns;
            public uint DataType = 0;
            public readonly List<object[]> Rows = new List<object[]>();
            internal int At, RowSize;
            internal uint[] Types;
            internal int[] Offsets;
        }

        const int Null = unchecked((int)0x80000000);
        readonly List<Table> tables = new List<Table>();

        public Table Add(string name, string schemaName, params string[] columns)
        {
            var t = new Table { Name = name, SchemaName = schemaName, Columns = columns };
            tables.Add(t);
            return t;
        }

        static (uint type, int size) TypeOf(object cell)
        {
            switch (cell)
            {
                case int _: return (6, 4);
                case bool _: return (0, 1);
                case Loc _: return (20, 4);
                case string _: return (11, 4);
                case Ref _: return (13, 4);
                case Vec _: return (14, 8);
                case ResKey _: return (19, 16);
                // Only these seven kinds of cell can be written. The SimData format itself has
                // more data types, such as floats and 64-bit integers, but here any other cell
                // value, or a null cell, throws NotSupportedException.
                default: throw new NotSupportedException(cell?.GetType().Name);
            }
        }

        public byte[] ToArray()
        {
            var chars = new Table { Name = null, DataType = 1, RowSize = 1 };
            var strings = new Dictionary<string, int>();
            var text = new StringBuilder();
            foreach (var s in tables.SelectMany(t => t.Rows).SelectMany(r => r).OfType<string>().Where(s => !strings.ContainsKey(s)))
            {
                strings[s] = text.Length;
                text.Append(s).Append('\0');
            }
            var all = tables.Concat(new[] { chars }).ToList();
            var schemas = tables.Where(t => t.SchemaName != null).ToList();
            foreach (var t in tables)
            {
                var first = t.Rows[0];
                t.Types = first.Select(c => TypeOf(c).type).ToArray();
                if (t.SchemaName == null) { t.DataType = t.Types[0]; t.RowSize = TypeOf(first[0]).size; continue; }
                t.Offsets = new int[first.Length];
                for (int c = 0, o = 0; c < first.Length; o += TypeOf(first[c]).size, c++) { t.Offsets[c] = o; t.RowSize = (o + TypeOf(first[c]).size + 3) & ~3; }
            }

            int pos = 24 + 28 * all.Count;
            var schemaAt = new Dictionary<Table, int>();
            foreach (var s in schemas) { schemaAt[s] = pos; pos += 24 + 20 * s.Columns.Length; }
            foreach (var t in tables) { t.At = pos; pos += t.RowSize * t.Rows.Count; }
            chars.At = pos; pos += text.Length;
            var names = new StringBuilder();
            var nameAt = new Dictionary<string, int>();
            int NameAt(string n) { if (n == null) return Null; if (!nameAt.TryGetValue(n, out var at)) { nameAt[n] = at = pos + names.Length; names.Append(n).Append('\0'); } return at; }

            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            void Rel(int target) => w.Write(target == Null ? Null : target - (int)ms.Position);
            w.Write(Encoding.ASCII.GetBytes("DATA")); w.Write(0x100u);
            Rel(24); w.Write(all.Count); Rel(schemas.Count > 0 ? schemaAt[schemas[0]] : Null); w.Write(schemas.Count);
            foreach (var t in all)
            {
                var rows = t == chars ? text.Length : t.Rows.Count;
                Rel(NameAt(t.Name)); w.Write(0u); Rel(t.SchemaName != null ? schemaAt[t] : Null);
                w.Write(t.SchemaName != null ? 13u : t.DataType); w.Write((uint)t.RowSize); Rel(t.At); w.Write((uint)rows);
            }
            foreach (var s in schemas)
            {
                Rel(NameAt(s.SchemaName)); w.Write(0u); w.Write(0u); w.Write((uint)s.RowSize); Rel((int)ms.Position + 8); w.Write((uint)s.Columns.Length);
                for (int c = 0; c < s.Columns.Length; c++)
                {
                    var target = s.Rows[0][c] is Ref r ? r.Table : s.Rows[0][c] is Vec v ? v.Table : null;
                    Rel(NameAt(s.Columns[c])); w.Write(0u); w.Write((ushort)s.Types[c]); w.Write((ushort)0); w.Write((uint)s.Offsets[c]);
                    Rel(target?.SchemaName != null ? schemaAt[target] : Null);
                }
            }
            foreach (var t in tables)
                for (int k = 0; k < t.Rows.Count; k++)
                {
                    var rowAt = t.At + t.RowSize * k;
                    for (int c = 0; c < t.Rows[k].Length; c++)
                    {
                        ms.Position = rowAt + (t.Offsets?[c] ?? 0);
                        switch (t.Rows[k][c])
                        {
                            case int i: w.Write(i); break;
                            case bool b: w.Write(b); break;
                            case Loc l: w.Write(l.Key); break;
                            case string s: Rel(chars.At + strings[s]); break;
                            case Ref r: Rel(r.Table.At + r.Table.RowSize * r.Row); break;
                            case Vec v: Rel(v.Count == 0 ? Null : v.Table.At + v.Table.RowSize * v.First); w.Write((uint)v.Count); break;
                            // A resource key cell is written as instance, then type, then a group
                            // that is always zero, so keys in this sample cannot name a resource
                            // outside group 0.
                            case ResKey key: w.Write(key.Instance); w.Write(key.Type); w.Write(0u); break;
                        }
                    }
                    ms.Position = rowAt + t.RowSize;
                }
            ms.Position = chars.At;
            w.Write(Encoding.ASCII.GetBytes(text.ToString()));
            w.Write(Encoding.ASCII.GetBytes(names.ToString()));
            return ms.ToArray();
        }
    }
}
