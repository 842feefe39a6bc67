using System.IO;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// Catalog product of a wall pattern (paint, wallpaper). After the product block: a counted
    /// list of material keys, the swatch colours, one unknown 32-bit value and the catalog group,
    /// the same tail as the floor products.
    /// </summary>
    public class CTProductWallPatternResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public uint matdcount;
        public CTProductWallResource.Material[] matds;
        private SwatchColorSet mSwatchColors;
        public uint unk6;
        private ulong mCatalogGroup;

        public ulong CatalogGroup { get { return mCatalogGroup; } }
        public SwatchColorSet SwatchColors { get { return mSwatchColors; } }

        public CTProductWallPatternResource(Stream stream, CTProductBaseResource common = null) : base(stream, common) { }

        public CTProductWallPatternResource(string filename) : base(filename) { }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);

            matdcount = r.ReadUInt32();
            var s = r.BaseStream;
            if (s.CanSeek && matdcount > (s.Length - s.Position) / 16)
                throw new EndOfStreamException();
            matds = new CTProductWallResource.Material[matdcount];
            for (int i = 0; i < matdcount; i++)
            {
                matds[i].resource = ReadKey(r);
            }

            ReadSwatchColors(r, ref mSwatchColors);
            unk6 = r.ReadUInt32();
            mCatalogGroup = r.ReadUInt64();
        }
    }
}
