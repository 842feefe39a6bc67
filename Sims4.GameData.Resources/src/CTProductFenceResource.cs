/*
 * Reads a fence catalog product for versions 0 through 12. After the shared header come four
 * labelled model lists, version-gated extra fields and seven fixed references. Then follow the
 * material variant, the catalog group, a slot key, three counted lists of 32-bit values and the
 * swatch colors. The version decides three optional groups: a version 10 file reads unk1 and unk2
 * but not unkA to unkC or unk4, while version 12 reads all of them.
 */
using Sims4.GameData.Component.Keys;
using System.IO;

namespace Sims4.GameData.Resources
{
    public class CTProductFenceResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public LabeledResourceKey[] mModels1 = null;
        public LabeledResourceKey[] mModels2 = null;
        public LabeledResourceKey[] mModels3 = null;
        public LabeledResourceKey[] mModels4 = null;
        public float unkA; // vers > 11
        public uint unkB; // vers > 11
        public byte unkC; // vers > 11
        public ResourceKeyInstanceFirst[] mReferences;
        public byte unk1; // vers > 9
        public uint unk2; // vers > 9
        public uint mMaterialVariant;
        private ulong mCatalogGroup;

        public ResourceKeyInstanceFirst mSlotKey;
        public uint[] unkList1;
        public uint[] unkList2;
        public uint[] unkList3;
        private SwatchColorSet mSwatchColors;
        public uint unk3;
        public byte unk4; // vers > 10

        public ulong CatalogGroup { get { return mCatalogGroup; } set { mCatalogGroup = value; } }
        public SwatchColorSet SwatchColors { get { return mSwatchColors; } set { mSwatchColors = value; } }

        /// <summary>
        /// Immutable pair; the label and key can only be set through the constructor.
        /// </summary>
        public struct LabeledResourceKey
        {
            public LabeledResourceKey(ushort label, ResourceKeyInstanceFirst key)
            {
                Label = label;
                Key = key;
            }

            public ushort Label { get; }
            public ResourceKeyInstanceFirst Key { get; }
        }
        public CTProductFenceResource(Stream stream, CTProductBaseResource common = null) : base(stream, common) { }

        public CTProductFenceResource(string filename) : base(filename) { }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            // The number of references is fixed at seven and is not stored in the file.
            const int ORIGINAL_NUMREFERENCES = 7;
            int t;
            base.Parse(r, common);
            VersionCheck(nameof(CTProductFenceResource), version, 0, 12);

            // Each entry is a 16-bit label and a 16-byte key. The count is one byte, so a list
            // holds at most 255 entries.
            mModels1 = new LabeledResourceKey[t = r.ReadByte()];
            for (byte i = 0; i < t; i++)
            {
                mModels1[i] = new LabeledResourceKey(r.ReadUInt16(), ReadKey(r));
            }

            mModels2 = new LabeledResourceKey[t = r.ReadByte()];
            for (byte j = 0; j < t; j++)
            {
                mModels2[j] = new LabeledResourceKey(r.ReadUInt16(), ReadKey(r));
            }

            mModels3 = new LabeledResourceKey[t = r.ReadByte()];
            for (byte j = 0; j < t; j++)
            {
                mModels3[j] = new LabeledResourceKey(r.ReadUInt16(), ReadKey(r));
            }

            mModels4 = new LabeledResourceKey[t = r.ReadByte()];
            for (byte j = 0; j < t; j++)
            {
                mModels4[j] = new LabeledResourceKey(r.ReadUInt16(), ReadKey(r));
            }

            // From version 12 these three fields sit before the references.
            if (version > 11)
            {
                unkA = r.ReadSingle();
                unkB = r.ReadUInt32();
                unkC = r.ReadByte();
            }

            mReferences = new ResourceKeyInstanceFirst[ORIGINAL_NUMREFERENCES];
            for (int i = 0; i < ORIGINAL_NUMREFERENCES; i++)
            {
                mReferences[i] = ReadKey(r);
            }
            // From version 10 a byte and a 32-bit value follow the references.
            if (version > 9)
            {
                unk1 = r.ReadByte();
                unk2 = r.ReadUInt32();
            }

            mMaterialVariant = r.ReadUInt32();
            mCatalogGroup = r.ReadUInt64();
            mSlotKey = ReadKey(r);

            // Each of the three lists is a signed 16-bit count followed by that many 32-bit
            // values. They are read into a jagged array, then assigned to the three fields in
            // order.
            uint[][] listArrays = new uint[3][];
            for (int i = 0; i < 3; i++)
            {
                listArrays[i] = new uint[t = r.ReadInt16()];
                for (int arr = 0; arr < t; arr++)
                    listArrays[i][arr] = r.ReadUInt32();
            }
            unkList1 = listArrays[0];
            unkList2 = listArrays[1];
            unkList3 = listArrays[2];

            ReadSwatchColors(r, ref mSwatchColors);
            unk3 = r.ReadUInt32();

            // From version 11 one more byte ends the record.
            if (version > 10)
            {
                unk4 = r.ReadByte();
            }
        }
    }
}
