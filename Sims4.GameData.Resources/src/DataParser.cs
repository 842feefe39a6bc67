using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sims4.GameData.Component.Keys;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// Value type of a column or of a table without schema, as stored in the resource.
    /// String8 is the localization key (a 32-bit string table hash); WChar is one 8-bit character,
    /// strings are runs of WChar rows ended by NUL.
    /// </summary>
    public enum DataType : uint
    {
        Boolean = 0,
        WChar = 1,
        Int8 = 2,
        UInt8 = 3,
        Int16 = 4,
        UInt16 = 5,
        Int32 = 6,
        UInt32 = 7,
        Int64 = 8,
        UInt64 = 9,
        Float = 10,
        String = 11,
        HashedString = 12,
        TableReference = 13,
        Vector = 14,
        Float2 = 15,
        Float3 = 16,
        Float4 = 17,
        TableSetReference = 18,
        ResourceKey = 19,
        String8 = 20,
        Undefined = 21,
    }

    public sealed class SchemaColumn
    {
        public string Name { get; internal set; }
        public DataType DataType { get; internal set; }
        /// <summary>Position of the value inside a row.</summary>
        public uint Offset { get; internal set; }
    }

    public sealed class Schema
    {
        public string Name { get; internal set; }
        /// <summary>Size of one row of this schema in bytes.</summary>
        public uint SchemaSize { get; internal set; }
        public SchemaColumn[] Columns { get; internal set; }
        public uint NumColumns { get { return (uint)Columns.Length; } }
    }

    public sealed class TableInfo
    {
        public string Name { get; internal set; }
        /// <summary>Null for tables of plain values (DataType then tells their type).</summary>
        public Schema Schema { get; internal set; }
        public DataType DataType { get; internal set; }
        public uint RowSize { get; internal set; }
        /// <summary>Absolute position of the first row in the resource.</summary>
        public int RowOffset { get; internal set; }
        public uint RowCount { get; internal set; }
    }

    /// <summary>
    /// The rows of one table. Each row is keyed by its absolute position; its value is an object[]
    /// with one cell per schema column, or a single cell for tables without schema.
    /// </summary>
    public sealed class TableData
    {
        public KeyValuePair<int, object>[] Row { get; internal set; }
    }

    /// <summary>
    /// Reads a SimData resource (type 0x545AC67A, magic "DATA"): header, table list, schema list
    /// with their columns, row data and the name string table. Every offset in the file is
    /// relative to the position of the field that holds it; 0x80000000 is the null offset.
    /// </summary>
    public sealed class DataParser
    {
        private const uint Magic = 0x41544144; // "DATA"
        private const int NullOffset = unchecked((int)0x80000000);

        public TableInfo[] Tables { get; private set; }
        public TableData[] TableData { get; private set; }
        public Schema[] Schemas { get; private set; }

        /// <summary>
        /// A cell that points at other rows. DataOffset is relative to the start of the cell's
        /// row (to the table's first row for tables without schema), so adding RowOffset and the
        /// row's position gives the absolute target. A null reference keeps the high bit set.
        /// </summary>
        public interface IReference
        {
            int DataOffset { get; }
        }

        /// <summary>Points at the first WChar row of a NUL-terminated string.</summary>
        public sealed class StringReference : IReference
        {
            public int DataOffset { get; internal set; }
        }

        /// <summary>Points at one row (an object) of another table.</summary>
        public sealed class IndirectReference : IReference
        {
            public int DataOffset { get; internal set; }
        }

        /// <summary>Points at Count consecutive rows.</summary>
        public sealed class VectorReference : IReference
        {
            public int DataOffset { get; internal set; }
            public uint Count { get; internal set; }
        }

        public struct TableSetReference
        {
            public ulong Value;
        }

        public static DataParser Open(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            ms.Position = 0;
            using (var r = new BinaryReader(ms, Encoding.ASCII))
            {
                var parser = new DataParser();
                parser.Parse(r);
                return parser;
            }
        }

        private void Parse(BinaryReader r)
        {
            if (r.ReadUInt32() != Magic)
                throw new InvalidDataException("Not a DATA resource.");
            r.ReadUInt32(); // version
            var tablePos = ReadOffset(r);
            var tableCount = r.ReadInt32();
            var schemaPos = ReadOffset(r);
            var schemaCount = r.ReadInt32();

            var schemaAt = new Dictionary<int, Schema>();
            Schemas = new Schema[schemaCount];
            r.BaseStream.Position = schemaPos;
            for (var i = 0; i < schemaCount; i++)
            {
                var pos = (int)r.BaseStream.Position;
                var schema = new Schema { Name = ReadName(r, ReadOffset(r)) };
                r.ReadUInt32(); // name hash
                r.ReadUInt32(); // schema hash
                schema.SchemaSize = r.ReadUInt32();
                var columnPos = ReadOffset(r);
                var columnCount = r.ReadUInt32();
                var next = r.BaseStream.Position;

                schema.Columns = new SchemaColumn[columnCount];
                r.BaseStream.Position = columnPos;
                for (var c = 0; c < columnCount; c++)
                {
                    var column = new SchemaColumn { Name = ReadName(r, ReadOffset(r)) };
                    r.ReadUInt32(); // name hash
                    column.DataType = (DataType)r.ReadUInt16();
                    r.ReadUInt16(); // flags
                    column.Offset = r.ReadUInt32();
                    ReadOffset(r); // schema of the column's objects
                    schema.Columns[c] = column;
                }
                // Columns normally follow their schema header; the next schema comes after them.
                if (columnPos == next) next = r.BaseStream.Position;
                r.BaseStream.Position = next;

                schemaAt[pos] = schema;
                Schemas[i] = schema;
            }

            Tables = new TableInfo[tableCount];
            r.BaseStream.Position = tablePos;
            for (var i = 0; i < tableCount; i++)
            {
                var table = new TableInfo { Name = ReadName(r, ReadOffset(r)) };
                r.ReadUInt32(); // name hash
                var schemaOffset = ReadOffset(r);
                table.Schema = schemaOffset == NullOffset ? null : schemaAt[schemaOffset];
                table.DataType = (DataType)r.ReadUInt32();
                table.RowSize = r.ReadUInt32();
                table.RowOffset = ReadOffset(r);
                table.RowCount = r.ReadUInt32();
                Tables[i] = table;
            }

            TableData = new TableData[tableCount];
            for (var i = 0; i < tableCount; i++)
            {
                var table = Tables[i];
                var rows = new KeyValuePair<int, object>[table.RowCount];
                for (var k = 0; k < rows.Length; k++)
                {
                    var rowPos = table.RowOffset + (int)table.RowSize * k;
                    object[] cells;
                    if (table.Schema != null)
                    {
                        cells = new object[table.Schema.Columns.Length];
                        for (var c = 0; c < cells.Length; c++)
                        {
                            var column = table.Schema.Columns[c];
                            r.BaseStream.Position = rowPos + column.Offset;
                            cells[c] = ReadValue(r, column.DataType, rowPos);
                        }
                    }
                    else
                    {
                        r.BaseStream.Position = rowPos;
                        cells = new[] { ReadValue(r, table.DataType, table.RowOffset) };
                    }
                    rows[k] = new KeyValuePair<int, object>(rowPos, cells);
                }
                TableData[i] = new TableData { Row = rows };
            }
        }

        private static object ReadValue(BinaryReader r, DataType type, int rowBase)
        {
            switch (type)
            {
                case DataType.Boolean: return r.ReadByte() != 0;
                case DataType.WChar: return (char)r.ReadByte();
                case DataType.Int8: return r.ReadSByte();
                case DataType.UInt8: return r.ReadByte();
                case DataType.Int16: return r.ReadInt16();
                case DataType.UInt16: return r.ReadUInt16();
                case DataType.Int32: return r.ReadInt32();
                case DataType.UInt32: return r.ReadUInt32();
                case DataType.Int64: return r.ReadInt64();
                case DataType.UInt64: return r.ReadUInt64();
                case DataType.Float: return r.ReadSingle();
                case DataType.String:
                case DataType.HashedString:
                    return new StringReference { DataOffset = ReadReference(r, rowBase) };
                case DataType.TableReference:
                    return new IndirectReference { DataOffset = ReadReference(r, rowBase) };
                case DataType.Vector:
                    return new VectorReference { DataOffset = ReadReference(r, rowBase), Count = r.ReadUInt32() };
                case DataType.Float2: return new[] { r.ReadSingle(), r.ReadSingle() };
                case DataType.Float3: return new[] { r.ReadSingle(), r.ReadSingle(), r.ReadSingle() };
                case DataType.Float4: return new[] { r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle() };
                case DataType.TableSetReference: return new TableSetReference { Value = r.ReadUInt64() };
                case DataType.ResourceKey: return new ResourceKeyInstanceFirst(r.ReadUInt64(), r.ReadUInt32(), r.ReadUInt32());
                case DataType.String8: return new LocalizationKey(r.ReadUInt32());
                default: return null;
            }
        }

        /// <summary>Absolute position of a field-relative offset, or NullOffset.</summary>
        private static int ReadOffset(BinaryReader r)
        {
            var pos = (int)r.BaseStream.Position;
            var value = r.ReadInt32();
            return value == NullOffset ? NullOffset : pos + value;
        }

        private static int ReadReference(BinaryReader r, int rowBase)
        {
            var target = ReadOffset(r);
            return target == NullOffset ? NullOffset : target - rowBase;
        }

        private static string ReadName(BinaryReader r, int position)
        {
            if (position == NullOffset) return null;
            var back = r.BaseStream.Position;
            r.BaseStream.Position = position;
            var bytes = new List<byte>();
            for (var b = r.ReadByte(); b != 0; b = r.ReadByte()) bytes.Add(b);
            r.BaseStream.Position = back;
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
