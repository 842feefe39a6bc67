/*
 * Reads a build-mode block product. After the shared header it takes a tool type, a connection
 * kind, and, from version 6, an isCustom byte. For some tool types it then reads a counted list of
 * 3-byte entries. The switch on the raw type byte decides which types carry that list.
 */
using System.IO;

namespace Sims4.GameData.Resources
{
    public class CTProductBlockResource : CTProductBaseResource
    {
        public enum BlockType : byte
        {
            Room            = 0,
            WallTool        = 1,
            RoomTool        = 2,
            Fountain        = 3,
            FountainTool    = 4,
            Pool            = 5,
            PoolTool        = 6,
            unknown7        = 7,
            Basement        = 8,
            Platform        = 9,
            PlatformTool    = 10,
        };

        public enum BlockConnection : byte
        {
            None            = 0,
            Foundation      = 1,
            unknown2        = 2,
            Railing         = 3,
        };

        public CTProductBlockResource(Stream stream, CTProductBaseResource common = null) : base(stream, common) {}
        public CTProductBlockResource(string filename) : base(filename) {}

        public BlockType toolType { get; set; }
        public BlockConnection connection { get; set; }
        public byte isCustom { get; set; }
        public int numUnk3 { get; set; }
        public byte[][] unk3 { get; set; }

        protected override void Parse(BinaryReader r, CTProductBaseResource common = null)
        {
            base.Parse(r, common);

            byte type = r.ReadByte();
            toolType = (BlockType)type;

            connection = (BlockConnection)r.ReadByte();

            if (version > 5)
            {
                isCustom = r.ReadByte();
            }

            // Type 0 reads the list, type 1 stops here, and any other type reads it only when the
            // value is odd. So Fountain (3), Pool (5), 7 and Platform (9) read it, while 2, 4, 6,
            // 8 and 10 return.
            switch (type)
            {
                case 0:
                    break;
                case 1:
                    return;
                default:
                    if ((type & 1) != 1)
                        return;
                    break;
            }

            // numUnk3 keeps the stored count even if fewer entries are read below.
            int size = numUnk3 = r.ReadInt32();
            EnsureAvailable(r, size, 3);
            unk3 = new byte[size][];
            for (int i = 0; i < size; i++)
            {
                var temp = r.ReadBytes(3);
                // A short read ends the loop and leaves the remaining slots null.
                if (temp.Length != 3) break;
                unk3[i] = temp;
            }
        }

        /// <summary>
        /// Checks count times 3 bytes against what remains of a seekable stream.
        /// </summary>
        private static void EnsureAvailable(BinaryReader reader, long count, int elementSize)
        {
            var s = reader.BaseStream;
            if (count > 0 && s.CanSeek && count > (s.Length - s.Position) / elementSize)
                throw new EndOfStreamException();
        }
    }
}
