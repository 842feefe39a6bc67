/*
 * Reads a column product by first running the object-resource parse it extends and then reading
 * its own tail. unknown2 decides how many keys each of the two reference lists holds.
 * unknown1_vers gates the optional trailing fields.
 */
using Sims4.GameData.Component.Keys;
using System.IO;

namespace Sims4.GameData.Resources
{
    public class CTProductColumnResource : CTProductObjectResource
    {
        public uint unknown1_vers;
        public uint unknown2;
        public ResourceKeyInstanceFirst[] modelReferences;
        public ResourceKeyInstanceFirst[] footReferences;
        public byte[] unknown3;
        public uint unknown4;

        public CTProductColumnResource(Stream stream, CTProductBaseResource common = null) : base(stream, common) { }

        public CTProductColumnResource(string filename) : base(filename) { }

        protected override void Parse(BinaryReader r, CTProductBaseResource common)
        {
            base.Parse(r, common);
            unknown1_vers = r.ReadUInt32();
            unknown2 = r.ReadUInt32();
            // A nonzero unknown2 means 9 keys per list and zero means 2, so footReferences has the
            // same length as modelReferences.
            int c = unknown2 > 0 ? 9 : 2;
            modelReferences = new ResourceKeyInstanceFirst[c];
            for (int i = 0; i < c; i++)
            {
                modelReferences[i] = ReadKey(r);
            }
            footReferences = new ResourceKeyInstanceFirst[c];
            for (int i = 0; i < c; i++)
            {
                footReferences[i] = ReadKey(r);
            }
            // Above 5 a 9-byte block follows, and a short read throws. Above 6 one more 32-bit
            // value follows.
            if (unknown1_vers > 5)
            {
                unknown3 = r.ReadBytes(9);
                if (unknown3.Length != 9)
                {
                    throw new IOException("End of Stream");
                }
                if (unknown1_vers > 6)
                {
                    unknown4 = r.ReadUInt32();
                }
            }
        }

    }
}
