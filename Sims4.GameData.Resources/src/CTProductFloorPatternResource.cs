/*
 * Reads a floor pattern catalog product and accepts version 6 only. After the shared header it
 * loads the aural materials, then a counted list of 16-byte material keys. It ends with the swatch
 * colors, one 32-bit value and the catalog group. CatalogGroup and SwatchColors are read-only
 * views of the parsed values.
 */
using Sims4.GameData.Component.Keys;
using System.IO;

namespace Sims4.GameData.Resources
{
    public class CTProductFloorPatternResource : CTProductBaseResource, ICTGrouping, ICTSwatch
    {
        public Sims4.GameData.Resources.CTProductObjectResource.AuralMaterials materials;
        public uint numMaterials;
        public ResourceKeyInstanceFirst[] materialObjects;

        private SwatchColorSet mSwatchColors;
        public uint unk6;
        private ulong mCatalogGroup;

        public ulong CatalogGroup { get { return mCatalogGroup; } }
        public SwatchColorSet SwatchColors { get { return mSwatchColors; } }

        public CTProductFloorPatternResource(Stream stream, CTProductBaseResource common = null) : base(stream, common) { }

        public CTProductFloorPatternResource(string filename) : base(filename) { }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);
            VersionCheck(nameof(CTProductFloorPatternResource), version, 6, 6);

            materials.Load(r);
            numMaterials = r.ReadUInt32();
            // The 16 bytes per key match what ReadKey consumes, so a count of 4 needs at least 64
            // bytes left in a seekable stream.
            EnsureAvailable(r, numMaterials, 16);
            materialObjects = new ResourceKeyInstanceFirst[numMaterials];
            for (int i = 0; i < numMaterials; i++)
            {
                materialObjects[i] = ReadKey(r);
            }

            // Here the swatch colors come before the catalog group, the reverse of the ceiling and
            // fence layouts.
            ReadSwatchColors(r, ref mSwatchColors);
            unk6 = r.ReadUInt32();
            mCatalogGroup = r.ReadUInt64();
        }

        private static void EnsureAvailable(BinaryReader reader, long count, int elementSize)
        {
            var s = reader.BaseStream;
            if (count > 0 && s.CanSeek && count > (s.Length - s.Position) / elementSize)
                throw new EndOfStreamException();
        }
    }
}
