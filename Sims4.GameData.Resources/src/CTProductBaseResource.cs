/*
 * Base for the CT product resource readers. It reads the shared header, a 32-bit version and a
 * CTProduct block, and leaves the stream positioned at the subclass's own fields. Every entry
 * point funnels into the virtual Parse(BinaryReader), and overrides call the base first before
 * reading their own part. Passing an already parsed common resource skips the header read and
 * copies its version and product instead. The static helpers read 16-byte keys and swatch color
 * sets, and validate version ranges for the subclasses.
 */
using Sims4.GameData.Component.Keys;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Sims4.GameData.Resources
{
    public class CTProductBaseResource
    {
        protected uint version;
        protected CTProduct product;

        public CTProductBaseResource()
        {
        }

        /// <summary>
        /// Parse is virtual and runs from this constructor, so a subclass override executes before
        /// the subclass constructor body.
        /// </summary>
        public CTProductBaseResource(Stream stream, CTProductBaseResource common = null)
        {
            Parse(stream, common);
        }

        public CTProductBaseResource(string filename)
        {
            Parse(filename);
        }

        public uint Version { get { return version; } set { version = value; } }
        public CTProduct Product { get { return product; } set { product = value; } }

        protected void Parse(string filename)
        {
            using (var stream = File.OpenRead(filename))
            {
                Parse(stream);
            }
        }

        protected void Parse(Stream stream, CTProductBaseResource common = null)
        {
            using (var reader = new BinaryReader(stream, Encoding.Unicode, true))
            {
                Parse(reader, common);
            }
        }

        /// <summary>
        /// When common is set nothing is read here, so the stream must already sit at the
        /// subclass's first field. The product struct is copied, but any arrays inside it are
        /// shared with common.
        /// </summary>
        protected virtual void Parse(BinaryReader reader, CTProductBaseResource common = null)
        {
            if (common == null)
            {
                version = reader.ReadUInt32();
                // Load is called on the field itself, so the struct is filled in place rather than
                // in a temporary copy.
                product.Load(reader);
            }
            else
            {
                version = common.version;
                product = common.product;
            }
        }

        /// <summary>
        /// Re-parses into this same instance with no common header, overwriting the earlier values.
        /// </summary>
        public void LoadFromFile(string filename)
        {
            Parse(filename);
        }

        public void LoadFromStream(Stream stream)
        {
            Parse(stream);
        }

        protected static void VersionCheck(string name, uint version, uint minVer, uint maxVer)
        {
            if (version < minVer || version > maxVer)
                throw new Exception("Unknown version of " + name + " detected. Please update the template.");
        }

        /// <summary>
        /// Ranges are inclusive: minVer 6, maxVer 8 with excludes {7} accepts only 6 and 8. Calls
        /// with no extra arguments bind to the overload above.
        /// </summary>
        protected static void VersionCheck(string name, uint version, uint minVer, uint maxVer, params uint[] excludes)
        {
            if (version < minVer || version > maxVer || (excludes != null && excludes.Contains(version)))
                throw new Exception("Unknown version of '" + name + "' detected. Please update the template.");
        }

        /// <summary>
        /// Reads 16 bytes: a 64-bit value, then two 32-bit values.
        /// </summary>
        protected static ResourceKeyInstanceFirst ReadKey(BinaryReader r)
        {
            return new ResourceKeyInstanceFirst(r.ReadUInt64(), r.ReadUInt32(), r.ReadUInt32());
        }

        /// <summary>
        /// Writes through ref into the caller's field. The count is one byte, so it allows 0 to 255
        /// colors.
        /// </summary>
        protected static void ReadSwatchColors(BinaryReader r, ref SwatchColorSet swatchColors)
        {
            byte size = r.ReadByte();
            swatchColors.usedColorCount = size;
            swatchColors.rawData = new uint[size];
            for (byte i = 0; i < size; i++)
            {
                swatchColors.rawData[i] = r.ReadUInt32();
            }
        }
    }
}
