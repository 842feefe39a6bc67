/*
 * Reads a featured-look record from a binary stream in one pass. The constructor pulls every field
 * in file order, and the Version read first decides two things: whether a pack-flags byte is
 * present and whether tag values are 16 or 32 bits wide. Counted fields (the two animation names,
 * the swatch colors and the tags) are stored as a length followed by that many items. For the
 * names and tags, EnsureAvailable rejects a length that a seekable stream is too short to hold
 * before anything is allocated. The LoadFrom overloads are thin wrappers over the constructor.
 */
using Sims4.GameData.Component.Keys;
using Sims4.GameData.Enums;
using System;
using System.IO;
using System.Text;

namespace Sims4.GameData.Resources
{
    public class CASFeaturedLook
    {
        public CASFeaturedLook(Stream stream)
        {
            // ASCII here only affects the reader's own character and string methods, which are not
            // called. The final true leaves the caller's stream open when the reader is disposed,
            // so LoadFrom(string) has to close the file itself.
            using (var reader = new BinaryReader(stream, Encoding.ASCII, true))
            {
                Version = reader.ReadInt32();
                AgeGender = (SimAgeGender)reader.ReadInt32();
                PrototypeId = reader.ReadUInt64();
                IsPrimary = reader.ReadBoolean();
                // The pack-flags byte exists only from version 12 on. For version 11 and below
                // PackFlags keeps its default, and StyleId is read from the byte right after
                // IsPrimary.
                if (Version > 11)
                {
                    PackFlags = (PackFlags)reader.ReadByte();
                }
                StyleId = reader.ReadUInt64();
                BgImageId = reader.ReadUInt64();
                SimDataId = reader.ReadUInt64();
                NameKey = reader.ReadUInt32();
                DescriptionKey = reader.ReadUInt32();
                unk11 = reader.ReadUInt32();
                unk12 = reader.ReadUInt32();
                unk13 = reader.ReadUInt32();
                DisplayIndex = reader.ReadSingle();
                SecondaryDisplayIndex = reader.ReadUInt16();
                Anim1Id = reader.ReadUInt64();
                // Each animation name is stored as a 32-bit byte length followed by that many
                // ASCII bytes, with no terminator. A length of 0 gives an empty string.
                var anim1Length = reader.ReadInt32();
                EnsureAvailable(reader, anim1Length, 1);
                Anim1Key = Encoding.ASCII.GetString(reader.ReadBytes(anim1Length));
                Anim2Id = reader.ReadUInt64();
                var anim2Length = reader.ReadInt32();
                EnsureAvailable(reader, anim2Length, 1);
                Anim2Key = Encoding.ASCII.GetString(reader.ReadBytes(anim2Length));
                var colors = new SwatchColorSet();
                // The color count is a single byte, so at most 255 32-bit colors follow.
                colors.usedColorCount = reader.ReadByte();
                colors.rawData = new uint[colors.usedColorCount];
                for (int j = 0; j < colors.usedColorCount; j++)
                {
                    colors.rawData[j] = reader.ReadUInt32();
                }
                SwatchColors = colors;
                var tags = new PartDataResource.TagMultimap32();
                tags.tagCount = reader.ReadUInt32();
                // The check assumes 4 bytes per tag. With 30 bytes left, 30 / 4 = 7 in integer
                // division, so a count of 8 throws before the array is allocated.
                EnsureAvailable(reader, tags.tagCount, 4);
                tags.tags = new PartDataResource.Tag32[tags.tagCount];
                // From version 11 each tag is a 16-bit category and a 32-bit value, 6 bytes in
                // all. Earlier versions use 16 bits for both, 4 bytes in all, and the value is
                // widened into the same Tag32 shape.
                if (Version > 10)
                {
                    for (int k = 0; k < tags.tagCount; k++)
                    {
                        tags.tags[k] = new PartDataResource.Tag32()
                        {
                            category = (TagCategory)reader.ReadUInt16(),
                            tagValue = (Tag)reader.ReadUInt32()
                        };
                    }
                }
                else
                {
                    for (int k = 0; k < tags.tagCount; k++)
                    {
                        tags.tags[k] = new PartDataResource.Tag32()
                        {
                            category = (TagCategory)reader.ReadUInt16(),
                            tagValue = (Tag)reader.ReadUInt16()
                        };
                    }
                }
                Tags = tags;
                // This trailing byte is read last for every version, after the tags.
                unk22 = reader.ReadByte();
            }
        }

        public int Version { get; set; }
        public SimAgeGender AgeGender { get; set; }
        public ulong PrototypeId { get; set; }
        public bool IsPrimary { get; set; }
        public PackFlags PackFlags { get; set; }
        public ulong StyleId { get; set; }
        public ulong BgImageId { get; set; }
        public ulong SimDataId { get; set; }
        public uint NameKey { get; set; }
        public uint DescriptionKey { get; set; }
        public uint unk11 { get; set; }
        public uint unk12 { get; set; }
        public uint unk13 { get; set; }
        public float DisplayIndex { get; set; }
        public ushort SecondaryDisplayIndex { get; set; }
        public ulong Anim1Id { get; set; }
        public string Anim1Key { get; set; }
        public ulong Anim2Id { get; set; }
        public string Anim2Key { get; set; }
        public SwatchColorSet SwatchColors { get; set; }
        public PartDataResource.TagMultimap32 Tags { get; set; }
        public byte unk22 { get; set; }

        /// <summary>
        /// Opens the file, parses it, and closes it again whether the constructor returns or
        /// throws.
        /// </summary>
        public static CASFeaturedLook LoadFrom(string filename)
        {
            using (var stream = File.OpenRead(filename))
            {
                return new CASFeaturedLook(stream);
            }
        }

        public static CASFeaturedLook LoadFrom(Stream stream)
        {
            return new CASFeaturedLook(stream);
        }

        /// <summary>
        /// Throws EndOfStreamException when count items of elementSize bytes cannot fit in what is
        /// left of a seekable stream. Zero or negative counts and non-seekable streams pass
        /// unchecked. The division rounds down, so 10 bytes left at size 4 allows at most 2 items.
        /// </summary>
        private static void EnsureAvailable(BinaryReader reader, long count, int elementSize)
        {
            var s = reader.BaseStream;
            if (count > 0 && s.CanSeek && count > (s.Length - s.Position) / elementSize)
                throw new EndOfStreamException();
        }
    }
}
