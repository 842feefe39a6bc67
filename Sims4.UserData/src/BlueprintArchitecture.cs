/*
 * Reads a binary record made of optional metadata followed by an LDNB block. The metadata is a
 * version, 64-bit object fallback pairs and embedded images. The LDNB block opens with a 40-byte
 * header that locates three tables: a counts table, an id table and a table of 3-byte offsets.
 * BlueprintArchitecture.Parse reads as much metadata as bpversion allows, then LDNBModel.Parse
 * reads the header, and CreateDictionary turns the three tables into TableEntry records holding
 * each table's absolute start and end. CommonTableData decodes a table only when its TableNN
 * property is first read: it finds the table's id in a fixed list and passes the byte range to
 * that model's ITableModel.Parse. UpdateMessage works the other way round: it serializes one
 * model, splices the bytes into a new array, shifts the affected offsets and rebuilds the entries,
 * using a static reflection scan of TableModelInfoAttribute to map model types to ids and
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DRASANEX.Sims4.Network.LotTemplatePB;
using DRASANEX.Sims4.Network.Restaurant;
using Sims4.GameData.Component.Keys;
using ProtoBuffer;

namespace Sims4.UserData
{
    public partial class BlueprintArchitecture
    {
        #region ArchitectureMetaData

        /// <summary>
        /// Holds what BlueprintArchitecture.Parse reads before the LDNB block: a version, the
        /// object fallback pairs and, depending on bpversion and the data, the embedded image list.
        /// </summary>
        public class ArchitectureMetaData
        {
            public int Version { get; set; }

            /// <summary>
            /// Filled from 16-byte records of two 64-bit values, the first used as key and the
            /// second as value; a repeated key keeps the last value read.
            /// </summary>
            public Dictionary<ulong, ulong> ObjectFallbacks { get; set; }

            /// <summary>
            /// Each segment points into the array passed to BlueprintArchitecture.Parse rather than
            /// a copy, so its bytes change if that array is written later; ExtractImageData returns
            /// a separate copy. Stays null when Parse finds the LDNB block right after the
            /// fallbacks.
            /// </summary>
            public Dictionary<ulong, ArraySegment<byte>> EmbeddedImageList { get; set; }

            /// <summary>
            /// Copies the image bytes for the id out of the shared array into a new array sized to
            /// the segment. An id not in the list yields a zero-length array rather than null, so
            /// callers test Length. Needs EmbeddedImageList to have been set by Parse before it is
            /// called.
            /// </summary>
            public byte[] ExtractImageData(ulong imageid)
            {
                if (EmbeddedImageList.TryGetValue(imageid, out var data))
                {
                    var result = new byte[data.Count];
                    Buffer.BlockCopy(data.Array, data.Offset, result, 0, data.Count);
                    return result;
                }

                return new byte[0];
            }
        }

        #endregion

        #region LDNBModel

        public partial class LDNBModel
        {
            /// <summary>
            /// Kept as a field because LDNBHeader is a struct: UpdateMessage adds to its offset
            /// members in place through this field, while the Header property hands out a copy, and
            /// changes made to that copy would be lost.
            /// </summary>
            private LDNBHeader _header;
            public LDNBHeader Header => _header;

            /// <summary>
            /// Fixed 40-byte header at the start of the LDNB block. The three offset members are
            /// relative to the block start, and CreateDictionary adds HeaderSize to every value it
            /// reads from the offsets table.
            /// </summary>
            public struct LDNBHeader
            {
                public string FourCC { get; set; }
                public int Version { get; set; }
                public int Reserved1 { get; set; }
                public int Reserved2 { get; set; }
                public int TableCounts_Count { get; set; }
                public int TableCounts_Offset { get; set; }
                public int TableOffsets_Offset { get; set; }
                public int HeaderSize { get; set; }
                public int TableIds_Count { get; set; }
                public int TableIds_Offset { get; set; }

                /// <summary>
                /// Reads every member from fixed positions pos+4 through pos+36 using BitConverter,
                /// which follows the machine's byte order. If the first four bytes do not match, it
                /// throws InvalidDataException before any member is assigned, so a failed call
                /// leaves the previous values in place.
                /// </summary>
                public void Parse(byte[] data, int pos)
                {
                    if (BitConverter.ToUInt32(data, pos) != 0x424e_444c) // "LDNB"
                    {
                        throw new InvalidDataException();
                    }

                    FourCC = "LDNB";
                    Version = BitConverter.ToInt32(data, pos + 4);
                    Reserved1 = BitConverter.ToInt32(data, pos + 8);
                    Reserved2 = BitConverter.ToInt32(data, pos + 12);

                    // Bytes 16 to 39 locate the three tables. These are the counts table
                    // (TableCounts_Count 64-bit values), the offsets table, from which
                    // CreateDictionary reads TableCounts_Count + 1 values, and the id table
                    // (TableIds_Count 12-byte records).
                    TableCounts_Count = BitConverter.ToInt32(data, pos + 16);
                    TableCounts_Offset = BitConverter.ToInt32(data, pos + 20);
                    TableOffsets_Offset = BitConverter.ToInt32(data, pos + 24);
                    HeaderSize = BitConverter.ToInt32(data, pos + 28);
                    TableIds_Count = BitConverter.ToInt32(data, pos + 32);
                    TableIds_Offset = BitConverter.ToInt32(data, pos + 36);
                }
            }

            /// <summary>
            /// Built by CreateDictionary and reachable both by position, in the order records
            /// appear in the id table, and by table id. The entry at the last position is treated
            /// as the end of the whole LDNB block.
            /// </summary>
            public IReadOnlyTableEntryCollection TableEntries { get; private set; }
            public CommonTableData Tables { get; private set; }

            /// <summary>
            /// Segment over the caller's array from the block start to the End of the last entry.
            /// UpdateMessage replaces it with a segment over a new array but keeps the same Offset.
            /// </summary>
            public ArraySegment<byte> Data { get; private set; }

            /// <summary>
            /// Order matters: the header must be read first because CreateDictionary takes the
            /// table locations from it, and both Data and Tables need TableEntries.
            /// </summary>
            public void Parse(byte[] data, int pos)
            {
                _header.Parse(data, pos);
                CreateDictionary(data, pos);
                // The length is the last entry's End minus pos; End is absolute in the array, so
                // subtracting pos gives the block size. Example: pos 24 and a last End of 1048
                // give a 1024-byte segment.
                Data = new ArraySegment<byte>(data, pos, TableEntries[TableEntries.Count - 1].End - pos);
                // Created last so it only holds a reference back to this finished model; no table
                // content is decoded until a TableNN property is read.
                Tables = new CommonTableData(this);
            }

            /// <summary>
            /// Rebuilds TableEntries from three arrays read at the header offsets. Entry i pairs
            /// the i-th id record with the i-th count, and uses offsets i and i+1 as its start and
            /// end; the Index stored in the id record is kept but plays no part in this pairing.
            /// UpdateMessage calls this again after rewriting the bytes.
            /// </summary>
            private void CreateDictionary(byte[] data, int pos)
            {
                // First table is the amount of Entries for the next table.
                var start00 = pos + _header.TableCounts_Offset;
                // TableCounts_Count values of 8 bytes each, read as signed 64-bit.
                var count = _header.TableCounts_Count;
                var indexes = new long[count];
                for (var i = 0; i < count; i++)
                {
                    indexes[i] = BitConverter.ToInt64(data, start00 + i * 8);
                }

                // Second table are the table ids
                start00 = pos + _header.TableIds_Offset;
                count = _header.TableIds_Count;

                // Each id record is 12 bytes, a 64-bit table id followed by a 32-bit index, hence
                // the stride of 12 in the loop.
                var tableids = new TableIndex[count];
                for (var i = 0; i < count; i++, start00 += 12)
                {
                    tableids[i] = new TableIndex(BitConverter.ToUInt64(data, start00), BitConverter.ToInt32(data, start00 + 8));
                }

                // Offset table are the offsets
                start00 = pos + _header.TableOffsets_Offset;
                // One more offset than there are counts, so the last table also gets an end: entry
                // i ends where offset i+1 begins.
                count = _header.TableCounts_Count + 1;

                var tableoffsets = new int[count];
                for (var i = 0; i < count; i++, start00 += 3)
                {
                    // Offsets are 3-byte big-endian values, unlike the header fields, and count
                    // from the end of the header; HeaderSize is added here and pos is added when
                    // the entry is built. Example: bytes 00 01 20 give 0x000120 = 288, and with a
                    // HeaderSize of 40 that is 328 from the block start.
                    tableoffsets[i] = ((data[start00] << 16) | (data[start00 + 1] << 8) | data[start00 + 2]) + _header.HeaderSize;
                }

                // The loop indexes counts and offsets with the same i as the id records, so it
                // expects TableIds_Count not to exceed TableCounts_Count.
                var entries = new TableEntryCollection(_header.TableIds_Count);
                for (var i = 0; i < _header.TableIds_Count; i++)
                {
                    // Added through the id-keyed indexer, which appends a new id. A repeated id is
                    // instead passed to SetItem at the list position named by its Index field,
                    // under SetItem's rules.
                    entries[tableids[i].Id] = new TableEntry
                    {
                        Id = tableids[i].Id,
                        Index = tableids[i].Index,
                        Count = indexes[i],
                        Start = pos + tableoffsets[i],
                        End = pos + tableoffsets[i + 1]
                    };
                }

                // Assigned only after the loop finishes, so an exception while reading leaves the
                // earlier TableEntries in place.
                TableEntries = entries;
            }

            /// <summary>
            /// Id and index pair as stored in one 12-byte id record; read-only once built.
            /// </summary>
            [DebuggerDisplay("{Id}-{Index}")]
            public struct TableIndex
            {
                public TableIndex(ulong id, int index)
                {
                    Id = id;
                    Index = index;
                }

                public ulong Id { get; }
                public int Index { get; }

                public override string ToString()
                {
                    return string.Format("{0}-{1}", Id, Index);
                }
            }

            /// <summary>
            /// One table's location. Start and End are absolute positions in the array that holds
            /// the block, so End − Start is the table's byte length; Count is the matching value
            /// from the counts table.
            /// </summary>
            [DebuggerDisplay("{Id}-{Index}, count:{Count}, offset:{Start}-{End}")]
            public struct TableEntry
            {
                public ulong Id;
                public int Index;
                public long Count;
                public int Start;
                public int End;

                public override string ToString()
                {
                    return string.Format("{0}-{1}, count:{2}, offset:{3}-{4}", Id, Index, Count, Start, End);
                }
            }

            /// <summary>
            /// Typed access to the tables. Each TableNN property decodes its table on first read
            /// and keeps the result. Its setter only replaces the cached object and leaves the
            /// bytes unchanged; only UpdateMessage rewrites them.
            /// </summary>
            public class CommonTableData
            {
                /// <summary>
                /// Table ids in a fixed order. The position in this array is the NN of
                /// TableNNModel, and each TableNNModel here carries the id at position NN in its
                /// TableModelInfo attribute. GetMessage looks tables up by this position, and
                /// GetMessageIndex returns it.
                /// </summary>
                private readonly static ulong[] commonTableIds = new ulong[]
                {
                    152626801ul,
                    186155609ul,
                    501723820ul,
                    545371366ul,
                    622686172ul,
                    756498313ul,
                    1040855313ul,
                    1123611834ul,
                    1156008438ul,
                    1236347683ul,
                    1703255730ul,
                    1774819204ul,
                    2067194067ul,
                    2282844662ul,
                    2425094600ul,
                    2434334207ul,
                    2482231023ul,
                    2874388677ul,
                    3285814088ul,
                    3315290771ul,
                    3325813684ul,
                    3373294709ul,
                    3782893869ul,
                    3871070174ul,
                    4062213290ul,
                    4172807529ul,
                    4208247409ul,
                };

                /// <summary>
                /// Static reflection caches shared by every instance and filled once by
                /// EnsureCollections: one maps id to model type, the other maps model type to its
                /// id and its position in commonTableIds.
                /// </summary>
                private static Dictionary<uint, Type> _modelIdCache;
                private static Dictionary<Type, Tuple<uint, int>> _modelTypeCache;

                /// <summary>
                /// The model whose TableEntries and Data are read by GetMessage and rewritten by
                /// UpdateMessage.
                /// </summary>
                private LDNBModel _ldnb;

                public CommonTableData(LDNBModel ldnb)
                {
                    _ldnb = ldnb;
                }

                /// <summary>
                /// Backing caches for the lazy properties below; null means the table has not been
                /// decoded yet.
                /// </summary>
                private Table00Model table00;
                private Table01Model table01;
                private Table02Model table02;
                private Table03Model table03;
                private Table04Model table04;
                private Table05Model table05;
                private Table06Model table06;
                private Table07Model table07;
                private Table08Model table08;
                private Table09Model table09;
                private Table10Model table10;
                private Table11Model table11;
                private Table12Model table12;
                private Table13Model table13;
                private Table14Model table14;
                private Table15Model table15;
                private Table16Model table16;
                private Table17Model table17;
                private Table18Model table18;
                private Table19Model table19;
                private Table20Model table20;
                private Table21Model table21;
                private Table22Model table22;
                private Table23Model table23;
                private Table24Model table24;
                private Table25Model table25;
                private Table26Model table26;


                /// <summary>
                /// All 27 properties follow this pattern: on first read they decode via GetMessage
                /// with the matching position and option false, then return the cached object.
                /// Assigning null makes the next read decode again from the current bytes.
                /// </summary>
                public Table00Model Table00
                {
                    get => table00 ?? (table00 = GetMessage<Table00Model>(0, false));
                    set => table00 = value;
                }

                public Table01Model Table01
                {
                    get => table01 ?? (table01 = GetMessage<Table01Model>(1, false));
                    set => table01 = value;
                }

                public Table02Model Table02
                {
                    get => table02 ?? (table02 = GetMessage<Table02Model>(2, false));
                    set => table02 = value;
                }

                public Table03Model Table03
                {
                    get => table03 ?? (table03 = GetMessage<Table03Model>(3, false));
                    set => table03 = value;
                }

                public Table04Model Table04
                {
                    get => table04 ?? (table04 = GetMessage<Table04Model>(4, false));
                    set => table04 = value;
                }

                public Table05Model Table05
                {
                    get => table05 ?? (table05 = GetMessage<Table05Model>(5, false));
                    set => table05 = value;
                }

                public Table06Model Table06
                {
                    get => table06 ?? (table06 = GetMessage<Table06Model>(6, false));
                    set => table06 = value;
                }

                public Table07Model Table07
                {
                    get => table07 ?? (table07 = GetMessage<Table07Model>(7, false));
                    set => table07 = value;
                }

                public Table08Model Table08
                {
                    get => table08 ?? (table08 = GetMessage<Table08Model>(8, false));
                    set => table08 = value;
                }

                public Table09Model Table09
                {
                    get => table09 ?? (table09 = GetMessage<Table09Model>(9, false));
                    set => table09 = value;
                }

                public Table10Model Table10
                {
                    get => table10 ?? (table10 = GetMessage<Table10Model>(10, false));
                    set => table10 = value;
                }

                public Table11Model Table11
                {
                    get => table11 ?? (table11 = GetMessage<Table11Model>(11, false));
                    set => table11 = value;
                }

                public Table12Model Table12
                {
                    get => table12 ?? (table12 = GetMessage<Table12Model>(12, false));
                    set => table12 = value;
                }

                public Table13Model Table13
                {
                    get => table13 ?? (table13 = GetMessage<Table13Model>(13, false));
                    set => table13 = value;
                }

                public Table14Model Table14
                {
                    get => table14 ?? (table14 = GetMessage<Table14Model>(14, false));
                    set => table14 = value;
                }

                public Table15Model Table15
                {
                    get => table15 ?? (table15 = GetMessage<Table15Model>(15, false));
                    set => table15 = value;
                }

                public Table16Model Table16
                {
                    get => table16 ?? (table16 = GetMessage<Table16Model>(16, false));
                    set => table16 = value;
                }

                public Table17Model Table17
                {
                    get => table17 ?? (table17 = GetMessage<Table17Model>(17, false));
                    set => table17 = value;
                }

                public Table18Model Table18
                {
                    get => table18 ?? (table18 = GetMessage<Table18Model>(18, false));
                    set => table18 = value;
                }

                public Table19Model Table19
                {
                    get => table19 ?? (table19 = GetMessage<Table19Model>(19, false));
                    set => table19 = value;
                }

                public Table20Model Table20
                {
                    get => table20 ?? (table20 = GetMessage<Table20Model>(20, false));
                    set => table20 = value;
                }

                public Table21Model Table21
                {
                    get => table21 ?? (table21 = GetMessage<Table21Model>(21, false));
                    set => table21 = value;
                }

                public Table22Model Table22
                {
                    get => table22 ?? (table22 = GetMessage<Table22Model>(22, false));
                    set => table22 = value;
                }

                public Table23Model Table23
                {
                    get => table23 ?? (table23 = GetMessage<Table23Model>(23, false));
                    set => table23 = value;
                }

                public Table24Model Table24
                {
                    get => table24 ?? (table24 = GetMessage<Table24Model>(24, false));
                    set => table24 = value;
                }

                public Table25Model Table25
                {
                    get => table25 ?? (table25 = GetMessage<Table25Model>(25, false));
                    set => table25 = value;
                }

                public Table26Model Table26
                {
                    get => table26 ?? (table26 = GetMessage<Table26Model>(26, false));
                    set => table26 = value;
                }

                /// <summary>
                /// Always returns a new T. When the id at that position has no entry in
                /// TableEntries, the object is returned without parsing and keeps its default
                /// member values.
                /// </summary>
                private T GetMessage<T>(int index, bool option = false)
                    where T : ITableModel
                {
                    var msg = Activator.CreateInstance<T>();
                    // The lookup is by id, not by position in the block's id table, so tables can
                    // appear in any order in the data, and an id absent from the block is not an
                    // error.
                    if (_ldnb.TableEntries.TryGetValue(commonTableIds[index], out var entry))
                    {
                        var data = _ldnb.Data;
                        // Parse receives the whole backing array with the absolute Start and End,
                        // not a slice, so no offset adjustment is needed.
                        msg.Parse(data.Array, entry.Start, entry.End, option);
                    }
                    return msg;
                }

                /// <summary>
                /// Runs the reflection scan once. Only _modelIdCache is tested, so both
                /// dictionaries are created together before either is filled.
                /// </summary>
                private void EnsureCollections()
                {
                    if (_modelIdCache == null)
                    {
                        _modelIdCache = new Dictionary<uint, Type>(commonTableIds.Length);
                        _modelTypeCache = new Dictionary<Type, Tuple<uint, int>>(commonTableIds.Length);

                        // Scans only public nested types of LDNBModel. Names like Table00Model are
                        // exactly 12 characters, which filters out helper types such as
                        // Table01AModel (13 characters) and Table14AAModel.
                        var ns = typeof(LDNBModel).GetNestedTypes(BindingFlags.Public);
                        var ta = typeof(TableModelInfoAttribute);
                        foreach (var t in ns.Where(o => o.Name.Length == 12 && o.Name.StartsWith("Table") && o.Name.EndsWith("Model")))
                        {
                            var tmia = t.GetCustomAttributes(ta, false).FirstOrDefault() as TableModelInfoAttribute;
                            if (tmia != null)
                            {
                                _modelIdCache.Add(tmia.ModelId, t);
                                // Adding a second type with the same ModelId would throw from
                                // Dictionary.Add. Item2 is the position of the id in
                                // commonTableIds, or −1 when the id is not in that list.
                                _modelTypeCache.Add(t, new Tuple<uint, int>(tmia.ModelId, Array.IndexOf(commonTableIds, (ulong)tmia.ModelId)));
                            }
                        }
                    }
                }

                /// <summary>
                /// Maps a table id to its model type using the cached attribute scan; an unknown id
                /// gives null.
                /// </summary>
                public Type GetMessageType(uint msgId)
                {
                    EnsureCollections();

                    if (!_modelIdCache.TryGetValue(msgId, out var type))
                    {
                        return null;
                    }
                    return type;
                }
                /// <summary>
                /// Unlike the generic overload, this throws ArgumentException for any type whose
                /// name lacks the TableNNModel shape, before the lookup. A matching name without
                /// the attribute gives −1.
                /// </summary>
                public int GetMessageIndex(Type msgType)
                {
                    if (msgType.Name.Length != 12 || !msgType.Name.StartsWith("Table") || !msgType.Name.EndsWith("Model"))
                    {
                        throw new ArgumentException("msgType");
                    }

                    EnsureCollections();

                    if (!_modelTypeCache.TryGetValue(msgType, out var id))
                    {
                        return -1;
                    }
                    return id.Item2;
                }
                /// <summary>
                /// No name check here; any ITableModel type missing from the cache gives −1.
                /// </summary>
                public int GetMessageIndex<T>()
                    where T : ITableModel
                {
                    EnsureCollections();

                    if (!_modelTypeCache.TryGetValue(typeof(T), out var id))
                    {
                        return -1;
                    }
                    return id.Item2;
                }
                /// <summary>
                /// Returns 0 for a type not in the cache, and UpdateMessage takes 0 to mean there
                /// is nothing to write.
                /// </summary>
                public uint GetMessageId(Type msgType)
                {
                    EnsureCollections();

                    if (!_modelTypeCache.TryGetValue(msgType, out var id))
                    {
                        return 0;
                    }
                    return id.Item1;
                }
                public uint GetMessageId<T>()
                    where T : ITableModel
                {
                    return GetMessageId(typeof(T));
                }

                /// <summary>
                /// Writes one changed table back into the block. It serializes with Unparse,
                /// splices the bytes into a new array of the adjusted size and moves Data onto that
                /// array. It then shifts the later offsets and the three header offsets by the size
                /// change and rebuilds TableEntries. Of the models here, only Table03Model
                /// implements Unparse; any other model throws NotSupportedException before anything
                /// changes. Objects already cached in the TableNN properties are left as they are.
                /// </summary>
                public void UpdateMessage(ITableModel message, bool option = false)
                {
                    // Finds the table id from the message's runtime type; a type without a cached
                    // id gives 0, and the call then does nothing.
                    var id = GetMessageId(message?.GetType());
                    if (id != 0)
                    {
                        if (_ldnb.TableEntries.TryGetValue(id, out var entry))
                        {
                            // Serializing comes before any copying, so an exception from Unparse
                            // leaves the block untouched.
                            var subdata = message.Unparse(option);
                            // Size change of the table: positive grows the array, negative shrinks
                            // it. Example: a table spanning 1000 to 1100 replaced by 120 bytes
                            // gives diff 20.
                            var diff = subdata.Length - (entry.End - entry.Start);
                            var data = _ldnb.Data.Array;
                            // The whole backing array is rebuilt, including any bytes before
                            // Data.Offset, because Start and End are absolute positions in it.
                            var new_data = new byte[data.Length + diff];
                            // Writes a 32-bit value at pos in new_data, lowest byte first.
                            void UpdateOffset(int pos, int value)
                            {
                                new_data[pos] = (byte)value;
                                new_data[pos + 1] = (byte)(value >> 8);
                                new_data[pos + 2] = (byte)(value >> 16);
                                new_data[pos + 3] = (byte)(value >> 24);
                            }

                            // copy the front of the old data
                            Buffer.BlockCopy(data, 0, new_data, 0, entry.Start); 

                            // copy the new block data
                            Buffer.BlockCopy(subdata, 0, new_data, entry.Start, subdata.Length);

                            // copy the rest of the old data
                            Buffer.BlockCopy(data, entry.End, new_data, entry.Start + subdata.Length, data.Length - entry.End);

                            // Same start offset with the new length, so later reads of _ldnb.Data
                            // see the spliced array.
                            _ldnb.Data = new ArraySegment<byte>(new_data, _ldnb.Data.Offset, new_data.Length - _ldnb.Data.Offset);

                            // update offsets
                            var pos0 = _ldnb.Data.Offset + _ldnb._header.TableOffsets_Offset;
                            var count = _ldnb._header.TableCounts_Count + 1;
                            // Offsets are three bytes each; skipping Index + 1 of them starts at
                            // the offset that ends this table, the first one that moves. Values
                            // are read from the old array at the old position and written diff
                            // bytes further on in the new one, so this expects the offsets table
                            // to lie after the rewritten table.
                            pos0 += 3 * (entry.Index + 1);
                            for (var i = entry.Index + 1; i < count; i++)
                            {
                                // Example: a stored 0x000400 with diff 20 becomes 0x000414 and is
                                // written back big-endian. The stored value excludes HeaderSize,
                                // and diff is added to it unchanged.
                                var offset = (((data[pos0] << 16) | (data[pos0 + 1] << 8) | data[pos0 + 2])) + diff;
                                new_data[pos0 + diff + 0] = (byte)(offset >> 16);
                                new_data[pos0 + diff + 1] = (byte)(offset >> 8);
                                new_data[pos0 + diff + 2] = (byte)offset;
                                pos0 += 3;
                            }

                            // update header
                            UpdateOffset(_ldnb.Data.Offset + 20, _ldnb._header.TableCounts_Offset += diff);
                            UpdateOffset(_ldnb.Data.Offset + 24, _ldnb._header.TableOffsets_Offset += diff);
                            UpdateOffset(_ldnb.Data.Offset + 36, _ldnb._header.TableIds_Offset += diff);

                            // Reads the updated tables from the new array to refresh every entry's
                            // Start and End; Count and Index come from the copied tables
                            // unchanged.
                            _ldnb.CreateDictionary(_ldnb.Data.Array, _ldnb.Data.Offset);
                        }
                    }
                }
            }

            /// <summary>
            /// A list that keeps a dictionary keyed by table id in step with it, so entries can be
            /// reached by position through Collection's int indexer and by id. Every change goes
            /// through the overridden insert, remove, set and clear methods so both stores agree.
            /// </summary>
            public sealed class TableEntryCollection : Collection<TableEntry>, IReadOnlyTableEntryCollection
            {
                private List<TableEntry> _items;
                private Dictionary<ulong, TableEntry> _dictionary;

                public TableEntryCollection()
                {
                    // Collection's parameterless base constructor wraps a List, so the cast
                    // succeeds and gives direct access to the list, for Capacity here and for
                    // RemoveItem.
                    _items = Items as List<TableEntry>;
                    _dictionary = new Dictionary<ulong, TableEntry>();
                }

                public TableEntryCollection(int capacity)
                {
                    (_items = Items as List<TableEntry>).Capacity = capacity;
                    _dictionary = new Dictionary<ulong, TableEntry>(capacity);
                }

                /// <summary>
                /// Get throws KeyNotFoundException for an unknown id. Set appends a new id; for an
                /// id already present it calls SetItem with the value's Index as the list position.
                /// The replacement therefore only takes effect when that position holds the same id
                /// with the same Index.
                /// </summary>
                public TableEntry this[ulong key]
                {
                    get => _dictionary[key];
                    set
                    {
                        if (Items.IsReadOnly)
                        {
                            throw new NotSupportedException("Collection is readonly.");
                        }
                        // The value's Id must equal the key or ArgumentException is thrown, which
                        // keeps every dictionary key equal to its item's Id.
                        if (key != GetKeyForItem(value))
                        {
                            throw new ArgumentException("Key doesn't match.");
                        }
                        if (_dictionary.ContainsKey(key))
                        {
                            SetItem(value.Index, value);
                            return;
                        }
                        InsertItem(Count, value);
                    }
                }

                /// <summary>
                /// Falls back to an empty sequence if the dictionary is null; Values does the same.
                /// </summary>
                public IEnumerable<ulong> Keys
                {
                    get
                    {
                        IEnumerable<ulong> keys = _dictionary?.Keys;
                        return keys ?? Enumerable.Empty<ulong>();
                    }
                }

                public IEnumerable<TableEntry> Values
                {
                    get
                    {
                        IEnumerable<TableEntry> values = _dictionary?.Values;
                        return values ?? Enumerable.Empty<TableEntry>();
                    }
                }

                public bool ContainsKey(ulong key)
                {
                    return _dictionary.ContainsKey(key);
                }

                public bool TryGetValue(ulong key, out TableEntry value)
                {
                    return _dictionary.TryGetValue(key, out value);
                }

                /// <summary>
                /// Returns a zero-filled entry (Id 0, Start 0, End 0) for an unknown id instead of
                /// throwing.
                /// </summary>
                public TableEntry GetValueOrDefault(ulong key)
                {
                    if (_dictionary.ContainsKey(key))
                    {
                        return _dictionary[key];
                    }
                    return default(TableEntry);
                }

                /// <summary>
                /// A duplicate id added through Add or Insert puts a second row in the list, while
                /// the dictionary keeps only the newer item. The id-keyed setter sends existing ids
                /// to SetItem instead.
                /// </summary>
                protected override void InsertItem(int index, TableEntry item)
                {
                    base.InsertItem(index, item);
                    _dictionary[GetKeyForItem(item)] = item;
                }

                protected override void RemoveItem(int index)
                {
                    // An index outside the list is ignored instead of letting the base throw
                    // ArgumentOutOfRangeException.
                    if (index >= 0 && index < _items.Count)
                    {
                        _dictionary.Remove(GetKeyForItem(_items[index]));
                        base.RemoveItem(index);
                    }
                }

                protected override void SetItem(int index, TableEntry item)
                {
                    // Replaces the item only when the slot holds id 0, or the same id with the
                    // same Index. Any other replacement is skipped without an error, leaving both
                    // stores unchanged.
                    if (GetKeyForItem(_items[index]) == 0ul || (GetKeyForItem(_items[index]) == GetKeyForItem(item) && _items[index].Index == item.Index))
                    {
                        base.SetItem(index, item);
                        _dictionary[GetKeyForItem(item)] = item;
                    }
                }

                /// <summary>
                /// Both stores are emptied together.
                /// </summary>
                protected override void ClearItems()
                {
                    base.ClearItems();
                    _dictionary.Clear();
                }

                private ulong GetKeyForItem(TableEntry item)
                {
                    return item.Id;
                }
            }

            /// <summary>
            /// Attached to each TableNNModel to give its table id; EnsureCollections reads it once
            /// through reflection.
            /// </summary>
            [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
            private class TableModelInfoAttribute : Attribute
            {
                public TableModelInfoAttribute(uint modelId)
                {
                    ModelId = modelId;
                }

                public uint ModelId { get; }
            }

            #region ITableModel

            /// <summary>
            /// Read-only view handed out as LDNBModel.TableEntries. The int indexer and Count come
            /// from Collection, and the remaining members come from TableEntryCollection.
            /// </summary>
            public interface IReadOnlyTableEntryCollection : IReadOnlyCollection<TableEntry>
            {
                TableEntry this[int index] { get; }
                TableEntry this[ulong key] { get; }
                IEnumerable<ulong> Keys { get; }
                IEnumerable<TableEntry> Values { get; }
                bool ContainsKey(ulong key);
                bool TryGetValue(ulong key, out TableEntry value);
            }

            /// <summary>
            /// Contract for one table's decoder. Parse reads from pos in the full block array, with
            /// end set to the table's End. option selects raw bytes over a decoded form in
            /// Table20Model and Table23Model. Unparse returns the table's bytes for UpdateMessage.
            /// </summary>
            public interface ITableModel
            {
                void Parse(byte[] data, int pos, int end, bool option);
                byte[] Unparse(bool option);
            }

            /// <summary>
            /// A 32-bit count followed by that many 16-byte resource keys.
            /// </summary>
            [TableModelInfo(152626801u)]
            public class Table00Model : ITableModel
            {
                public ResourceKey[] ResourceKeys { get; set; }

                public unsafe void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    // Checks before allocating. A negative count, or more keys than the bytes
                    // after the count can hold, throws InvalidDataException. The product is
                    // computed as a long so a huge count cannot wrap around. Example: 10 keys need
                    // 160 bytes after pos + 4.
                    var count = BitConverter.ToInt32(data, pos);
                    if (count < 0 || (long)count * 16 > data.Length - (pos + 4L))
                    {
                        throw new InvalidDataException();
                    }

                    var keys = new ResourceKey[count];
                    // Pinning is skipped for zero keys, because &data[pos + 4] throws when pos + 4
                    // equals the array length.
                    if (count > 0)
                    fixed (byte* src = &data[pos + 4])
                    fixed (ResourceKey* dst = keys)
                    {
                        // Copies raw bytes straight into the key array, so this depends on
                        // ResourceKey being an unmanaged 16-byte struct whose field layout matches
                        // the data; length << 4 is length × 16.
                        var size = keys.Length << 4;
                        Buffer.MemoryCopy(src, dst, size, size);
                    }
                    
                    ResourceKeys = keys;
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// Two lists of records read by ParseItems. Version above 8 selects compact records
            /// with a 16-bit count; 8 and below selects a wider fixed layout with an 8-bit count.
            /// </summary>
            [TableModelInfo(186155609u)]
            public class Table01Model : ITableModel
            {
                private Table01AModel[] _unk3_items;
                private Table01AModel[] _unk4_items;

                public int Version { get; set; }

                public int Unk2 { get; set; }

                public Table01AModel[] Unk3_items1 { get => _unk3_items; set => _unk3_items = value; }

                public Table01AModel[] Unk4_items2 { get => _unk4_items; set => _unk4_items = value; }

                /// <summary>
                /// Version above 8 adds one byte (Unk2) after the version, and above 10 a second
                /// list follows the first. Example: Version 9 reads a 5-byte start and one list;
                /// Version 11 reads a 5-byte start and two lists.
                /// </summary>
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    if (Version > 8)
                    {
                        Unk2 = data[pos + 4];
                        pos += 5;
                    }
                    else
                    {
                        pos += 4;
                    }

                    ParseItems(ref _unk3_items, data, ref pos);
                    if (Version > 10)
                    {
                        ParseItems(ref _unk4_items, data, ref pos);
                    }
                }

                /// <summary>
                /// Reads one list and moves pos past it through ref, so the second call starts
                /// right after the first list. Record size depends on Version. A Version 10 record
                /// with one 3-byte group is 17+1+2+3+10+48+1+2 = 84 bytes, and a Version 6 to 8
                /// record is 20+5+10+48+9+2 = 94 bytes.
                /// </summary>
                private void ParseItems(ref Table01AModel[] items, byte[] data, ref int pos)
                {
                    if (Version > 8)
                    {
                        items = new Table01AModel[BitConverter.ToInt16(data, pos)];
                        pos += 2;
                    }
                    else
                    {
                        // The older count is a single byte, so it allows at most 255 records.
                        items = new Table01AModel[data[pos++]];
                    }
                    for (var i = 0; i < items.Length; i++)
                    {
                        items[i] = new Table01AModel();

                        if (Version > 8)
                        {
                            // 17-byte form: two floats, an int, one byte, then a third float at
                            // +13. Only unk1_vector1 is set, and unk1_vector2 stays null.
                            items[i].unk1_vector1 = new Table01AAModel
                            {
                                x = BitConverter.ToSingle(data, pos),
                                y = BitConverter.ToSingle(data, pos + 4),
                                unk3 = BitConverter.ToInt32(data, pos + 8),
                                unk4 = data[pos + 12],
                                z = BitConverter.ToSingle(data, pos + 13)
                            };
                            pos += 17;
                        }
                        else
                        {
                            // 20-byte form: two floats, an int, then two more floats. Only
                            // unk1_vector2 is set.
                            items[i].unk1_vector2 = new Table01ABModel
                            {
                                x = BitConverter.ToSingle(data, pos),
                                y = BitConverter.ToSingle(data, pos + 4),
                                unk3 = BitConverter.ToInt32(data, pos + 8),
                                cx = BitConverter.ToSingle(data, pos + 12),
                                cy = BitConverter.ToSingle(data, pos + 16)
                            };
                            pos += 20;
                        }

                        if (Version > 8)
                        {
                            items[i].unk2_width = data[pos++];
                            // Version 9 has exactly one 3-byte group with no count. From Version
                            // 10 a 16-bit count comes before the groups, and pos moves past it
                            // just below.
                            items[i].unk3 = new byte[Version <= 9 ? 1 : BitConverter.ToInt16(data, pos)][];
                            if (Version > 9)
                            {
                                pos += 2;
                            }
                            for (var j = 0; j < items[i].unk3.Length; j++)
                            {
                                items[i].unk3[j] = new byte[] { data[pos], data[pos + 1], data[pos + 2] };
                                pos += 3;
                            }
                        }
                        else
                        {
                            // Older records hold a single 4-byte group followed by the width byte,
                            // the reverse of the order in the newer form.
                            items[i].unk3 = new byte[][] { new byte[] { data[pos], data[pos + 1], data[pos + 2], data[pos + 3] } };
                            items[i].unk2_width = data[pos + 4];
                            pos += 5;
                        }

                        // A 2-byte index then an 8-byte id, 10 bytes together.
                        items[i].Index = BitConverter.ToInt16(data, pos);
                        items[i].Id = BitConverter.ToUInt64(data, pos + 2);
                        pos += 10;

                        //Stair_Meshes, Railing_Meshes, Pattern_textures
                        items[i].StairsKey  = new ResourceKey(BitConverter.ToUInt32(data, pos), BitConverter.ToUInt32(data, pos + 4), BitConverter.ToUInt64(data, pos + 8));
                        items[i].RailingKey = new ResourceKey(BitConverter.ToUInt32(data, pos + 16), BitConverter.ToUInt32(data, pos + 20), BitConverter.ToUInt64(data, pos + 24));
                        items[i].PatternKey = new ResourceKey(BitConverter.ToUInt32(data, pos + 32), BitConverter.ToUInt32(data, pos + 36), BitConverter.ToUInt64(data, pos + 40));
                        // Three 16-byte keys, each two 32-bit values and a 64-bit value, 48 bytes
                        // in all.
                        pos += 48;

                        if (Version > 8)
                        {
                            items[i].Flags = data[pos++];
                        }
                        else
                        {
                            // Older records store five flag bytes. Each of the first four is
                            // shifted left by its position (0 to 3) and the fifth by 5, and the
                            // results are ORed into one byte. Example: bytes 1, 0, 1, 0, 1 give 1
                            // | 4 | 32 = 37. A float elevation follows, 9 bytes in all.
                            byte flags = 0;
                            for (var j = 0; j < 4; j++)
                            {
                                flags |= (byte)(data[pos + j] << j);
                            }
                            flags |= (byte)((data[pos + 4]) << 5);
                            items[i].Flags = flags;
                            items[i].unk10_elevation = BitConverter.ToSingle(data, pos + 5);
                            pos += 9;
                        }

                        // From Version 6 on, every record ends with a 16-bit value.
                        if (Version > 5)
                        {
                            items[i].unk11 = BitConverter.ToUInt16(data, pos);
                            pos += 2;
                        }
                    }
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// One record of Table01Model. Exactly one of unk1_vector1 and unk1_vector2 is set,
            /// depending on Version, and unk10_elevation is read only for Version 8 and below.
            /// </summary>
            public class Table01AModel
            {
                public Table01AAModel? unk1_vector1 { get; set; }
                public Table01ABModel? unk1_vector2 { get; set; }
                public byte unk2_width { get; set; }
                public byte[][] unk3 { get; set; }
                public short Index { get; set; }
                public ulong Id { get; set; }
                public ResourceKey StairsKey { get; set; }
                public ResourceKey RailingKey { get; set; }
                public ResourceKey PatternKey { get; set; }
                public byte Flags { get; set; }
                public float unk10_elevation { get; set; }
                public ushort unk11 { get; set; }
            }

            public struct Table01AAModel
            {
                public float x;
                public float y;
                public int unk3;
                public byte unk4;
                public float z;
            }

            public struct Table01ABModel
            {
                public float x;
                public float y;
                public int unk3;
                public float cx;
                public float cy;
            }

            /// <summary>
            /// Parse reads nothing, so this table's object always keeps its default values. Like
            /// most tables here, Unparse throws NotSupportedException, which UpdateMessage does not
            /// catch.
            /// </summary>
            [TableModelInfo(501723820u)]
            public class Table02Model : ITableModel
            {
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// The only model here with a working Unparse, and so the one table that UpdateMessage
            /// can write back. Parse and Unparse walk the same fields in the same order with the
            /// same Version tests, so a change to one must be mirrored in the other.
            /// </summary>
            [TableModelInfo(545371366u)]
            public class Table03Model : ITableModel
            {
                public int Version { get; set; }
                public int Unk2 { get; set; }
                public sbyte Unk3_flags { get; set; }
                public float[] Unk4 { get; set; }
                public float[] Unk5 { get; set; }
                public float Unk6 { get; set; }
                public float Unk7 { get; set; }
                public float Unk8 { get; set; }
                public byte Unk9 { get; set; }
                public byte Unk10 { get; set; }
                public ResourceKey  Unk11_resKey { get; set; }
                public ulong LotId { get; set; }
                public ulong CreatorId { get; set; }
                public ulong ModifierId { get; set; }
                public byte[] CreatorUUID { get; set; }
                public string CreatorName { get; set; }
                public string ModifierName { get; set; }
                public Table03CreatorInfo[] CreatorInfos { get; set; }
                public Table03LotTrait[] Unk19_lotTraits { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    pos += 4;
                    // Version thresholds used below: 13 adds Unk2, 14 adds the trait count and
                    // each trait's Index, 17 adds Unk7 and Unk10, 18 adds Unk9, and 19 adds the
                    // two creator-info records.
                    if (Version >= 13)
                    {
                        Unk2 = BitConverter.ToInt32(data, pos);
                        pos += 4;
                    }

                    // A signed flag byte, then a one-byte count of Unk4 floats; the pos += 2
                    // consumes both.
                    Unk3_flags = (sbyte)data[pos];
                    Unk4 = new float[data[pos + 1]];
                    pos += 2;
                    for (var i = 0; i < Unk4.Length; i++, pos += 4)
                    {
                        Unk4[i] = BitConverter.ToSingle(data, pos);
                    }

                    // The Unk5 count is stored nowhere; it is the negated flag byte. Example: a
                    // flag of −3 (0xFD) means three floats. Unparse writes only the floats, so
                    // Unk5.Length must equal −Unk3_flags for the bytes to read back the same.
                    Unk5 = new float[0 - Unk3_flags];
                    for (var i = 0; i < Unk5.Length; i++, pos += 4)
                    {
                        Unk5[i] = BitConverter.ToSingle(data, pos);
                    }

                    // Unk6 is read here, but pos moves past it only in the branches below, so
                    // their advances include these first 4 bytes: 12 covers Unk6, Unk7 and Unk8,
                    // and 8 covers Unk6 and Unk8.
                    Unk6 = BitConverter.ToSingle(data, pos);
                    if (Version >= 17)
                    {
                        Unk7 = BitConverter.ToSingle(data, pos + 4);
                        Unk8 = BitConverter.ToSingle(data, pos + 8);
                        pos += 12;
                        if (Version >= 18)
                        {
                            Unk9 = data[pos++];
                        }
                        Unk10 = data[pos++];
                    }
                    else
                    {
                        Unk8 = BitConverter.ToSingle(data, pos + 4);
                        pos += 8;
                    }

                    // 16-byte key read as two 32-bit values and then a 64-bit one, the same order
                    // in which Unparse writes Type, Group and Instance.
                    Unk11_resKey = new ResourceKey( BitConverter.ToUInt32(data, pos), BitConverter.ToUInt32(data, pos + 4), BitConverter.ToUInt64(data, pos + 8));
                    pos += 16;

                    LotId = BitConverter.ToUInt64(data, pos);
                    CreatorId = BitConverter.ToUInt64(data, pos + 8);
                    ModifierId = BitConverter.ToUInt64(data, pos + 16);
                    pos += 24;

                    // Each helper reads a 32-bit length prefix and moves pos past the data.
                    // Strings are UTF-16 with a character count, so a count of 5 covers 4 + 10
                    // bytes.
                    CreatorUUID = ReadBuffer(data, ref pos);
                    CreatorName = ReadString(data, ref pos);
                    ModifierName = ReadString(data, ref pos);

                    if (Version > 18)
                    {
                        CreatorInfos = new Table03CreatorInfo[]
                        {
                            ReadCreatorInfo(data, ref pos),
                            ReadCreatorInfo(data, ref pos),
                        };
                    }

                    // Before Version 14 there is no count: exactly one trait record follows,
                    // without an Index. From 14 on a 32-bit count comes first, and each record
                    // starts with a 32-bit Index.
                    Unk19_lotTraits = new Table03LotTrait[Version > 13 ? BitConverter.ToInt32(data, pos) : 1];
                    if (Version > 13)
                    {
                        pos += 4;
                    }

                    // Each record ends with a 32-bit trait id and one byte, 5 bytes, plus 4 bytes
                    // for Index from Version 14.
                    for (var i = 0; i < Unk19_lotTraits.Length; i++)
                    {
                        Unk19_lotTraits[i] = new Table03LotTrait();
                        if (Version > 13)
                        {
                            Unk19_lotTraits[i].Index = BitConverter.ToInt32(data, pos);
                            pos += 4;
                        }
                        Unk19_lotTraits[i].TraitId = BitConverter.ToUInt32(data, pos);
                        Unk19_lotTraits[i].Unk3 = data[pos + 4];
                        pos += 5;
                    }
                }

                /// <summary>
                /// Builds the bytes with a BinaryWriter, which writes little-endian; the result is
                /// what UpdateMessage splices back into the block. Unk4, Unk5 and Unk19_lotTraits
                /// must be non-null here.
                /// </summary>
                public byte[] Unparse(bool option = false)
                {
                    using (var stream = new MemoryStream(256))
                    using (var w = new BinaryWriter(stream))
                    {
                        w.Write(Version);
                        if (Version >= 13)
                        {
                            w.Write(Unk2);
                        }

                        w.Write(Unk3_flags);

                        // The count is written as one byte, so Unk4 must hold at most 255 values
                        // to round-trip.
                        w.Write((byte)Unk4.Length);
                        for (var i = 0; i < Unk4.Length; i++)
                        {
                            w.Write(Unk4[i]);
                        }

                        for (var i = 0; i < Unk5.Length; i++)
                        {
                            w.Write(Unk5[i]);
                        }

                        w.Write(Unk6);
                        if (Version >= 17)
                        {
                            w.Write(Unk7);
                            w.Write(Unk8);
                            if (Version >= 18)
                            {
                                w.Write(Unk9);
                            }
                            w.Write(Unk10);
                        }
                        else
                        {
                            w.Write(Unk8);
                        }

                        w.Write(Unk11_resKey.Type);
                        w.Write(Unk11_resKey.Group);
                        w.Write(Unk11_resKey.Instance);

                        w.Write(LotId);
                        w.Write(CreatorId);
                        w.Write(ModifierId);

                        WriteBuffer(w, CreatorUUID);
                        WriteString(w, CreatorName);
                        WriteString(w, ModifierName);

                        // These versions need CreatorInfos to have at least two entries; only the
                        // first two are written.
                        if (Version > 18)
                        {
                            for (var i = 0; i < 2; i++)
                            {
                                w.Write(CreatorInfos[i].Version);
                                WriteString(w, CreatorInfos[i].PersonaName);
                                w.Write(CreatorInfos[i].PersonaId);
                            }
                        }

                        // The count is written only from Version 14, matching Parse, which
                        // otherwise assumes a single trait; older versions need exactly one
                        // element to read back the same.
                        if (Version > 13)
                        {
                            w.Write(Unk19_lotTraits.Length);
                        }
                        for (var i = 0; i < Unk19_lotTraits.Length; i++)
                        {
                            if (Version > 13)
                            {
                                w.Write(Unk19_lotTraits[i].Index);
                            }
                            w.Write(Unk19_lotTraits[i].TraitId);
                            w.Write(Unk19_lotTraits[i].Unk3);
                        }

                        return stream.ToArray();
                    }
                }

                /// <summary>
                /// Reads a 32-bit version, a string and a 64-bit id in that order. pos is moved
                /// past the version first so ReadString can start there, and the version is then
                /// read at pos − 4. The object initializer runs in order, so PersonaId is read
                /// right after the string, and the finally moves pos past those 8 bytes.
                /// </summary>
                private Table03CreatorInfo ReadCreatorInfo(byte[] data, ref int pos)
                {
                    try
                    {
                        pos += 4;
                        return new Table03CreatorInfo
                        {
                            Version = BitConverter.ToInt32(data, pos - 4),
                            PersonaName = ReadString(data, ref pos),
                            PersonaId = BitConverter.ToUInt64(data, pos)
                        };
                    }
                    finally
                    {
                        pos += 8;
                    }
                }

                /// <summary>
                /// A 32-bit length followed by that many bytes. pos moves past both before the
                /// copy, so the copy starts at pos − count. A length of 0 gives an empty array.
                /// </summary>
                private byte[] ReadBuffer(byte[] data, ref int pos)
                {
                    var count = BitConverter.ToInt32(data, pos);
                    pos += (4 + count);
                    if (count > 0)
                    {
                        var buffer = new byte[count];
                        Buffer.BlockCopy(data, pos - count, buffer, 0, count);
                        return buffer;
                    }

                    return new byte[0];
                }

                private string ReadString(byte[] data, ref int pos)
                {
                    // The stored count is in UTF-16 characters, and shifting it left by one gives
                    // the byte count. Example: a stored 3 means 6 bytes, and pos moves by 10.
                    var count = BitConverter.ToInt32(data, pos) << 1;
                    pos += (4 + count);
                    if (count > 0)
                    {
                        return Encoding.Unicode.GetString(data, pos - count, count);
                    }

                    return string.Empty;
                }

                /// <summary>
                /// Mirrors ReadBuffer. A null or empty buffer is written as length 0, so it reads
                /// back as an empty array, not null.
                /// </summary>
                private void WriteBuffer(BinaryWriter w, byte[] buffer)
                {
                    if (buffer != null && buffer.Length > 0)
                    {
                        w.Write(buffer.Length);
                        w.Write(buffer);
                    }
                    else
                    {
                        w.Write(0);
                    }
                }

                /// <summary>
                /// Mirrors ReadString: the character count, then two UTF-16 bytes per char, since
                /// s.Length counts UTF-16 code units. Null and empty both become 0 and read back as
                /// string.Empty.
                /// </summary>
                private void WriteString(BinaryWriter w, string s)
                {
                    if (s != null && s.Length > 0)
                    {
                        w.Write(s.Length);
                        w.Write(Encoding.Unicode.GetBytes(s));
                    }
                    else
                    {
                        w.Write(0);
                    }
                }
            }

            /// <summary>
            /// One of the two records read after the names from Version 19.
            /// </summary>
            public class Table03CreatorInfo
            {
                public int Version { get; set; }
                public string PersonaName { get; set; }
                public ulong PersonaId { get; set; }
            }

            /// <summary>
            /// Index exists in the data only from Version 14 and stays 0 for older tables.
            /// </summary>
            public class Table03LotTrait
            {
                public int Index { get; set; }
                public uint TraitId { get; set; }
                public byte Unk3 { get; set; }
            }

            [TableModelInfo(622686172u)]
            public class Table04Model : ITableModel
            {
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            [TableModelInfo(756498313u)]
            public partial class Table05Model : ITableModel
            {
                /// <summary>
                /// A version, then two lists, each with a 32-bit count followed by 20-byte records
                /// of a 16-byte key and a 32-bit usage; Unparse throws.
                /// </summary>
                public int Version { get; set; }
                public ResourceKeyUsageModel[] ResourceKeys1 { get; set; }
                public ResourceKeyUsageModel[] ResourceKeys2 { get; set; }
                public Table05BitmapModel[] Unk4_bitmaps { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    pos += 4;
                    ResourceKeys1 = ReadResourceKeys(data, ref pos);
                    ResourceKeys2 = ReadResourceKeys(data, ref pos);
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }

                /// <summary>
                /// Count-prefixed list. pos moves past the count and every record, so the second
                /// call continues right after the first list.
                /// </summary>
                private ResourceKeyUsageModel[] ReadResourceKeys(byte[] data, ref int pos)
                {
                    var items = new ResourceKeyUsageModel[BitConverter.ToInt32(data, pos)];
                    pos += 4;

                    for (var i = 0; i < items.Length; i++, pos += 20)
                    {
                        items[i] = new ResourceKeyUsageModel(
                            new ResourceKey(BitConverter.ToUInt32(data, pos), BitConverter.ToUInt32(data, pos + 4), BitConverter.ToUInt64(data, pos + 8)), 
                            BitConverter.ToInt32(data, pos + 16));
                    }

                    return items;
                }
            }

            public class Table05BitmapModel
            {
                public byte Unk1 { get; set; }
                public Table05BitmapBlockModel[] Unk2_blocks { get; set; }
            }

            public class Table05BitmapBlockModel
            {
                public Table05BitmapBlockModel()
                {
                }

                public Table05BitmapBlockModel(byte[] data)
                {
                    Data = data;
                }

                public byte[] Data { get; set; }
            }

            [TableModelInfo(1040855313u)]
            public class Table06Model : ITableModel
            {
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            [TableModelInfo(1123611834u)]
            public class Table07Model : ITableModel
            {
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// A version followed by exactly three bytes, kept as Unk2.
            /// </summary>
            [TableModelInfo(1156008438u)]
            public class Table08Model : ITableModel
            {
                public int Version { get; set; }
                public byte[] Unk2 { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    Unk2 = new byte[] { data[pos + 4], data[pos + 5], data[pos + 6] };
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// A version followed by one 32-bit value.
            /// </summary>
            [TableModelInfo(1236347683u)]
            public class Table09Model : ITableModel
            {
                public int Version { get; set; }
                public uint Unk2 { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    Unk2 = BitConverter.ToUInt32(data, pos + 4);
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            [TableModelInfo(1703255730u)]
            public class Table10Model : ITableModel
            {
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// Six sections in a fixed order, each helper moving pos past what it read: a table, a
            /// 16-byte block, a key list, a second 16-byte block, a second key list and a second
            /// table.
            /// </summary>
            [TableModelInfo(1774819204u)]
            public class Table11Model : ITableModel
            {
                public ushort[][] Unk1_table1 { get; set; }
                public byte[] Unk2 { get; set; }
                public ResourceKeyITGUsageIndexedModel[] ResourceKeys1 { get; set; }
                public byte[] Unk4 { get; set; }
                public ResourceKeyITGUsageIndexedModel[] ResourceKeys2 { get; set; }
                public ushort[][] Unk6_table2 { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Unk1_table1 = ReadTable(data, ref pos);
                    Unk2 = ReadEmptyBlock(data, ref pos);
                    ResourceKeys1 = ReadResourceKeys(data, ref pos);
                    Unk4 = ReadEmptyBlock(data, ref pos);
                    ResourceKeys2 = ReadResourceKeys(data, ref pos);
                    Unk6_table2 = ReadTable(data, ref pos);
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }

                /// <summary>
                /// A 32-bit row count, then rows of four 16-bit values, 8 bytes per row.
                /// </summary>
                private ushort[][] ReadTable(byte[] data, ref int pos)
                {
                    var items = new ushort[BitConverter.ToInt32(data, pos)][];
                    pos += 4;

                    for (var i = 0; i < items.Length; i++, pos += 8)
                    {
                        items[i] = new ushort[]
                        {
                            BitConverter.ToUInt16(data, pos),
                            BitConverter.ToUInt16(data, pos + 2),
                            BitConverter.ToUInt16(data, pos + 4),
                            BitConverter.ToUInt16(data, pos + 6),
                        };
                    }

                    return items;
                }

                /// <summary>
                /// Returns the next 16 bytes unchanged. The finally moves pos past them only after
                /// the array is built, so all reads use the starting pos.
                /// </summary>
                private byte[] ReadEmptyBlock(byte[] data, ref int pos)
                {
                    try
                    {
                        return new byte[]
                        {
                            data[pos], data[pos + 1], data[pos + 2], data[pos + 3],
                            data[pos + 4], data[pos + 5], data[pos + 6], data[pos + 7],
                            data[pos + 8], data[pos + 9], data[pos + 10], data[pos + 11],
                            data[pos + 12], data[pos + 13], data[pos + 14], data[pos + 15],
                        };
                    }
                    finally
                    {
                        pos += 16;
                    }
                }

                /// <summary>
                /// A 32-bit count, then 24-byte records: a 16-byte key whose 64-bit part comes
                /// first, then a 32-bit index and a 32-bit usage.
                /// </summary>
                private ResourceKeyITGUsageIndexedModel[] ReadResourceKeys(byte[] data, ref int pos)
                {
                    var items = new ResourceKeyITGUsageIndexedModel[BitConverter.ToInt32(data, pos)];
                    pos += 4;
                    for (var i = 0; i < items.Length; i++, pos += 24)
                    {
                        items[i] = new ResourceKeyITGUsageIndexedModel(
                            new ResourceKeyInstanceFirst(BitConverter.ToUInt64(data, pos), BitConverter.ToUInt32(data, pos + 8), BitConverter.ToUInt32(data, pos + 12)), 
                            BitConverter.ToInt32(data, pos + 16), BitConverter.ToInt32(data, pos + 20));
                    }
                    return items;
                }
            }

            [TableModelInfo(2067194067u)]
            public class Table12Model : ITableModel
            {
                public int Version { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            [TableModelInfo(2282844662u)]
            public class Table13Model : ITableModel
            {
                public int Version { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// A version, a 32-bit value and a 16-bit item count (10 bytes), then per item a 16-bit
            /// index followed by a variable-length item read by ReadItem.
            /// </summary>
            [TableModelInfo(2425094600u)]
            public class Table14Model : ITableModel
            {
                public int Version { get; set; }
                public uint Unk2_hash { get; set; }
                public Table14AIndexedModel[] Unk3_items { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    Unk2_hash = BitConverter.ToUInt32(data, pos + 4);
                    // The item count is unsigned 16-bit, so it allows up to 65535 items.
                    Unk3_items = new Table14AIndexedModel[BitConverter.ToUInt16(data, pos + 8)];
                    pos += 10;

                    for (var i = 0; i < Unk3_items.Length; i++)
                    {
                        Unk3_items[i] = new Table14AIndexedModel
                        {
                            Index = ReadIndex(data, ref pos),
                            Unk2_item = ReadItem(data, ref pos)
                        };
                    }
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }

                /// <summary>
                /// Reads the 16-bit value at the old pos while moving pos forward by 2 in the same
                /// expression.
                /// </summary>
                private short ReadIndex(byte[] data, ref int pos) => BitConverter.ToInt16(data, (pos += 2) - 2);

                /// <summary>
                /// Reads a fixed 12-byte start, a version-dependent extra field, grouped records, a
                /// 16-byte block and a key list. The item's own Version, not the table's, selects
                /// the layout.
                /// </summary>
                private Table14AModel ReadItem(byte[] data, ref int pos)
                {
                    var item = new Table14AModel
                    {
                        Version = BitConverter.ToInt16(data, pos),
                        Index = BitConverter.ToInt16(data, pos + 2),
                        Unk3 = BitConverter.ToUInt16(data, pos + 4),
                        Unk4 = BitConverter.ToUInt16(data, pos + 6),
                        Unk5 = BitConverter.ToSingle(data, pos + 8)
                    };
                    pos += 12;

                    // Item versions 31 and 32 carry one byte (Unk6), and 35 and above carry a
                    // float (Unk7). Versions 33, 34 and any below 31 carry neither.
                    if (item.Version >= 31)
                    {
                        if (item.Version < 33)
                        {
                            item.Unk6 = data[pos];
                            pos += 1;
                        }
                        else if (item.Version >= 35)
                        {
                            item.Unk7 = BitConverter.ToSingle(data, pos);
                            pos += 4;
                        }
                    }

                    // Number of 32-bit values in each inner record: 11 for version 31 and for 35
                    // and above, 10 otherwise. Each record is 1 + count × 4 bytes. Example:
                    // version 32 gives 10 values and 41-byte records; version 35 gives 11 values
                    // and 45-byte records.
                    var ushearraycount = item.Version == 31 ? (short)11 : item.Version >= 35 ? (short)11 : (short)10;
                    item.Unk8_items = new Table14AAModel[BitConverter.ToUInt16(data, pos)];
                    pos += 2;
                    for (var j = 0; j < item.Unk8_items.Length; j++)
                    {
                        // Each group stores its count once, then all its 16-bit values, then the
                        // same number of inner records, so both arrays of a group have equal
                        // length.
                        var count = BitConverter.ToUInt16(data, pos);
                        pos += 2;
                        item.Unk8_items[j] = new Table14AAModel
                        {
                            Unk1_items = new ushort[count],
                            Unk2_items = new Table14AAAModel[count]
                        };

                        for (var k = 0; k < count; k++)
                        {
                            item.Unk8_items[j].Unk1_items[k] = BitConverter.ToUInt16(data, pos);
                            pos += 2;
                        }

                        for (var k = 0; k < count; k++)
                        {
                            item.Unk8_items[j].Unk2_items[k] = new Table14AAAModel
                            {
                                Unk1 = data[pos],
                                Unk2_items = ReadUIntArray(data, pos + 1, ushearraycount)
                            };
                            // count << 2 is count × 4 bytes of values, plus the leading byte.
                            pos += (ushearraycount << 2) + 1;
                        }
                    }

                    item.Unk9 = ReadEmptyBlock(data, ref pos);

                    // A 32-bit count, then 24-byte key records laid out as in Table11Model.
                    item.ResourceKeys = new ResourceKeyITGUsageIndexedModel[BitConverter.ToInt32(data, pos)];
                    pos += 4;
                    for (var j = 0; j < item.ResourceKeys.Length; j++, pos += 24)
                    {
                        item.ResourceKeys[j] = new ResourceKeyITGUsageIndexedModel
                        {
                            Key = new ResourceKeyInstanceFirst(
                                BitConverter.ToUInt64(data, pos), 
                                BitConverter.ToUInt32(data, pos + 8), 
                                BitConverter.ToUInt32(data, pos + 12)),
                            Index = BitConverter.ToInt32(data, pos + 16),
                            Usage = BitConverter.ToInt32(data, pos + 20)
                        };
                    }

                    return item;
                }

                /// <summary>
                /// Picks an unrolled reader for the two counts ReadItem produces and a loop for any
                /// other count; all three return the same values for the same count.
                /// </summary>
                private uint[] ReadUIntArray(byte[] data, int pos, int count)
                {
                    if (count == 10)
                    {
                        return ReadUIntArray10(data, pos);
                    }
                    else if (count == 11)
                    {
                        return ReadUIntArray11(data, pos);
                    }
                    else
                    {
                        return ReadUIntArrayAny(data, pos, count);
                    }
                }

                private uint[] ReadUIntArray10(byte[] data, int pos) => new uint[]
                {
                    BitConverter.ToUInt32(data, pos), 
                    BitConverter.ToUInt32(data, pos + 4), 
                    BitConverter.ToUInt32(data, pos + 8), 
                    BitConverter.ToUInt32(data, pos + 12), 
                    BitConverter.ToUInt32(data, pos + 16), 
                    BitConverter.ToUInt32(data, pos + 20), 
                    BitConverter.ToUInt32(data, pos + 24), 
                    BitConverter.ToUInt32(data, pos + 28), 
                    BitConverter.ToUInt32(data, pos + 32), 
                    BitConverter.ToUInt32(data, pos + 36)
                };

                private uint[] ReadUIntArray11(byte[] data, int pos) => new uint[]
                {
                    BitConverter.ToUInt32(data, pos), 
                    BitConverter.ToUInt32(data, pos + 4), 
                    BitConverter.ToUInt32(data, pos + 8), 
                    BitConverter.ToUInt32(data, pos + 12), 
                    BitConverter.ToUInt32(data, pos + 16), 
                    BitConverter.ToUInt32(data, pos + 20), 
                    BitConverter.ToUInt32(data, pos + 24), 
                    BitConverter.ToUInt32(data, pos + 28), 
                    BitConverter.ToUInt32(data, pos + 32), 
                    BitConverter.ToUInt32(data, pos + 36), 
                    BitConverter.ToUInt32(data, pos + 40)
                };

                /// <summary>
                /// General form: value i comes from pos + i × 4.
                /// </summary>
                private uint[] ReadUIntArrayAny(byte[] data, int pos, int count)
                {
                    var values = new uint[count];
                    for (var i = 0; i < count; i++)
                    {
                        values[i] = BitConverter.ToUInt32(data, pos + (i << 2));
                    }
                    return values;
                }

                /// <summary>
                /// Same as ReadEmptyBlock in Table11Model: returns 16 bytes unchanged, then moves
                /// pos past them.
                /// </summary>
                private byte[] ReadEmptyBlock(byte[] data, ref int pos)
                {
                    try
                    {
                        return new byte[]
                        {
                            data[pos], data[pos + 1], data[pos + 2], data[pos + 3],
                            data[pos + 4], data[pos + 5], data[pos + 6], data[pos + 7],
                            data[pos + 8], data[pos + 9], data[pos + 10], data[pos + 11],
                            data[pos + 12], data[pos + 13], data[pos + 14], data[pos + 15],
                        };
                    }
                    finally
                    {
                        pos += 16;
                    }
                }
            }

            public class Table14AIndexedModel
            {
                public short Index { get; set; }
                public Table14AModel Unk2_item { get; set; }
            }

            /// <summary>
            /// Unk6 is set only for item versions 31 and 32, and Unk7 only for 35 and above;
            /// otherwise each stays 0.
            /// </summary>
            public class Table14AModel
            {
                public short Version { get; set; }
                public short Index { get; set; }
                public ushort Unk3 { get; set; }
                public ushort Unk4 { get; set; }
                public float Unk5 { get; set; }
                public byte Unk6 { get; set; }
                public float Unk7 { get; set; }
                public Table14AAModel[] Unk8_items { get; set; }
                public byte[] Unk9 { get; set; }
                public ResourceKeyITGUsageIndexedModel[] ResourceKeys { get; set; }
            }

            /// <summary>
            /// The two arrays have the same length, one entry for each record of the group.
            /// </summary>
            public class Table14AAModel
            {
                public ushort[] Unk1_items { get; set; }
                public Table14AAAModel[] Unk2_items { get; set; }
            }

            public class Table14AAAModel
            {
                public byte Unk1 { get; set; }
                public uint[] Unk2_items { get; set; }
            }

            [TableModelInfo(2434334207u)]
            public class Table15Model : ITableModel
            {
                public int Version { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            [TableModelInfo(2482231023u)]
            public class Table16Model : ITableModel
            {
                public int Version { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            [TableModelInfo(2874388677u)]
            public class Table17Model : ITableModel
            {
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// A 29-byte fixed start (version, four 32-bit values, a float, a 32-bit value and a
            /// byte), then a count-prefixed list whose record size depends on Version.
            /// </summary>
            [TableModelInfo(3285814088u)]
            public class Table18Model : ITableModel
            {
                public int Version { get; set; }
                public uint[] Unk2 { get; set; }
                public float Unk3 { get; set; }
                public uint Unk4 { get; set; }
                public byte Unk5 { get; set; }
                public Table18AModel[] Unk6_items { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    Unk2 = new uint[]
                    {
                        BitConverter.ToUInt32(data, pos + 4),
                        BitConverter.ToUInt32(data, pos + 8),
                        BitConverter.ToUInt32(data, pos + 12),
                        BitConverter.ToUInt32(data, pos + 16)
                    };
                    Unk3 = BitConverter.ToSingle(data, pos + 20);
                    Unk4 = BitConverter.ToUInt32(data, pos + 24);
                    Unk5 = data[pos + 28];
                    // 4 + 16 + 4 + 4 + 1 = 29 bytes.
                    pos += 29;

                    // From Version 12 each record carries seven floats (149 bytes), before that
                    // three (133 bytes). The 16-byte difference is the four extra floats, and
                    // everything after them moves by 16.
                    if (Version > 11)
                    {
                        ReadItemsV12(data, ref pos);
                    }
                    else
                    {
                        ReadItems(data, ref pos);
                    }
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }

                /// <summary>
                /// Record layout: a 32-bit index, five 16-byte keys (80 bytes at +4), a 32-bit
                /// value at +84, six 32-bit values at +88, a byte at +112, seven floats from +113,
                /// and two 32-bit values at +141 and +145.
                /// </summary>
                private void ReadItemsV12(byte[] data, ref int pos)
                {
                    Unk6_items = new Table18AModel[BitConverter.ToInt32(data, pos)];
                    pos += 4;
                    for (var i = 0; i < Unk6_items.Length; i++)
                    {
                        Unk6_items[i] = new Table18AModel
                        {
                            Index = BitConverter.ToInt32(data, pos),
                            ResourceKeys = ReadResourceKeys(data, pos + 4),
                            Unk3 = BitConverter.ToUInt32(data, pos + 84),
                            Unk4 = new uint[]
                            {
                                BitConverter.ToUInt32(data, pos + 88), 
                                BitConverter.ToUInt32(data, pos + 92), 
                                BitConverter.ToUInt32(data, pos + 96), 
                                BitConverter.ToUInt32(data, pos + 100), 
                                BitConverter.ToUInt32(data, pos + 104), 
                                BitConverter.ToUInt32(data, pos + 108)
                            },
                            Unk5 = data[pos + 112],
                            Unk6 = new float[]
                            {
                                BitConverter.ToSingle(data, pos + 113), 
                                BitConverter.ToSingle(data, pos + 117), 
                                BitConverter.ToSingle(data, pos + 121), 
                                BitConverter.ToSingle(data, pos + 125), 
                                BitConverter.ToSingle(data, pos + 129), 
                                BitConverter.ToSingle(data, pos + 133), 
                                BitConverter.ToSingle(data, pos + 137)
                            },
                            Unk7_flags = BitConverter.ToUInt32(data, pos + 141),
                            Unk8 = BitConverter.ToUInt32(data, pos + 145)
                        };
                        pos += 149;
                    }
                }

                /// <summary>
                /// Same layout as ReadItemsV12 up to +112, then three floats from +113 and the two
                /// 32-bit values at +125 and +129.
                /// </summary>
                private void ReadItems(byte[] data, ref int pos)
                {
                    Unk6_items = new Table18AModel[BitConverter.ToInt32(data, pos)];
                    pos += 4;
                    for (var i = 0; i < Unk6_items.Length; i++)
                    {
                        Unk6_items[i] = new Table18AModel
                        {
                            Index = BitConverter.ToInt32(data, pos),
                            ResourceKeys = ReadResourceKeys(data, pos + 4),
                            Unk3 = BitConverter.ToUInt32(data, pos + 84),
                            Unk4 = new uint[]
                            {
                                BitConverter.ToUInt32(data, pos + 88), 
                                BitConverter.ToUInt32(data, pos + 92), 
                                BitConverter.ToUInt32(data, pos + 96), 
                                BitConverter.ToUInt32(data, pos + 100), 
                                BitConverter.ToUInt32(data, pos + 104), 
                                BitConverter.ToUInt32(data, pos + 108)
                            },
                            Unk5 = data[pos + 112],
                            Unk6 = new float[]
                            {
                                BitConverter.ToSingle(data, pos + 113), 
                                BitConverter.ToSingle(data, pos + 117), 
                                BitConverter.ToSingle(data, pos + 121)
                            },
                            Unk7_flags = BitConverter.ToUInt32(data, pos + 125),
                            Unk8 = BitConverter.ToUInt32(data, pos + 129)
                        };
                        pos += 133;
                    }
                }

                /// <summary>
                /// Five consecutive 16-byte keys. pos is a local copy, so the caller's position
                /// does not move, and callers count the 80 bytes in their fixed offsets.
                /// </summary>
                private ResourceKey[] ReadResourceKeys(byte[] data, int pos)
                {
                    var res = new ResourceKey[5];
                    for (var i = 0; i < 5; i++)
                    {
                        res[i] = new ResourceKey(BitConverter.ToUInt32(data, pos), BitConverter.ToUInt32(data, pos + 4), BitConverter.ToUInt64(data, pos + 8));
                        pos += 16;
                    }
                    return res;
                }
            }

            public class Table18AModel
            {
                public int Index { get; set; }
                public ResourceKey[] ResourceKeys { get; set; }
                public uint Unk3 { get; set; }
                public uint[] Unk4 { get; set; }
                public byte Unk5 { get; set; }
                public float[] Unk6 { get; set; }
                public uint Unk7_flags { get; set; }
                public uint Unk8 { get; set; }
            }

            [TableModelInfo(3315290771u)]
            public class Table19Model : ITableModel
            {
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// A version, a 32-bit length, then a protobuf payload of that length.
            /// </summary>
            [TableModelInfo(3325813684u)]
            public class Table20Model : ITableModel
            {
                public int Version { get; set; }

                public byte[] LotObjectListData { get; set; }

                public LotObjectList LotObjectList { get; set; }

                /// <summary>
                /// With raw set, the payload is copied as bytes into LotObjectListData; otherwise
                /// it is decoded into LotObjectList, so only one of the two is filled. The
                /// CommonTableData properties always pass false, so Table20 read through them is
                /// decoded.
                /// </summary>
                public void Parse(byte[] data, int pos, int end = -1, bool raw = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    var size = BitConverter.ToInt32(data, pos + 4);
                    if (raw)
                    {
                        LotObjectListData = new byte[size];
                        Buffer.BlockCopy(data, pos + 8, LotObjectListData, 0, size);
                    }
                    else
                    {
                        LotObjectList = ProtoFactory.CreateMessage<LotObjectList>(new ArraySegment<byte>(data, pos + 8, size), 0);
                    }
                    pos += 8 + size;
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            [TableModelInfo(3373294709u)]
            public class Table21Model : ITableModel
            {
                public int Version { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            [TableModelInfo(3782893869u)]
            public class Table22Model : ITableModel
            {
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// One entry of Table23Model. Either the raw bytes or the decoded configuration is set,
            /// and the other is null.
            /// </summary>
            public class Table23AModel
            {
                public ulong Id1 { get; set; }
                public ulong Id2 { get; set; }
                public byte[] RestaurantConfigurationData { get; set; }
                public RestaurantConfiguration RestaurantConfiguration { get; set; }
            }

            /// <summary>
            /// A 14-byte start (version, 64-bit id, 16-bit value). From Version 4 a count-prefixed
            /// list of entries follows, and from Version 5 a trailing 32-bit value.
            /// </summary>
            [TableModelInfo(3871070174u)]
            public class Table23Model : ITableModel
            {
                public int Version { get; set; }
                public ulong Id { get; set; }
                public ushort Unk3 { get; set; }
                public Table23AModel[] Unk4_items { get; set; }
                public uint Unk5 { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool raw = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    Id = BitConverter.ToUInt64(data, pos + 4);
                    Unk3 = BitConverter.ToUInt16(data, pos + 12);
                    pos += 14;

                    if (Version > 3)
                    {
                        Unk4_items = new Table23AModel[BitConverter.ToInt32(data, pos)];
                        pos += 4;
                        if (raw)
                        {
                            for (var i = 0; i < Unk4_items.Length; i++)
                            {
                                // Id1 is read at pos; Id2 is read at pos + 8 while pos moves 16
                                // ahead, so the payload reader starts after both ids.
                                Unk4_items[i] = new Table23AModel
                                {
                                    Id1 = BitConverter.ToUInt64(data, pos), 
                                    Id2 = BitConverter.ToUInt64(data, (pos += 16) - 8),
                                    RestaurantConfigurationData = ReadItemRaw(data, ref pos),
                                    RestaurantConfiguration = null
                                };
                            }
                        }
                        else
                        {
                            for (var i = 0; i < Unk4_items.Length; i++)
                            {
                                Unk4_items[i] = new Table23AModel
                                {
                                    Id1 = BitConverter.ToUInt64(data, pos),
                                    Id2 = BitConverter.ToUInt64(data, (pos += 16) - 8),
                                    RestaurantConfigurationData = null,
                                    RestaurantConfiguration = ReadItem(data, ref pos)
                                };
                            }
                        }
                    }

                    if (Version > 4)
                    {
                        Unk5 = BitConverter.ToUInt32(data, pos);
                        pos += 4;
                    }
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }

                /// <summary>
                /// A 32-bit length, then the payload. A length of 0 or less returns null and skips
                /// only the 4-byte length.
                /// </summary>
                private RestaurantConfiguration ReadItem(byte[] data, ref int pos)
                {
                    var size = BitConverter.ToInt32(data, pos);
                    pos += 4;
                    if (size > 0)
                    {
                        // The finally moves pos past the payload even when decoding throws, though
                        // the exception still leaves Parse.
                        try
                        {
                            return ProtoFactory.CreateMessage<RestaurantConfiguration>(new ArraySegment<byte>(data, pos, size), 0);
                        }
                        finally
                        {
                            pos += size;
                        }
                    }

                    return null;
                }

                /// <summary>
                /// Always moves pos by 4 + size and always returns an array, empty when the length
                /// is 0.
                /// </summary>
                private byte[] ReadItemRaw(byte[] data, ref int pos)
                {
                    var size = BitConverter.ToInt32(data, pos);
                    var value = new byte[size];
                    if (size > 0)
                    {
                        Buffer.BlockCopy(data, pos + 4, value, 0, size);
                    }
                    pos += 4 + size;
                    return value;
                }
            }

            [TableModelInfo(4062213290u)]
            public class Table24Model : ITableModel
            {
                public int Version { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                { }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// Four 32-bit values and a 32-bit count, then 24-byte key records as in Table11Model.
            /// </summary>
            [TableModelInfo(4172807529u)]
            public class Table25Model : ITableModel
            {
                public uint[] Unk1 { get; set; }
                public ResourceKeyITGUsageIndexedModel[] ResourceKeys { get; set; }

                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Unk1 = new uint[]
                    {
                        BitConverter.ToUInt32(data, pos), 
                        BitConverter.ToUInt32(data, pos + 4), 
                        BitConverter.ToUInt32(data, pos + 8), 
                        BitConverter.ToUInt32(data, pos + 12)
                    };
                    // The count sits at pos + 16, after the four values, so pos moves 20 before
                    // the records.
                    ResourceKeys = new ResourceKeyITGUsageIndexedModel[BitConverter.ToInt32(data, pos + 16)];
                    pos += 20;
                    for (var i = 0; i < ResourceKeys.Length; i++, pos += 24)
                    {
                        ResourceKeys[i] = new ResourceKeyITGUsageIndexedModel
                        {
                            Key = new ResourceKeyInstanceFirst(BitConverter.ToUInt64(data, pos), BitConverter.ToUInt32(data, pos + 8), BitConverter.ToUInt32(data, pos + 12)),
                            Index = BitConverter.ToInt32(data, pos + 16),
                            Usage = BitConverter.ToInt32(data, pos + 20)
                        };
                    }
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }
            }

            [TableModelInfo(4208247409u)]
            public class Table26Model : ITableModel
            {
                public int Version { get; set; }
                public Table26AModel[] Unk2_items { get; set; }

                /// <summary>
                /// A version and a 32-bit count, then 85-byte records: a 32-bit value, five 16-byte
                /// keys at +4 and a flag byte at +84.
                /// </summary>
                public void Parse(byte[] data, int pos, int end = -1, bool option = false)
                {
                    Version = BitConverter.ToInt32(data, pos);
                    Unk2_items = new Table26AModel[BitConverter.ToInt32(data, pos + 4)];
                    pos += 8;
                    // 4 + 80 + 1 = 85, the stride between records.
                    for (var i = 0; i < Unk2_items.Length; i++, pos += 85)
                    {
                        Unk2_items[i] = new Table26AModel
                        {
                            Unk1 = BitConverter.ToUInt32(data, pos),
                            ResourceKeys = ReadResourceKeys(data, pos + 4),
                            Unk3_flags = data[pos + 84]
                        };
                    }
                }

                public byte[] Unparse(bool option = false)
                {
                    // Will throw NotSupportException
                    throw new NotSupportedException();
                }

                /// <summary>
                /// Same as Table18Model's reader: five keys read from a local pos, leaving the
                /// caller's position unchanged.
                /// </summary>
                private ResourceKey[] ReadResourceKeys(byte[] data, int pos)
                {
                    var keys = new ResourceKey[5];
                    for (var i = 0; i < 5; i++)
                    {
                        keys[i] = new ResourceKey(BitConverter.ToUInt32(data, pos), BitConverter.ToUInt32(data, pos + 4), BitConverter.ToUInt64(data, pos + 8));
                        pos += 16;
                    }
                    return keys;
                }
            }

            public class Table26AModel
            {
                public uint Unk1 { get; set; }
                public ResourceKey[] ResourceKeys { get; set; }
                public byte Unk3_flags { get; set; }
            }
            #endregion
            /// <summary>
            /// A key plus two 32-bit values, the 24-byte record form used by Table11Model,
            /// Table14Model and Table25Model.
            /// </summary>
            [DebuggerDisplay("{Key}-{Index}-{Usage}")]
            public struct ResourceKeyITGUsageIndexedModel
            {
                public ResourceKeyInstanceFirst Key;
                public int Index;
                public int Usage;

                public ResourceKeyITGUsageIndexedModel(ResourceKeyInstanceFirst key, int index, int usage)
                {
                    Key = key;
                    Index = index;
                    Usage = usage;
                }

                public override string ToString()
                {
                    return string.Format("{0}-{1}-{2}", Key, Index, Usage);
                }
            }

            /// <summary>
            /// A key plus a 32-bit usage, the 20-byte record form used by Table05Model.
            /// </summary>
            [DebuggerDisplay("{Key}-{Usage}")]
            public struct ResourceKeyUsageModel
            {
                public ResourceKey Key;
                public int Usage;

                public ResourceKeyUsageModel(ResourceKey key, int usage)
                {
                    Key = key;
                    Usage = usage;
                }

                public override string ToString()
                {
                    return string.Format("{0}-{1}", Key, Usage);
                }
            }
        }

        #endregion

        /// <summary>
        /// Not set by Parse when the data starts directly with an LDNB block.
        /// </summary>
        public ArchitectureMetaData Metadata { get; set; }

        /// <summary>
        /// Set by every Parse call that completes.
        /// </summary>
        public LDNBModel LDNB { get; set; }

        /// <summary>
        /// Returns the number of bytes consumed from pos, measured to the end of the last LDNB
        /// table. bpversion decides how much metadata may come first. With 0, the block may start
        /// at pos with no metadata. With 0 or 1, it may follow the fallback list alone. Otherwise,
        /// or when the magic is not found, the embedded image list is read before the block.
        /// </summary>
        public int Parse(byte[] data, int pos, int bpversion = 0)
        {
            var start = pos;

            // The block starts at pos, so no metadata is read and Metadata keeps its previous
            // value.
            if (bpversion == 0x00 && BitConverter.ToUInt32(data, pos) == 0x424e_444c) // "LDNB"
            {
                LDNB = new LDNBModel();
                LDNB.Parse(data, pos);

                return LDNB.TableEntries[LDNB.TableEntries.Count - 1].End - start;
            }

            // The metadata starts with its version and a count of fallback pairs, 8 bytes before
            // the pairs.
            Metadata = new ArchitectureMetaData { Version = BitConverter.ToInt32(data, pos) };
            
            var count = BitConverter.ToInt32(data, pos + 4);
            Metadata.ObjectFallbacks = new Dictionary<ulong, ulong>(count);
            pos += 8;
            // Pair i sits at pos + i × 16, with the key in the first 8 bytes and the value in the
            // next 8.
            for (var i = 0; i < count; i++)
            {
                Metadata.ObjectFallbacks[BitConverter.ToUInt64(data, pos + (i << 4))] = BitConverter.ToUInt64(data, pos + (i << 4) + 8);
            }
            // Example: 3 distinct pairs move pos 48 bytes, to the byte after the last pair.
            pos += Metadata.ObjectFallbacks.Count << 4;

            // For bpversion 0 and 1 the LDNB block may follow the fallbacks directly, with no
            // image list, and EmbeddedImageList then stays null.
            if (bpversion <= 1 && BitConverter.ToUInt32(data, pos) == 0x424e_444c) // "LDNB"
            {
                LDNB = new LDNBModel();
                LDNB.Parse(data, pos);

                return LDNB.TableEntries[LDNB.TableEntries.Count - 1].End - start;
            }

            // A 32-bit image count; the count variable is reused for the images.
            Metadata.EmbeddedImageList = new Dictionary<ulong, ArraySegment<byte>>(count = BitConverter.ToInt32(data, pos));
            pos += 4;
            for (var i = 0; i < count; i++)
            {
                // Each image record is a 64-bit id, a 32-bit length and the image bytes; the
                // segment covers the bytes in place without copying them.
                Metadata.EmbeddedImageList[BitConverter.ToUInt64(data, pos)] = new ArraySegment<byte>(data, pos + 12, BitConverter.ToInt32(data, pos + 8));
                // Example: a 500-byte image moves pos by 512.
                pos += 12 + BitConverter.ToInt32(data, pos + 8);
            }

            // The LDNB block must follow the images; LDNBHeader.Parse throws InvalidDataException
            // if the magic is not there.
            LDNB = new LDNBModel();
            LDNB.Parse(data, pos);

            // The last entry's End is absolute, so subtracting start gives the total bytes,
            // metadata included.
            return LDNB.TableEntries[LDNB.TableEntries.Count - 1].End - start;
        }

        /// <summary>
        /// Rebuilding the whole record is not supported; single tables are written back through
        /// CommonTableData.UpdateMessage.
        /// </summary>
        public void UpdateData()
        {
            // Will throw NotSupportException
            throw new NotSupportedException();
        }
    }
}
