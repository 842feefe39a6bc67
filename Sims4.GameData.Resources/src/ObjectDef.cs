/*
 * Reads a binary object-definition resource from a file or a seekable stream and exposes its
 * values by 32-bit property id. Parse reads a version and the absolute position of a property
 * table. Each table row gives an id and the absolute position of that property's data. Parse seeks
 * to each position, decodes the value with a switch on the id, and adds it to a
 * PropertyCollection. The collection keeps one list per value kind plus an entry array that maps
 * each id to a type code and an index into that kind's list; the typed getters, the indexer,
 * GetProperty and the enumerator all resolve values through those entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Sims4.GameData.Component.Keys;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// The whole resource is parsed during construction; any exception from a recognised property's
    /// decoding leaves the constructor unfinished.
    /// </summary>
    public class ObjectDef
    {
        #region Enums

        /// <summary>
        /// Ids as they appear in the property table; Parse's switch picks the decoding for each,
        /// and ids missing from this enum are still kept as raw bytes.
        /// </summary>
        public enum PropertyType : uint
        {
            /// <summary>
            /// name of the object.
            /// </summary>
            ObjectName = 0xE7F07786,
            /// <summary>
            /// Decoded the same way as ObjectName: a length-prefixed block turned into an ASCII
            /// string.
            /// </summary>
            TuningName = 0x790FA4BC,
            /// <summary>
            /// Read as a little-endian 64-bit value and stored as ulong, so GetUInt64 returns it.
            /// </summary>
            TuningIID = 0xB994039B,
            /// <summary>
            /// reference to the thumbnail.
            /// </summary>
            ThumbnailReference = 0xCADED888,
            /// <summary>
            /// reference to the rig.
            /// </summary>
            RigReference = 0xE206AE4F,
            /// <summary>
            /// reference to the slot.
            /// </summary>
            SlotReference = 0x8A85AFF3,
            /// <summary>
            /// reference to the model file.
            /// </summary>
            ModelReference = 0x8D20ACC6,
            /// <summary>
            /// reference to the footprint.
            /// </summary>
            FootPrintReference = 0x6C737AD8,
            /// <summary>
            /// IIDArray
            /// </summary>
            IIDArray32 = 0xE6E421FB,
            /// <summary>
            /// Decoded as a length-prefixed ASCII string, like ObjectName.
            /// </summary>
            MaterialVariantName = 0xECD5A95F,
            /// <summary>
            /// price of the object.
            /// </summary>
            SimoleonPrice32 = 0xE4F4FAA4,
            /// <summary>
            /// Count-prefixed array of singles, stored as float[] and read back with GetSingles.
            /// </summary>
            EnvScoresArrayF = 0xDCD08394,
            /// <summary>
            /// TAGArray16
            /// </summary>
            TAGArray16 = 0x2172AEBE,
            /// <summary>
            /// A single float, read back with GetSingle.
            /// </summary>
            PosEnvScoreF = 0x7236BEEA,
            /// <summary>
            /// Read as one byte and stored as bool, true when the byte is above zero.
            /// </summary>
            Bool_0xec3712e6 = 0xEC3712E6,
            /// <summary>
            /// Stored as ulong alongside TuningIID.
            /// </summary>
            UInt64_0x52f7f4bc = 0x52F7F4BC,
            Byte_0x1f1c4f7b = 0x1F1C4F7B,
            /// <summary>
            /// Two consecutive 32-bit values stored together as a uint[] of length two.
            /// </summary>
            UInt32x2_0x2143974c = 0x2143974C,
            /// <summary>
            /// Despite its name this id is stored as a byte, so GetBool finds nothing for it and
            /// GetByte must be used.
            /// </summary>
            Bool_0xac8e1bc0 = 0xAC8E1BC0,
            Bool_0x62e8e630 = 0x62E8E630,
            UInt32_0x4233f8a0 = 0x4233F8A0,
            /// <summary>
            /// Its data is a length-prefixed raw block stored as byte[].
            /// </summary>
            _0xf3936a90 = 0xF3936A90
        }

        #endregion Enums

        #region Structs

        /// <summary>
        /// One row of the property table: the id and the absolute stream position of its data.
        /// </summary>
        private struct Entry
        {
            /// <summary>
            /// Type of the property.
            /// </summary>
            public PropertyType type;
            /// <summary>
            /// Offset of the property from the start of the file.
            /// </summary>
            public uint offset;
        }

        #endregion Structs

        #region Classes

        /// <summary>
        /// Collection class for properties.
        /// </summary>
        public class PropertyCollection : IEnumerable
        {
            #region Structs

            /// <summary>
            /// Maps a property id to a type code (1 to 9, 11, 12 or 20) and an index into the list
            /// that holds values of that code.
            /// </summary>
            private struct Entry
            {
                public PropertyType key;
                public int type;
                public int index;
            }

            #endregion Structs

            #region Classes

            /// <summary>
            /// Enumerator class.
            /// </summary>
            private class Enumerator : IEnumerator<KeyValuePair<PropertyType, object>>
            {
                #region Constructors

                /// <summary>
                /// Starts before the first element, so MoveNext must be called before Current.
                /// </summary>
                public Enumerator(PropertyCollection owner)
                {
                    this.collection = owner;
                    this.index = -1;
                }

                #endregion Constructors

                #region Properties

                public KeyValuePair<PropertyType, object> Current
                {
                    get
                    {
                        // The value is produced by GetValue, so value types come back boxed and an
                        // out-of-range index throws from the array access.
                        return new KeyValuePair<PropertyType, object>(this.collection.entries[this.index].key,
                            this.collection.GetValue(this.collection.entries[this.index]));
                    }
                }

                object IEnumerator.Current
                {
                    get { return this.Current; }
                }

                #endregion Properties

                #region Functions

                /// <summary>
                /// Drops the collection reference; any later MoveNext or Current on this enumerator
                /// then throws.
                /// </summary>
                public void Dispose()
                {
                    this.collection = null;
                    this.index = -1;
                }

                public bool MoveNext()
                {
                    // Bounds by the collection's count, not the array length, so spare slots are
                    // never visited.
                    if (this.index + 1 < this.collection.count)
                    {
                        this.index++;
                        return true;
                    }
                    return false;
                }

                public void Reset()
                {
                    this.index = -1;
                }

                #endregion Functions

                #region Fields

                /// <summary>
                /// The collection being walked, and the current position, which is -1 before the
                /// first MoveNext.
                /// </summary>
                private PropertyCollection collection;
                private int index;

                #endregion Fields
            }

            #endregion Classes

            #region Constructors

            /// <summary>
            /// Parse passes the table's row count, so the array normally starts large enough for
            /// every property.
            /// </summary>
            public PropertyCollection(int capacity)
            {
                this.entries = new Entry[capacity];
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets the number of items stored in the collection.
            /// </summary>
            public int Count
            {
                // The number of added properties; the entry array can be longer.
                get { return this.count; }
            }

            /// <summary>
            /// Gets the value of the specified property.
            /// </summary>
            public object this[PropertyType key]
            {
                // Returns the first entry with this id, whatever its kind, boxed; an absent id
                // gives null.
                get { return this.GetValue(this.FindKey(key)); }
            }

            #endregion Properties

            #region Functions

            /// <summary>
            /// Every Add overload follows this pattern: create the list of its kind on first use,
            /// append the value, then record an entry with the kind's type code and the value's
            /// position in that list. Adding the same id twice keeps both, but lookups return the
            /// first.
            /// </summary>
            public void Add(PropertyType key, bool value)
            {
                if (this.items_bool == null)
                    this.items_bool = new List<bool>();
                this.items_bool.Add(value);

                // Resize runs before the write so entries[count] is inside the array.
                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 1;
                this.entries[this.count].index = this.items_bool.Count - 1;
                // count advances only after the entry is fully written.
                this.count++;
            }

            /// <summary>
            /// Type code 2, read back by GetByte.
            /// </summary>
            public void Add(PropertyType key, byte value)
            {
                if (this.items_byte == null)
                    this.items_byte = new List<byte>();
                this.items_byte.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 2;
                this.entries[this.count].index = this.items_byte.Count - 1;
                this.count++;
            }
    
            /// <summary>
            /// Type code 3, read back by GetUInt16.
            /// </summary>
            public void Add(PropertyType key, ushort value)
            {
                if (this.items_uint16 == null)
                    this.items_uint16 = new List<ushort>();
                this.items_uint16.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 3;
                this.entries[this.count].index = this.items_uint16.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Type code 4, read back by GetUInt16s; the array reference itself is stored.
            /// </summary>
            public void Add(PropertyType key, ushort[] value)
            {
                if (this.items_uint16s == null)
                    this.items_uint16s = new List<ushort[]>();
                this.items_uint16s.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 4;
                this.entries[this.count].index = this.items_uint16s.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Type code 5, read back by GetUInt32.
            /// </summary>
            public void Add(PropertyType key, uint value)
            {
                if (this.items_uint32 == null)
                    this.items_uint32 = new List<uint>();
                this.items_uint32.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 5;
                this.entries[this.count].index = this.items_uint32.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Type code 6, read back by GetUInt32s.
            /// </summary>
            public void Add(PropertyType key, uint[] value)
            {
                if (this.items_uint32s == null)
                    this.items_uint32s = new List<uint[]>();
                this.items_uint32s.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 6;
                this.entries[this.count].index = this.items_uint32s.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Type code 7, read back by GetUInt64.
            /// </summary>
            public void Add(PropertyType key, ulong value)
            {
                if (this.items_uint64 == null)
                    this.items_uint64 = new List<ulong>();
                this.items_uint64.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 7;
                this.entries[this.count].index = this.items_uint64.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Type code 8, read back by GetSingle.
            /// </summary>
            public void Add(PropertyType key, float value)
            {
                if (this.items_float == null)
                    this.items_float = new List<float>();
                this.items_float.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 8;
                this.entries[this.count].index = this.items_float.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Type code 9, read back by GetSingles.
            /// </summary>
            public void Add(PropertyType key, float[] value)
            {
                if (this.items_floats == null)
                    this.items_floats = new List<float[]>();
                this.items_floats.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 9;
                this.entries[this.count].index = this.items_floats.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Type code 20; GetResourceKeys, GetValue and the ResourceKeys property all test for
            /// this same code.
            /// </summary>
            public void Add(PropertyType key, ResourceKeyInstanceFirst[] value)
            {
                if (this.items_resourceKeys == null)
                    this.items_resourceKeys = new List<ResourceKeyInstanceFirst[]>();
                this.items_resourceKeys.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 20;
                this.entries[this.count].index = this.items_resourceKeys.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Type code 11, read back by GetString.
            /// </summary>
            public void Add(PropertyType key, string value)
            {
                if (this.items_string == null)
                    this.items_string = new List<string>();
                this.items_string.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 11;
                this.entries[this.count].index = this.items_string.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Type code 12, used for raw blocks and for ids Parse does not recognise.
            /// </summary>
            public void Add(PropertyType key, byte[] value)
            {
                if (this.items_unknown == null)
                    this.items_unknown = new List<byte[]>();
                this.items_unknown.Add(value);

                this.Resize(this.count + 1);
                this.entries[this.count].key = key;
                this.entries[this.count].type = 12;
                this.entries[this.count].index = this.items_unknown.Count - 1;
                this.count++;
            }

            /// <summary>
            /// Doubles the array when the requested count reaches its length. For example, with
            /// length 4 and three entries, Resize(4) sees 4 &lt;= 4 and copies into a new array of
            /// 8 before the fourth entry is written.
            /// </summary>
            private void Resize(int count)
            {
                if (this.entries == null)
                {
                    this.entries = new Entry[1];
                }
                else if(this.entries.Length <= count)
                {
                    
                    var buffer = new Entry[this.entries.Length * 2];
                    this.entries.CopyTo(buffer, 0);
                    this.entries = buffer;
                }
            }

            /// <summary>
            /// Returns the list index of the first entry matching both id and type code, or -1. The
            /// scan covers the whole array, including unused slots; those slots hold type 0, which
            /// no caller passes, so they never match.
            /// </summary>
            private int FindKey(PropertyType key, int type)
            {
                if (this.entries != null)
                {
                    for (int i = this.entries.Length, r = 0; r < i; r++)
                    {
                        if (this.entries[r].key == key && this.entries[r].type == type)
                            return this.entries[r].index;
                    }
                }
                return -1;
            }

            /// <summary>
            /// Returns the first entry with this id. When none exists it returns a default entry
            /// (key 0, type 0), which GetValue turns into null.
            /// </summary>
            private Entry FindKey(PropertyType key)
            {
                if (this.entries != null)
                {
                    for (int i = this.entries.Length, r = 0; r < i; r++)
                    {
                        if (this.entries[r].key == key)
                            return this.entries[r];
                    }
                }
                return new Entry();
            }

            /// <summary>
            /// Gets the specified boolean.
            /// </summary>
            public bool GetBool(PropertyType key)
            {
                // A property stored under another type code is not found here and gives false.
                var index = this.FindKey(key, 1);
                return index >= 0 && this.items_bool[index];
            }

            /// <summary>
            /// Gets the specified byte.
            /// </summary>
            public byte GetByte(PropertyType key)
            {
                // As with every scalar getter, a missing id or a different stored kind yields
                // zero.
                var index = this.FindKey(key, 2);
                if (index >= 0)
                    return this.items_byte[index];
                return 0;
            }

            /// <summary>
            /// Gets the specified UInt16.
            /// </summary>
            public ushort GetUInt16(PropertyType key)
            {
                var index = this.FindKey(key, 3);
                if (index >= 0)
                    return this.items_uint16[index];
                return 0;
            }

            /// <summary>
            /// Gets the specified UInt16 Array.
            /// </summary>
            public ushort[] GetUInt16s(PropertyType key)
            {
                // Array getters return the stored array itself, so changing its elements changes
                // the collection's value; a miss gives a new empty array.
                var index = this.FindKey(key, 4);
                if (index >= 0)
                    return this.items_uint16s[index];
                return new ushort[0];
            }

            /// <summary>
            /// Gets the specified UInt32.
            /// </summary>
            public uint GetUInt32(PropertyType key)
            {
                // Holds SimoleonPrice32 and UInt32_0x4233f8a0; UInt32x2_0x2143974c is stored as an
                // array and needs GetUInt32s.
                var index = this.FindKey(key, 5);
                if (index >= 0)
                    return this.items_uint32[index];
                return 0;
            }

            /// <summary>
            /// Gets the specified UInt32 Array.
            /// </summary>
            public uint[] GetUInt32s(PropertyType key)
            {
                var index = this.FindKey(key, 6);
                if (index >= 0)
                    return this.items_uint32s[index];
                return new uint[0];
            }

            /// <summary>
            /// Gets the specified UInt64.
            /// </summary>
            public ulong GetUInt64(PropertyType key)
            {
                // Holds TuningIID and UInt64_0x52f7f4bc.
                var index = this.FindKey(key, 7);
                if (index >= 0)
                    return this.items_uint64[index];
                return 0;
            }

            /// <summary>
            /// Gets the specified Single.
            /// </summary>
            public float GetSingle(PropertyType key)
            {
                // Holds PosEnvScoreF.
                var index = this.FindKey(key, 8);
                if (index >= 0)
                    return this.items_float[index];
                return 0;
            }

            /// <summary>
            /// Holds EnvScoresArrayF.
            /// </summary>
            public float[] GetSingles(PropertyType key)
            {
                var index = this.FindKey(key, 9);
                if (index >= 0)
                    return this.items_floats[index];
                return new float[0];
            }

            /// <summary>
            /// Holds the five reference ids; each array may be empty when its word count was below
            /// four.
            /// </summary>
            public ResourceKeyInstanceFirst[] GetResourceKeys(PropertyType key)
            {
                var index = this.FindKey(key, 20);
                if (index >= 0)
                    return this.items_resourceKeys[index];
                return new ResourceKeyInstanceFirst[0];
            }

            /// <summary>
            /// Holds the three name ids; a miss gives an empty string rather than null.
            /// </summary>
            public string GetString(PropertyType key)
            {
                var index = this.FindKey(key, 11);
                if (index >= 0)
                    return this.items_string[index];
                return string.Empty;
            }

            /// <summary>
            /// Holds _0xf3936a90 and every unrecognised id's raw bytes.
            /// </summary>
            public byte[] GetUnknown(PropertyType key)
            {
                var index = this.FindKey(key, 12);
                if (index >= 0)
                    return this.items_unknown[index];
                return new byte[0];
            }

            /// <summary>
            /// Boxes the value an entry points to. If the list for its kind is missing or shorter
            /// than the index, it returns that kind's zero or empty value instead.
            /// </summary>
            private object GetValue(Entry entry)
            {
                // Filters out the default entry returned by FindKey(key) when the id is absent.
                if (entry.key != 0 && entry.type != 0)
                {
                    switch (entry.type)
                    {
                        case 1: return ((this.items_bool?.Count ?? default(int)) > entry.index) ? this.items_bool[entry.index] : false;
                        case 2: return ((this.items_byte?.Count ?? default(int)) > entry.index) ? this.items_byte[entry.index] : (byte)0;
                        case 3: return ((this.items_uint16?.Count ?? default(int)) > entry.index) ? this.items_uint16[entry.index] : (ushort)0;
                        case 4: return ((this.items_uint16s?.Count ?? default(int)) > entry.index) ? this.items_uint16s[entry.index] : new ushort[0];
                        case 5: return ((this.items_uint32?.Count ?? default(int)) > entry.index) ? this.items_uint32[entry.index] : (uint)0;
                        case 6: return ((this.items_uint32s?.Count ?? default(int)) > entry.index) ? this.items_uint32s[entry.index] : new uint[0];
                        case 7: return ((this.items_uint64?.Count ?? default(int)) > entry.index) ? this.items_uint64[entry.index] : (ulong)0;
                        case 8: return ((this.items_float?.Count ?? default(int)) > entry.index) ? this.items_float[entry.index] : 0.0f;
                        case 9: return ((this.items_floats?.Count ?? default(int)) > entry.index) ? this.items_floats[entry.index] : new float[0];
                        case 20: return ((this.items_resourceKeys?.Count ?? default(int)) > entry.index) ? this.items_resourceKeys[entry.index] : new ResourceKeyInstanceFirst[0];
                        case 11: return ((this.items_string?.Count ?? default(int)) > entry.index) ? this.items_string[entry.index] : string.Empty;
                        case 12: return ((this.items_unknown?.Count ?? default(int)) > entry.index) ? this.items_unknown[entry.index] : new byte[0];
                    }
                }

                // Reached for the default entry and for any type code not listed above.
                return null;
            }

            /// <summary>
            /// Flattens every resource-key array into pairs tagged with its id. For example,
            /// ModelReference holding two keys yields two pairs, both keyed ModelReference.
            /// </summary>
            public IEnumerable<KeyValuePair<PropertyType, ResourceKeyInstanceFirst>> ResourceKeys
            {
                get
                {
                    if (this.count > 0)
                    {
                        // Walks the whole array; unused slots have type 0 and are skipped.
                        foreach (var entry in this.entries)
                        {
                            if (entry.type == 20)
                            {
                                foreach (var key in this.items_resourceKeys[entry.index])
                                    yield return new KeyValuePair<PropertyType, ResourceKeyInstanceFirst>(entry.key, key);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Non-generic, so foreach over the collection yields boxed
            /// KeyValuePair&lt;PropertyType, object&gt; values.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return new Enumerator(this);
            }

            #endregion Functions

            #region Fields

            /// <summary>
            /// Slots from count up to the array length hold default entries.
            /// </summary>
            private Entry[] entries;
            private int count;
            /// <summary>
            /// Each list stays null until the first Add of its kind.
            /// </summary>
            private List<bool> items_bool;
            private List<byte> items_byte;
            private List<ushort> items_uint16;
            private List<ushort[]> items_uint16s;
            private List<uint> items_uint32;
            private List<uint[]> items_uint32s;
            private List<ulong> items_uint64;
            private List<float> items_float;
            private List<float[]> items_floats;
            private List<ResourceKeyInstanceFirst[]> items_resourceKeys;
            private List<string> items_string;
            private List<byte[]> items_unknown;

            #endregion Fields
        }
        #endregion Classes

        #region Constructors
        
        /// <summary>
        /// Opens, parses and closes the file before returning.
        /// </summary>
        public ObjectDef(string filename)
        {
            this.Parse(filename);
        }

        /// <summary>
        /// The stream must be seekable with the resource starting at position 0, because every seek
        /// is absolute; the stream is left open.
        /// </summary>
        public ObjectDef(Stream stream)
        {
            this.Parse(stream);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The first 16-bit value of the resource.
        /// </summary>
        public ushort Version
        {
            get { return this.version; }
        }

        public PropertyCollection Properties
        {
            get { return this.properties; }
        }

        #endregion Properties

        #region Functions

        /// <summary>
        /// The stored box must match T exactly: SimoleonPrice32 is a uint, so
        /// GetProperty&lt;int&gt; throws InvalidCastException. An absent id yields null, which
        /// throws when T is a value type.
        /// </summary>
        public T GetProperty<T>(PropertyType type)
        {
            return (T)this.properties[type];
        }

        private void Parse(string filename)
        {
            // The using block closes the file even when parsing throws.
            using (var input = File.OpenRead(filename))
                this.Parse(input);
        }

        private void Parse(Stream stream)
        {
            // leaveOpen is true, so disposing the reader does not close the caller's stream.
            using (var r = new BinaryReader(stream, Encoding.UTF8, true))
            {
                // Header layout: 16-bit version, then the 32-bit absolute position of the property
                // table.
                this.version = r.ReadUInt16();
                var offset = r.ReadUInt32();
                stream.Seek(offset, SeekOrigin.Begin);
                // The table begins with a 16-bit row count, so at most 65535 properties.
                var count = r.ReadUInt16();

                // Parse offset table
                var entries = new Entry[count];

                for (int i = 0; i < count; i++)
                {
                    // Each row is 8 bytes: the id, then the absolute data position.
                    entries[i].type = (PropertyType)r.ReadUInt32();
                    entries[i].offset = r.ReadUInt32();
                }

                // Sized to the row count, though rows whose raw read fails are not added.
                this.properties = new PropertyCollection(count);

                // Parse property data
                for (int i = 0; i < count; i++)
                {
                    // We're about to parse our property, so seek to it first.
                    stream.Seek(entries[i].offset, SeekOrigin.Begin);

                    switch (entries[i].type)
                    {
                        case PropertyType.ObjectName:
                        case PropertyType.TuningName:
                        case PropertyType.MaterialVariantName:
                            // ReadBlock clamps the length to the bytes left, so a short stream
                            // yields a truncated name rather than an exception.
                            this.properties.Add(entries[i].type, Encoding.ASCII.GetString(ReadBlock(r)));
                            break;

                        case PropertyType.TuningIID:
                        case PropertyType.UInt64_0x52f7f4bc:
                            // BinaryReader reads little-endian.
                            this.properties.Add(entries[i].type, r.ReadUInt64());
                            break;

                        case PropertyType.ThumbnailReference:
                        case PropertyType.RigReference:
                        case PropertyType.SlotReference:
                        case PropertyType.ModelReference:
                        case PropertyType.FootPrintReference:
                            {
                                // The count is in 32-bit words, and ReadCount checks that count *
                                // 4 bytes remain.
                                var count2 = ReadCount(r, 4);
                                if (count2 != 0)
                                {
                                    // Four words make one key. For example, a count of 8 gives 2
                                    // keys and 32 bytes, while a count of 3 gives 0 keys and an
                                    // empty array.
                                    count2 /= 4;
                                    var array = new ResourceKeyInstanceFirst[count2];
                                    for (int u = 0; u < count2; u++)
                                        array[u] = new ResourceKeyInstanceFirst(((ulong)r.ReadUInt32() << 32) | r.ReadUInt32(),
                                            r.ReadUInt32(), r.ReadUInt32());
                                    this.properties.Add(entries[i].type, array);
                                }
                                else
                                {
                                    this.properties.Add(entries[i].type, new ResourceKeyInstanceFirst[0]);
                                }
                            }
                            break;

                        case PropertyType.IIDArray32:
                            {
                                // Here the count is in elements, each 4 bytes.
                                var count2 = ReadCount(r, 4);
                                var array = new uint[count2];
                                for (int u = 0; u < count2; u++)
                                    array[u] = r.ReadUInt32();
                                this.properties.Add(entries[i].type, array);
                            }
                            break;

                        case PropertyType.SimoleonPrice32:
                            this.properties.Add(entries[i].type, r.ReadUInt32());
                            break;

                        case PropertyType.PosEnvScoreF:
                            this.properties.Add(entries[i].type, r.ReadSingle());
                            break;

                        case PropertyType.EnvScoresArrayF:
                            {
                                var count2 = ReadCount(r, 4);
                                var array = new float[count2];
                                for (int u = 0; u < count2; u++)
                                    array[u] = r.ReadSingle();
                                this.properties.Add(entries[i].type, array);
                            }
                            break;

                        case PropertyType.TAGArray16:
                            {
                                // Elements are 2 bytes, so ReadCount checks count * 2.
                                var count2 = ReadCount(r, 2);
                                var array = new ushort[count2];
                                for (int u = 0; u < count2; u++)
                                    array[u] = r.ReadUInt16();
                                this.properties.Add(entries[i].type, array);
                            }
                            break;

                        case PropertyType.Bool_0xec3712e6:
                        case PropertyType.Bool_0x62e8e630:
                            {
                                // Reads from the stream directly; at end of stream ReadByte
                                // returns -1, which becomes false.
                                var value = stream.ReadByte();
                                this.properties.Add(entries[i].type, (value > 0));
                            }
                            break;

                        case PropertyType.Byte_0x1f1c4f7b:
                        case PropertyType.Bool_0xac8e1bc0:
                            // At end of stream -1 is cast unchecked, so the stored byte is 255.
                            this.properties.Add(entries[i].type, (byte)stream.ReadByte());
                            break;

                        case PropertyType.UInt32x2_0x2143974c:
                            // Left-to-right evaluation keeps the two values in stream order; the
                            // pair is stored under type code 6.
                            this.properties.Add(entries[i].type, new uint[] { r.ReadUInt32(), r.ReadUInt32() });
                            break;

                        case PropertyType.UInt32_0x4233f8a0:
                            this.properties.Add(entries[i].type, r.ReadUInt32());
                            break;

                        case PropertyType._0xf3936a90:
                            // Kept as raw bytes under type code 12.
                            this.properties.Add(entries[i].type, ReadBlock(r));
                            break;

                        // An unrecognised id is copied as raw bytes sized by the gap to the next
                        // row's position. If it is the last row, the gap runs to the table's
                        // position. Exceptions are swallowed so only this property is lost; errors
                        // in the named cases above are not caught.
                        default:
                            // We don't know what type this is. Just extract it completely.
                            try
                            {
                                byte[] unknown;
                                long size;
                                // Example: data at 100 with the next row at 140 gives 40 bytes;
                                // the last row at 200 with the table at 260 gives 60. The
                                // subtraction is unsigned, so a next position lower than this one
                                // wraps to a huge size that the clamp below limits.
                                if (i < (count - 1))
                                    size = (uint)(entries[i + 1].offset - entries[i].offset);
                                else
                                    size = (uint)(offset - entries[i].offset);
                                // Limits the buffer to the bytes left in the stream.
                                var remaining = Math.Max(0L, stream.Length - stream.Position);
                                unknown = new byte[Math.Min(size, remaining)];
                                // Read may return fewer bytes than asked; any unread tail stays
                                // zero.
                                stream.Read(unknown, 0, unknown.Length);
                                // Stored under the raw id, so it is reachable through the indexer
                                // or GetUnknown with a cast id.
                                this.properties.Add(entries[i].type, unknown);
                            }
                            catch
                            {
                                // Do nothing
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads a signed 32-bit element count. It throws EndOfStreamException when the count is
        /// negative or its bytes exceed what remains; the multiplication is done in long so a large
        /// count cannot overflow. Example: count 10 with elementSize 4 needs 40 remaining bytes.
        /// </summary>
        private static int ReadCount(BinaryReader r, int elementSize)
        {
            var count = r.ReadInt32();
            var stream = r.BaseStream;
            if (count < 0 || (long)count * elementSize > stream.Length - stream.Position)
                throw new EndOfStreamException();
            return count;
        }

        /// <summary>
        /// Reads a 32-bit length, then that many bytes. If the length exceeds what remains, it
        /// reads what is left; for example, a length of 50 with 20 bytes left returns 20 bytes.
        /// </summary>
        private static byte[] ReadBlock(BinaryReader r)
        {
            var length = r.ReadInt32();
            var remaining = Math.Max(0L, r.BaseStream.Length - r.BaseStream.Position);
            if (length > remaining)
                length = (int)remaining;
            return r.ReadBytes(length);
        }

        #endregion Functions

        #region Fields

        /// <summary>
        /// Set from the header in Parse; properties is created in Parse and filled there.
        /// </summary>
        private ushort version;
        private PropertyCollection properties;

        #endregion Fields
    }
}
