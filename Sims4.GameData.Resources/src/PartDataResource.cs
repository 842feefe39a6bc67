using System;
using System.IO;
using System.Text;
using Sims4.Common.Enums;
using Sims4.GameData.Component.Keys;
using Sims4.GameData.Enums;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// Reads a CAS part (CASP, 0x034AEECB): the header fields up to the swatch colours, and the
    /// key table at the end that the part's other fields index into.
    /// </summary>
    public class PartDataResource
    {
        public struct Tag32
        {
            public TagCategory category;
            public Tag tagValue;
        }

        public struct TagMultimap32
        {
            public uint tagCount;
            public Tag32[] tags;
        }

        public PartDataResource(string filename)
        {
            using (var stream = File.OpenRead(filename))
            {
                Parse(stream);
            }
        }

        public PartDataResource(Stream stream)
        {
            Parse(stream);
        }

        public uint Version { get; private set; }
        public string Name { get; private set; }
        /// <summary>The 32-bit property id shared by the swatches of one CAS item.</summary>
        public ulong CatalogGroup { get; private set; }
        public TagMultimap32 Tags { get; private set; }
        public uint Title { get; private set; }
        public uint Description { get; private set; }
        public GamePackID PackID { get; private set; }
        public PackFlags PackFlags { get; private set; }
        public SwatchColorSet SwatchColors { get; private set; }
        /// <summary>Every resource the part refers to (instance, group, type order).</summary>
        public ResourceKeyInvertedArray KeyTable { get; private set; }

        private void Parse(Stream stream)
        {
            using (var r = new BinaryReader(stream, Encoding.ASCII, true))
            {
                var start = stream.Position;
                Version = r.ReadUInt32();
                // The key table offset counts from the end of this field.
                var keyTablePos = start + 8 + r.ReadUInt32();
                r.ReadUInt32(); // preset count
                Name = ReadBigEndianUnicode(r);
                r.ReadSingle(); // sort priority
                r.ReadUInt16(); // secondary sort index
                CatalogGroup = r.ReadUInt32();
                r.ReadUInt32(); // aural material hash
                r.ReadByte(); // parameter flags
                if (Version >= 39) r.ReadByte();
                r.ReadUInt64(); // excluded part flags
                if (Version >= 41) r.ReadUInt64();
                if (Version >= 36) r.ReadUInt64(); else r.ReadUInt32(); // excluded modifier regions

                var tags = new TagMultimap32 { tagCount = r.ReadUInt32() };
                if (stream.CanSeek && tags.tagCount > (stream.Length - stream.Position) / 4)
                    throw new EndOfStreamException();
                tags.tags = new Tag32[tags.tagCount];
                for (var i = 0; i < tags.tagCount; i++)
                {
                    tags.tags[i].category = (TagCategory)r.ReadUInt16();
                    tags.tags[i].tagValue = (Tag)(Version >= 37 ? r.ReadUInt32() : r.ReadUInt16());
                }
                Tags = tags;

                r.ReadUInt32(); // deprecated price
                Title = r.ReadUInt32();
                Description = r.ReadUInt32();
                if (Version >= 43) r.ReadUInt32(); // create description
                r.ReadByte(); // unique texture space
                r.ReadInt32(); // body type
                r.ReadInt32(); // body sub type
                r.ReadUInt32(); // age and gender
                if (Version >= 32) r.ReadUInt32(); // species
                if (Version >= 34)
                {
                    PackID = (GamePackID)r.ReadInt16();
                    PackFlags = (PackFlags)r.ReadByte();
                    r.ReadBytes(9);
                }
                else if (r.ReadByte() > 0)
                {
                    r.ReadByte();
                }

                var colors = new SwatchColorSet { usedColorCount = r.ReadByte() };
                colors.rawData = new uint[colors.usedColorCount];
                for (var i = 0; i < colors.usedColorCount; i++)
                    colors.rawData[i] = r.ReadUInt32();
                SwatchColors = colors;

                stream.Position = keyTablePos;
                var keys = new ResourceKeyInvertedArray(r.ReadByte());
                for (var i = 0; i < keys.count; i++)
                    keys.keys[i] = new ResourceKeyInverted(r.ReadUInt64(), r.ReadUInt32(), r.ReadUInt32());
                KeyTable = keys;
            }
        }

        /// <summary>A 7-bit encoded byte length followed by UTF-16 big-endian text.</summary>
        private static string ReadBigEndianUnicode(BinaryReader r)
        {
            int length = 0, shift = 0;
            byte b;
            do
            {
                b = r.ReadByte();
                length |= (b & 0x7F) << shift;
                shift += 7;
            } while ((b & 0x80) != 0);
            return Encoding.BigEndianUnicode.GetString(r.ReadBytes(length));
        }
    }
}
