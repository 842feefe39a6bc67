/*
 * RoomData carries room metadata whose Load and Save always throw NotSupportedException.
 * RoomArchitecture turns a binary blob into objects and back. Parse reads it field by field with a
 * running offset. The blob holds a count of section1 entries, each with version-dependent header
 * and record fields and a key list, then a uint and exactly three struct6List blocks. An object ID
 * list and an image list follow only when bytes remain. Unparse writes the same fields in the same
 * order, so the two methods must change together. CheckLength bounds each declared count before an
 * array is allocated.
 */
using System;
using System.ComponentModel;
using System.IO;
using DRASANEX.Sims4.Network;
using LotTemplatePB = DRASANEX.Sims4.Network.LotTemplatePB;
using ResourceKeys = DRASANEX.Sims4.Network.ResourceKeys;
using Sims4.GameData;

namespace Sims4.UserData
{
    /// <summary>
    /// Properties are set directly, since both persistence methods throw. ExpandableObjectConverter
    /// lets a property grid show the nested values as expandable rows.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RoomData : IBuildMetadataTemplate
    {
        public uint Version { get; set; }
        public uint unk2 { get; set; }
        public float unk3 { get; set; }

        public LotTemplatePB.LotObjectList LotObjectList { get; set; }
        public ResourceKeys.ResourceKeyList BuildBuyUnlockList { get; set; }
        public byte[] Architecture { get; set; }

        /// <summary>
        /// Every call throws, so callers must not rely on this type to read or write its data.
        /// </summary>
        public void Load() {
            throw new NotSupportedException();
        }

        public void Save(Stream output) {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Fields are public so that Parse fills them directly and Unparse reads them back without any
    /// translation layer.
    /// </summary>
    public class RoomArchitecture
    {
        /// <summary>
        /// Parse reads this as a signed 32-bit value, so a negative count fails CheckLength.
        /// Unparse writes section1.Length in its place but loops count times, so the two must
        /// agree.
        /// </summary>
        public int count;
        public struct2[] section1;
        public uint unknown2;
        /// <summary>
        /// Parse always creates exactly three lists, because the stream holds no count for them;
        /// Unparse indexes 0 to 2 as well.
        /// </summary>
        public struct6List[] section4;
        /// <summary>
        /// Both stay null unless bytes remain after section4. Unparse writes embeddedImageList only
        /// inside the objectIDList check, so the two must be set together.
        /// </summary>
        public BPObjectCatalogIDList objectIDList;
        public BPEmbeddedImageList embeddedImageList;

        /// <summary>
        /// One section1 entry; version decides which optional header and record fields exist in the
        /// stream.
        /// </summary>
        public class struct2
        {
            public ushort version;
            public struct2_header header;
            public struct4[] unknown2;
            public uint unknown3;
            public uint unknown4;
            public uint unknown5;
            public uint unknown6;
            public ResourceKeyExList resourceKeys;
        }

        /// <summary>
        /// count sizes the unknown9 array and also gives the number of struct4 records that follow
        /// in struct2.unknown2.
        /// </summary>
        public class struct2_header
        {
            public ushort version;
            public ushort unknown1;
            public ushort unknown2;
            public float unknown3;
            /// <summary>
            /// Present only when the entry version is 30 to 32.
            /// </summary>
            public byte unknown4;
            public ushort unknown5;
            /// <summary>
            /// unknown6 and unknown7 are present only when the entry version is above 33.
            /// </summary>
            public ushort unknown6;
            public ushort unknown7;
            public ushort count;
            public ushort[] unknown9;
        }

        /// <summary>
        /// A record is 41 bytes, plus 4 for unknown8 or unknown11. Example: version 31 gives 45
        /// bytes with unknown8, version 33 gives 41 bytes, and version 34 gives 45 bytes with
        /// unknown11.
        /// </summary>
        public class struct4
        {
            public byte unknown0;
            public uint unknown1;
            public uint unknown2;
            public ulong unknown3;
            public uint unknown4;
            public uint unknown5;
            public uint unknown6;
            public uint unknown7;
            /// <summary>
            /// Only versions 30 and 31 carry this field, which is a narrower range than
            /// header.unknown4's 30 to 32.
            /// </summary>
            public uint unknown8;
            public uint unknown9;
            public uint unknown10;
            /// <summary>
            /// Only versions above 33 carry this field.
            /// </summary>
            public uint unknown11;
        }

        /// <summary>
        /// Unparse loops over count and indexes values, so values needs at least count items.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("Count = {count}")]
        public class ResourceKeyExList
        {
            public uint count;
            public ResourceKeyEx[] values;
            public ResourceKeyExList() { }
            /// <summary>
            /// This allocates count null slots, which Parse then fills one by one.
            /// </summary>
            public ResourceKeyExList(uint count) {
                this.count = count;
                this.values = new ResourceKeyEx[count];
            }
        }

        /// <summary>
        /// Serialized as 24 bytes, in the order instance (8), type, group, index and unknown4 (4
        /// each), in both Parse and Unparse.
        /// </summary>
        public class ResourceKeyEx
        {
            public ulong instance;
            public uint type;
            public uint group;
            public uint index;
            public uint unknown4;
            /// <summary>
            /// IsKeyEmpty checks only the three key parts; IsEmpty also requires index and unknown4
            /// to be zero.
            /// </summary>
            public bool IsKeyEmpty => instance == 0 & type == 0 & group == 0;
            public bool IsEmpty => instance == 0 & type == 0 & group == 0 & index == 0 & unknown4 == 0;
            /// <summary>
            /// Prints type, group and instance in hex, then type cast to ResourceTagName in
            /// brackets, then index and unknown4. A type with no matching enum member prints as its
            /// number.
            /// </summary>
            public override string ToString() => $"0x{type:X8}!0x{group:X8}!0x{instance:X16}[{(Sims4.GameData.Component.Keys.ResourceTagName)type}]-0x{index:X8}-0x{unknown4:X8}";
        }

        /// <summary>
        /// Serialized as count, then count 9-byte entries, then a 16-byte resource key, then a
        /// ResourceKeyExList.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("Count = {count}")]
        public class struct6List
        {
            public uint count;
            public struct6[] values;
            public ResourceKeys.ResourceKey resourceKey;
            public ResourceKeyExList resourceKeys;
        }

        /// <summary>
        /// An opaque 9-byte entry; ToString shows its bytes as hyphen-separated hex pairs.
        /// </summary>
        public class struct6
        {
            public byte[] data;
            public override string ToString() => BitConverter.ToString(data);
        }

        /// <summary>
        /// Each read advances offset by the field's width. A declared count that cannot fit throws
        /// ArgumentException from CheckLength, and a fixed-width read past the end makes
        /// BitConverter throw an ArgumentException. Calling Parse again replaces every field it
        /// reaches.
        /// </summary>
        public void Parse(byte[] data)
        {
            int offset = 0;

            this.count = BitConverter.ToInt32(data, offset);
            offset += 4;

            // The minimum size of an entry with no records and no keys is 36 bytes: 16 of header
            // fields, 16 of unknown3 to unknown6, and 4 for keyCount. Example: count 10 needs at
            // least 360 bytes after offset 4.
            CheckLength(data, offset, count, 36);
            this.section1 = new struct2[count];

            for (int i = 0; i < count; i++)
            {
                section1[i] = new struct2();

                section1[i].version = BitConverter.ToUInt16(data, offset);
                offset += 2;

                struct2_header header = new struct2_header();

                header.version = BitConverter.ToUInt16(data, offset);
                offset += 2;

                header.unknown1 = BitConverter.ToUInt16(data, offset);
                offset += 2;

                header.unknown2 = BitConverter.ToUInt16(data, offset);
                offset += 2;

                header.unknown3 = BitConverter.ToSingle(data, offset);
                offset += 4;

                // The bounds are exclusive, so this reads only versions 30, 31 and 32.
                if (section1[i].version > 29 && section1[i].version < 33)
                {
                    header.unknown4 = data[offset++];
                }

                header.unknown5 = BitConverter.ToUInt16(data, offset);
                offset += 2;


                // Version 33 reads neither this pair nor unknown4 above.
                if (section1[i].version > 33)
                {
                    header.unknown6 = BitConverter.ToUInt16(data, offset);
                    offset += 2;

                    header.unknown7 = BitConverter.ToUInt16(data, offset);
                    offset += 2;
                }

                header.count = BitConverter.ToUInt16(data, offset);
                offset += 2;

                // The same header.count sizes this array and the struct4 records that follow.
                header.unknown9 = new ushort[header.count];

                for (int j = 0; j < header.count; j++)
                {
                    header.unknown9[j] = BitConverter.ToUInt16(data, offset);
                    offset += 2;
                }

                section1[i].header = header;

                struct4[] records = new struct4[header.count];

                for (int j = 0; j < header.count; j++)
                {
                    records[j] = new struct4();

                    records[j].unknown0 = data[offset++];

                    records[j].unknown1 = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    records[j].unknown2 = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    records[j].unknown3 = BitConverter.ToUInt64(data, offset);
                    offset += 8;

                    records[j].unknown4 = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    records[j].unknown5 = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    records[j].unknown6 = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    records[j].unknown7 = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    // This reads only versions 30 and 31.
                    if (section1[i].version > 29 && section1[i].version < 32)
                    {
                        records[j].unknown8 = BitConverter.ToUInt32(data, offset);
                        offset += 4;
                    }

                    records[j].unknown9 = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    records[j].unknown10 = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    if (section1[i].version > 33)
                    {
                        records[j].unknown11 = BitConverter.ToUInt32(data, offset);
                        offset += 4;
                    }
                }

                section1[i].unknown2 = records;

                section1[i].unknown3 = BitConverter.ToUInt32(data, offset);
                offset += 4;

                section1[i].unknown4 = BitConverter.ToUInt32(data, offset);
                offset += 4;

                section1[i].unknown5 = BitConverter.ToUInt32(data, offset);
                offset += 4;

                section1[i].unknown6 = BitConverter.ToUInt32(data, offset);
                offset += 4;

                uint keyCount = BitConverter.ToUInt32(data, offset);
                offset += 4;
                // Each key takes 24 bytes. keyCount is passed as long, so a large uint stays
                // positive, and 3 keys need 72 bytes.
                CheckLength(data, offset, keyCount, 24);
                var list = new ResourceKeyExList(keyCount);

                for (int j = 0; j < list.count; j++)
                {
                    // Offsets within the 24-byte key are 0 for instance, 8 for type, 12 for group,
                    // 16 for index and 20 for unknown4.
                    list.values[j] = new ResourceKeyEx {
                        instance = BitConverter.ToUInt64(data, offset),
                        type = BitConverter.ToUInt32(data, offset + 8),
                        group = BitConverter.ToUInt32(data, offset + 12),
                        index = BitConverter.ToUInt32(data, offset + 16),
                        unknown4 = BitConverter.ToUInt32(data, offset + 20)
                    };

                    offset += 24;
                }

                section1[i].resourceKeys = list;
            }

            // This value sits between the last section1 entry and the three section4 blocks.
            unknown2 = BitConverter.ToUInt32(data, offset);
            offset += 4;

            // The count of three is fixed by the layout, not read from data.
            section4 = new struct6List[3];
            for (int i = 0; i < 3; i++)
            {
                var temp = new struct6List();
                temp.count = BitConverter.ToUInt32(data, offset);
                offset += 4;

                // This checks only the 9-byte entries; the key and key list after them are checked
                // or read separately.
                CheckLength(data, offset, temp.count, 9);
                temp.values = new struct6[temp.count];

                for (int j = 0; j < temp.count; j++)
                {
                    temp.values[j] = new struct6 {
                        data = new byte[9]
                    };

                    // The 9 bytes are kept raw, with no interpretation.
                    Buffer.BlockCopy(data, offset, temp.values[j].data, 0, 9);

                    offset += 9;
                }

                // The 16-byte key is stored as instance, then type, then group, as Unparse writes it.
                temp.resourceKey = new ResourceKeys.ResourceKey(BitConverter.ToUInt32(data, offset + 8), BitConverter.ToUInt32(data, offset + 12), BitConverter.ToUInt64(data, offset));
                offset += 16;

                uint keyCount = BitConverter.ToUInt32(data, offset);
                offset += 4;
                CheckLength(data, offset, keyCount, 24);
                var list = new ResourceKeyExList(keyCount);

                for (int j = 0; j < list.count; j++)
                {
                    list.values[j] = new ResourceKeyEx {
                        instance = BitConverter.ToUInt64(data, offset),
                        type = BitConverter.ToUInt32(data, offset + 8),
                        group = BitConverter.ToUInt32(data, offset + 12),
                        index = BitConverter.ToUInt32(data, offset + 16),
                        unknown4 = BitConverter.ToUInt32(data, offset + 20)
                    };

                    offset += 24;
                }

                temp.resourceKeys = list;

                section4[i] = temp;
            }

            // A blob that ends exactly after section4 leaves objectIDList and embeddedImageList
            // null. Bytes after the image list are never read.
            if (offset < data.Length)
            {
                objectIDList = new BPObjectCatalogIDList();

                objectIDList._version = BitConverter.ToUInt32(data, offset);
                offset += 4;
                objectIDList._count = BitConverter.ToUInt32(data, offset);
                offset += 4;

                // Each ID pair takes 16 bytes: the id, then the fallback id.
                CheckLength(data, offset, objectIDList._count, 16);
                objectIDList._ids = new BPObjectCatalogID[objectIDList._count];

                for (int i = 0; i < objectIDList._count; i++)
                {
                    // BPObjectCatalogID is a struct, so this assignment writes straight into the
                    // array element, with no construction step.
                    objectIDList._ids[i]._id = BitConverter.ToUInt64(data, offset);
                    offset += 8;
                    objectIDList._ids[i]._fallback_id = BitConverter.ToUInt64(data, offset);
                    offset += 8;
                }

                embeddedImageList = new BPEmbeddedImageList();
                embeddedImageList._count = BitConverter.ToUInt32(data, offset);
                offset += 4;

                // 12 bytes is the minimum per image: an 8-byte id and a 4-byte size, with no pixel
                // bytes.
                CheckLength(data, offset, embeddedImageList._count, 12);
                embeddedImageList._images = new BPEmbeddedImage[embeddedImageList._count];

                for (int i = 0; i < embeddedImageList._count; i++)
                {
                    embeddedImageList._images[i]._id = BitConverter.ToUInt64(data, offset);
                    offset += 8;

                    uint size = BitConverter.ToUInt32(data, offset);
                    offset += 4;

                    // The image size is checked as a byte count before the buffer is allocated.
                    CheckLength(data, offset, size, 1);
                    embeddedImageList._images[i]._data_size = size;
                    embeddedImageList._images[i]._image_data = new byte[size];

                    Array.Copy(data, offset, embeddedImageList._images[i]._image_data, 0, size);
                    // The cast cannot go past the remaining length, because CheckLength has
                    // already bounded size by data.Length minus offset.
                    offset += (int)size;
                }
            }
        }

        /// <summary>
        /// The multiplication is done in long, so even uint.MaxValue times 36 cannot overflow.
        /// Example: offset 4, count 2 and size 36 on a 60-byte array gives 72 &gt; 56, which
        /// throws.
        /// </summary>
        private static void CheckLength(byte[] data, int offset, long count, int elementSize)
        {
            if (count < 0 || count * elementSize > data.Length - (long)offset)
                throw new ArgumentException("Data is too short for the declared element count.", nameof(data));
        }

        /// <summary>
        /// Writes fields in Parse's order through a BinaryWriter into a MemoryStream. section1,
        /// section4 and every nested list and array it walks must be non-null.
        /// </summary>
        public byte[] Unparse() {
            byte[] bytes;

            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    // Writes an Int32 to match the Int32 that Parse reads first.
                    bw.Write(this.section1.Length);

                    for (int i = 0; i < this.count; i++)
                    {
                        ref var ref1 = ref this.section1[i];

                        // BinaryWriter picks its overload by the field's static type, so field
                        // types fix the byte widths. Changing a field's type changes the layout.
                        bw.Write(ref1.version);

                        bw.Write(ref1.header.version);
                        bw.Write(ref1.header.unknown1);
                        bw.Write(ref1.header.unknown2);
                        bw.Write(ref1.header.unknown3);

                        if (ref1.version > 29 && ref1.version < 33)
                        {
                            bw.Write(ref1.header.unknown4);
                        }

                        bw.Write(ref1.header.unknown5);

                        if (ref1.version > 33)
                        {
                            bw.Write(ref1.header.unknown6);
                            bw.Write(ref1.header.unknown7);
                        }

                        // As in Parse, one count drives both the unknown9 loop and the record
                        // loop, so both arrays need at least that many entries.
                        ushort temp_count = ref1.header.count;
                        bw.Write(temp_count);

                        for (int j = 0; j < ref1.header.count; j++)
                        {
                            bw.Write(ref1.header.unknown9[j]);
                        }
                        for (int j = 0; j < temp_count; j++)
                        {
                            ref var ref2 = ref ref1.unknown2[j];

                            bw.Write(ref2.unknown0);
                            bw.Write(ref2.unknown1);
                            bw.Write(ref2.unknown2);
                            bw.Write(ref2.unknown3);
                            bw.Write(ref2.unknown4);
                            bw.Write(ref2.unknown5);
                            bw.Write(ref2.unknown6);
                            bw.Write(ref2.unknown7);

                            if (ref1.version > 29 && ref1.version < 32)
                            {
                                bw.Write(ref2.unknown8);
                            }
                            bw.Write(ref2.unknown9);
                            bw.Write(ref2.unknown10);

                            if (ref1.version > 33)
                            {
                                bw.Write(ref2.unknown11);
                            }
                        }

                        bw.Write(ref1.unknown3);
                        bw.Write(ref1.unknown4);
                        bw.Write(ref1.unknown5);
                        bw.Write(ref1.unknown6);

                        uint temp_rkcount = ref1.resourceKeys.count;
                        bw.Write(temp_rkcount);

                        for (int j = 0; j < temp_rkcount; j++)
                        {
                            bw.Write(ref1.resourceKeys.values[j].instance);
                            bw.Write(ref1.resourceKeys.values[j].type);
                            bw.Write(ref1.resourceKeys.values[j].group);
                            bw.Write(ref1.resourceKeys.values[j].index);
                            bw.Write(ref1.resourceKeys.values[j].unknown4);
                        }
                    }

                    bw.Write(unknown2);
                    for (int i = 0; i < 3; i++)
                    {
                        bw.Write(this.section4[i].count);

                        for (int j = 0; j < this.section4[i].count; j++)
                        {
                            // Write(byte[]) adds no length prefix, so each data array must be
                            // exactly 9 bytes for Parse to read it back.
                            bw.Write(this.section4[i].values[j].data);
                        }

                        // The key is written as instance, type, group, matching the offsets Parse
                        // reads.
                        bw.Write(this.section4[i].resourceKey.Instance);
                        bw.Write(this.section4[i].resourceKey.Type);
                        bw.Write(this.section4[i].resourceKey.Group);

                        bw.Write(this.section4[i].resourceKeys.count);

                        for (int j = 0; j < this.section4[i].resourceKeys.count; j++)
                        {
                            bw.Write(this.section4[i].resourceKeys.values[j].instance);
                            bw.Write(this.section4[i].resourceKeys.values[j].type);
                            bw.Write(this.section4[i].resourceKeys.values[j].group);
                            bw.Write(this.section4[i].resourceKeys.values[j].index);
                            bw.Write(this.section4[i].resourceKeys.values[j].unknown4);
                        }
                    }

                    // This mirrors Parse's check for remaining bytes. Once objectIDList is set,
                    // embeddedImageList must be set too.
                    if (objectIDList != null)
                    {
                        bw.Write(objectIDList._version);
                        bw.Write(objectIDList._count);

                        for (int i = 0; i < objectIDList._count; i++)
                        {
                            bw.Write(objectIDList._ids[i]._id);
                            bw.Write(objectIDList._ids[i]._fallback_id);
                        }

                        bw.Write(embeddedImageList._count);

                        for (int i = 0; i < embeddedImageList._count; i++)
                        {
                            bw.Write(embeddedImageList._images[i]._id);
                            // DataSize is written separately from the whole byte array, so it must
                            // equal ImageData.Length for Parse to round-trip.
                            bw.Write(embeddedImageList._images[i]._data_size);
                            bw.Write(embeddedImageList._images[i]._image_data);
                        }
                    }

                    // Writing left the stream at its end, so the position is reset to 0 before
                    // copying ms.Length bytes out.
                    int lenght = (int)ms.Length;

                    bytes = new byte[lenght];
                    ms.Position = 0;
                    ms.Read(bytes, 0, lenght);
                }
            }

            return bytes;
        }
    }

    /// <summary>
    /// Properties wrap the internal fields that Parse and Unparse use directly. Count is serialized
    /// apart from Indices, so Unparse needs Indices to hold at least Count items.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Version = {_version}, Count = {_count}")]
    public class BPObjectCatalogIDList
    {
        internal uint _version;
        internal uint _count;
        internal BPObjectCatalogID[] _ids;

        public uint Version { get => _version; set => _version = value; }
        public uint Count { get => _count; set => _count = value; }
        public BPObjectCatalogID[] Indices { get => _ids; set => _ids = value; }
    }

    /// <summary>
    /// Serialized as 16 bytes: the id, then the fallback id.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Id = {_id}, Fallback = {_fallback_id}")]
    public struct BPObjectCatalogID
    {
        internal ulong _id;
        internal ulong _fallback_id;

        public ulong Id { get => _id; set => _id = value; }
        public ulong FallbackId { get => _fallback_id; set => _fallback_id = value; }
    }

    /// <summary>
    /// Unparse writes _count and then indexes that many images, so _count must not exceed
    /// _images.Length.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Count = {_count}")]
    public class BPEmbeddedImageList
    {
        internal uint _count;
        internal BPEmbeddedImage[] _images;

        public BPEmbeddedImageList() { }
        /// <summary>
        /// The count is taken apart from the params array and not derived from it, so callers
        /// should pass images.Length.
        /// </summary>
        public BPEmbeddedImageList(uint count, params BPEmbeddedImage[] images) {
            this._count = count;
            this._images = images;
        }

        public uint Count { get => _count; set => _count = value; }
        public BPEmbeddedImage[] Images { get => _images; set => _images = value; }
    }

    /// <summary>
    /// Serialized as the id, then DataSize, then the raw ImageData bytes with no other prefix.
    /// </summary>
    public struct BPEmbeddedImage
    {
        internal ulong _id;
        internal uint _data_size;
        internal byte[] _image_data;

        public ulong Id { get => _id; set => _id = value; }
        public uint DataSize { get => _data_size; set => _data_size = value; }
        public byte[] ImageData { get => _image_data; set => _image_data = value; }
    }
}
