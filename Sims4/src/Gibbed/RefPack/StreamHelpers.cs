/*
 * Fills a buffer with exactly length bytes from a stream, then passes it to Compression.Compress
 * with the given level.
 */
using System.IO;

namespace Gibbed.RefPack
{
    public static class StreamHelpers
    {
        /// <summary>
        /// Reads length bytes from the stream's current position and compresses them.
        /// </summary>
        public static bool RefPackCompress(Stream input, int length, out byte[] output, CompressionLevel level)
        {
            var data = new byte[length];
            var read = 0;
            while (read < length)
            {
                // Stream.Read may return fewer bytes than requested, hence the loop; zero means
                // the stream ended before length bytes arrived.
                var n = input.Read(data, read, length - read);
                if (n <= 0)
                    throw new EndOfStreamException();
                read += n;
            }

            return Compression.Compress(data, out output, level);
        }
    }
}
