/*
 * Reads a ceiling catalog product and accepts only versions 7 and 8. The shared header is followed
 * by four labelled model lists and then model references whose count depends on the version. After
 * those come six more references, the material variant, the catalog group and the swatch colors.
 * CatalogGroup and SwatchColors expose the last two.
 */
using Sims4.GameData.Component.Keys;
using System.IO;

namespace Sims4.GameData.Resources
{
    public class CTProductCeilingResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        /// <summary>
        /// These initializers run before the base constructor calls Parse, so they never overwrite
        /// the parsed arrays.
        /// </summary>
        public ModelLabel[] models1 = null;
        public ModelLabel[] models2 = null;
        public ModelLabel[] models3 = null;
        public ModelLabel[] models4 = null;

        public uint unk1; // > Version 7
        public float unk2; // > Version 7
        public ResourceKeyInstanceFirst[] modelReferences1;
        public ResourceKeyInstanceFirst[] modelReferences2;

        public uint mMaterialVariant;
        private ulong mCatalogGroup;
        private SwatchColorSet mSwatchColors;

        public ulong CatalogGroup { get { return mCatalogGroup; } set { mCatalogGroup = value; } }
        public SwatchColorSet SwatchColors { get { return mSwatchColors; } set { mSwatchColors = value; } }

        /// <summary>
        /// The label is read as 16 bits and widened into this 32-bit field.
        /// </summary>
        public struct ModelLabel
        {
            public uint label;
            public ResourceKeyInstanceFirst resource;
        }

        public CTProductCeilingResource(Stream stream, CTProductBaseResource common = null) : base(stream, common) { }

        public CTProductCeilingResource(string filename) : base(filename) { }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            VersionCheck(nameof(CTProductCeilingResource), version, 7, 8);

            byte i;
            // Each list is a one-byte count followed by 18-byte entries: a 16-bit label and a
            // 16-byte key.
            models1 = new ModelLabel[i = r.ReadByte()];
            for (byte ii = 0; ii < i; ii++)
            {
                models1[ii].label = r.ReadUInt16();
                models1[ii].resource = ReadKey(r);
            }
            models2 = new ModelLabel[i = r.ReadByte()];
            for (byte ii = 0; ii < i; ii++)
            {
                models2[ii].label = r.ReadUInt16();
                models2[ii].resource = ReadKey(r);
            }
            models3 = new ModelLabel[i = r.ReadByte()];
            for (byte ii = 0; ii < i; ii++)
            {
                models3[ii].label = r.ReadUInt16();
                models3[ii].resource = ReadKey(r);
            }
            models4 = new ModelLabel[i = r.ReadByte()];
            for (byte ii = 0; ii < i; ii++)
            {
                models4[ii].label = r.ReadUInt16();
                models4[ii].resource = ReadKey(r);
            }

            // Version 7 has exactly one reference and no stored count. Version 8 first reads unk1
            // and unk2, then a one-byte count.
            if (version <= 7)
            {
                i = 1;
            }
            else
            {
                unk1 = r.ReadUInt32();
                unk2 = r.ReadSingle();
                i = r.ReadByte();
            }
            
            modelReferences1 = new ResourceKeyInstanceFirst[i];
            for (byte j = 0; j < i; j++)
            {
                modelReferences1[j] = ReadKey(r);
            }

            // Six keys follow for both versions, with no count stored.
            modelReferences2 = new ResourceKeyInstanceFirst[i = 6];
            for (byte j = 0; j < i; j++)
            {
                modelReferences2[j] = ReadKey(r);
            }

            mMaterialVariant = r.ReadUInt32();
            mCatalogGroup = r.ReadUInt64();
            // The swatch colors end the record.
            ReadSwatchColors(r, ref mSwatchColors);
        }
    }
}
