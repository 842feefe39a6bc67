using System;

namespace Sims4.UserData.Compression
{
    /// <summary>
    /// Raw Snappy (no framing) as used by .blueprint and .room bodies, over the Snappier package.
    /// A damaged body gives false and a null output.
    /// </summary>
    public static class Snappy
    {
        public static bool Decompress(byte[] src, int offset, int count, out byte[] output)
        {
            try
            {
                output = Snappier.Snappy.DecompressToArray(new ReadOnlySpan<byte>(src, offset, count));
                return true;
            }
            catch (System.IO.InvalidDataException)
            {
                output = null;
                return false;
            }
        }

        public static bool Decompress(byte[] src, out byte[] output)
        {
            return Decompress(src, 0, src.Length, out output);
        }
    }
}
