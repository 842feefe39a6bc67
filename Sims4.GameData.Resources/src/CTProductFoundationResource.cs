/*
 * Reads a foundation catalog product for versions 6 and 7. The layout is two bytes, a model key,
 * the material variant, the catalog group and a two-float transform. Trim and second model keys
 * follow, then the swatch colors and, from version 7, a third model key. CatalogGroup and
 * SwatchColors expose the parsed values without setters.
 */
using Sims4.GameData.Component;
using Sims4.GameData.Component.Keys;
using System.IO;

namespace Sims4.GameData.Resources
{
    public class CTProductFoundationResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public byte unk0;
        public byte unk1;
        public ResourceKeyInstanceFirst model1Key;
        public uint mMaterialVariant;
        private ulong mCatalogGroup;
        public Vector2 transform;
        public ResourceKeyInstanceFirst trimKey;
        public ResourceKeyInstanceFirst model2Key;
        private SwatchColorSet mSwatchColors;
        public ResourceKeyInstanceFirst model3Key;

        public ulong CatalogGroup { get { return mCatalogGroup; } }
        public SwatchColorSet SwatchColors { get { return mSwatchColors; } }

        public CTProductFoundationResource(Stream stream, CTProductBaseResource common = null) : base(stream, common) { }

        public CTProductFoundationResource(string filename) : base(filename) { }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            VersionCheck(nameof(CTProductFoundationResource), version, 6, 7);

            unk0 = r.ReadByte();
            unk1 = r.ReadByte();
            model1Key = ReadKey(r);
            mMaterialVariant = r.ReadUInt32();
            mCatalogGroup = r.ReadUInt64();
            // The two floats are stored x first, then y.
            transform.x = r.ReadSingle();
            transform.y = r.ReadSingle();
            trimKey = ReadKey(r);
            model2Key = ReadKey(r);
            ReadSwatchColors(r, ref mSwatchColors);
            // Version 6 records end after the swatch colors, and model3Key keeps its default.
            if (version >= 7)
            {
                model3Key = ReadKey(r);
            }
        }
    }
}
