using System;

namespace Gibbed.RefPack
{
    /// <summary>
    /// Reads what Compression writes: a header (flags byte, 0xFB, the uncompressed size in 3 bytes,
    /// or 4 when flag 0x80 is set, preceded by a compressed size when flag 0x01 is set), then
    /// commands that each carry up to 3 literal bytes and a back-reference, literal-only runs, and
    /// a closing command from 0xFC on.
    /// </summary>
    public static class Decompression
    {
        public static byte[] Decompress(byte[] input)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (input.Length < 5 || input[1] != 0xFB)
                throw new InvalidOperationException("not RefPack data");

            var flags = input[0];
            var sizeBytes = (flags & 0x80) != 0 ? 4 : 3;
            var inPos = 2;

            if ((flags & 0x01) != 0)
                inPos += sizeBytes;

            var size = 0;
            for (var i = 0; i < sizeBytes; i++)
                size = (size << 8) | input[inPos++];

            var output = new byte[size];
            var outPos = 0;

            while (inPos < input.Length)
            {
                int b0 = input[inPos++];
                int literals, copyLength = 0, distance = 0;

                if (b0 < 0x80)
                {
                    // 2 bytes: 0DDL LLPP DDDDDDDD
                    int b1 = input[inPos++];
                    literals = b0 & 0x03;
                    copyLength = ((b0 >> 2) & 0x07) + 3;
                    distance = ((b0 & 0x60) << 3) + b1 + 1;
                }
                else if (b0 < 0xC0)
                {
                    // 3 bytes: 10LLLLLL PPDDDDDD DDDDDDDD
                    int b1 = input[inPos++];
                    int b2 = input[inPos++];
                    literals = b1 >> 6;
                    copyLength = (b0 & 0x3F) + 4;
                    distance = ((b1 & 0x3F) << 8) + b2 + 1;
                }
                else if (b0 < 0xE0)
                {
                    // 4 bytes: 110DLLPP DDDDDDDD DDDDDDDD LLLLLLLL
                    int b1 = input[inPos++];
                    int b2 = input[inPos++];
                    int b3 = input[inPos++];
                    literals = b0 & 0x03;
                    copyLength = ((b0 & 0x0C) << 6) + b3 + 5;
                    distance = ((b0 & 0x10) << 12) + (b1 << 8) + b2 + 1;
                }
                else if (b0 < 0xFC)
                {
                    // literals only, 4 to 112 in steps of 4
                    literals = ((b0 & 0x1F) + 1) << 2;
                }
                else
                {
                    // end, with 0 to 3 trailing literals
                    literals = b0 & 0x03;
                    Array.Copy(input, inPos, output, outPos, literals);
                    outPos += literals;
                    break;
                }

                Array.Copy(input, inPos, output, outPos, literals);
                inPos += literals;
                outPos += literals;

                if (distance > outPos)
                    throw new InvalidOperationException("RefPack back-reference before start of data");

                // byte by byte: the source may overlap what is being written
                for (var i = 0; i < copyLength; i++, outPos++)
                    output[outPos] = output[outPos - distance];
            }

            if (outPos != size)
                throw new InvalidOperationException("RefPack data ends early");

            return output;
        }
    }
}
