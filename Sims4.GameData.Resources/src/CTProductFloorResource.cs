/*
 * Reads a floor product record from a binary stream. It first reads the shared base fields, then
 * an optional block of three values. After that come a counted list of material resource keys, a
 * byte-counted list of swatch color values, one more 32-bit value and a 64-bit catalog group.
 */
using System.IO;
using System.Text;
using ProtoBuffer;
using Sims4.GameData.Component;
using Sims4.GameData.Component.Keys;

namespace Sims4.GameData.Resources
{
    public class CTProductFloorResource : CTProductBaseResource
    {
        public uint unk1;

        public uint[] unk2;

        public uint matdcount;

        public CTProductWallResource.Material[] matds;

        public SwatchColorSet mSwatchColors;

        public uint unk6;

        public ulong mCatalogGroup;



        #region Constructors
        public CTProductFloorResource()
        {
        }

        public CTProductFloorResource(string filename) : base(filename)
        {
        }

        public CTProductFloorResource(Stream stream) : base(stream)
        {
        }

        public CTProductFloorResource(CTProductBaseResource common, Stream stream) : base(stream, common)
        {
        }
        #endregion

        protected override void Parse(BinaryReader reader, CTProductBaseResource common = null)
        {
            base.Parse(reader, common);

            var stream = reader.BaseStream;
            unk1 = reader.ReadUInt32();
            // unk2 is filled only when unk1 equals 1; otherwise it stays null.
            if (unk1 == 1)
            {
                unk2 = new uint[] {reader.ReadUInt32(), reader.ReadUInt32(), reader.ReadUInt32()};
            }

            matdcount = reader.ReadUInt32();
            // Each material entry takes 16 bytes (8 + 4 + 4), so a count above the remaining bytes
            // divided by 16 is rejected before the array is allocated; with 40 bytes left, at most
            // 2 pass. Non-seekable streams skip this check.
            if (stream.CanSeek && matdcount > (stream.Length - stream.Position) / 16)
            {
                throw new EndOfStreamException();
            }

            matds = new CTProductWallResource.Material[matdcount];
            for (int i = 0; i < matdcount; i++)
            {
                matds[i] = new CTProductWallResource.Material();
                // C# evaluates arguments left to right, so the 64-bit value is read first and then
                // the two 32-bit values, matching the stream layout.
                matds[i].resource = new ResourceKeyInstanceFirst(reader.ReadUInt64(), reader.ReadUInt32(),
                                                                 reader.ReadUInt32());
            }


            // The color count is one byte, so at most 255 four-byte colors follow.
            mSwatchColors.usedColorCount = reader.ReadByte();
            mSwatchColors.rawData = new uint[mSwatchColors.usedColorCount];
            for (int i = 0; i < mSwatchColors.usedColorCount; i++)
            {
                mSwatchColors.rawData[i] = reader.ReadUInt32();
            }
            unk6 = reader.ReadUInt32();
            mCatalogGroup = reader.ReadUInt64();
        }
    }
}
