using System;
using System.Collections.Generic;
using System.IO;

namespace SeldaZa.Imaging
{
    /// <summary>
    /// Lists the segments (chunks) of a JPEG stream without decoding it: each chunk tells its
    /// marker and where its data lies in the stream.
    /// </summary>
    public class JpegParser
    {
        /// <summary>
        /// A marker as its two bytes read little-endian: FF E0 (APP0) is 0xE0FF. Markers without a
        /// name here keep their number.
        /// </summary>
        public enum JpegMarker : ushort
        {
            SOI = 0xD8FF,
            EOI = 0xD9FF,
            SOS = 0xDAFF,
            APP0 = 0xE0FF,
        }

        public class Chunk
        {
            public JpegMarker Type { get; internal set; }
        }

        /// <summary>
        /// A chunk's data: Offset is its position in the stream (after the marker and the length
        /// field), Length its size in bytes. Markers without data have Length 0.
        /// </summary>
        public class ChunkPointer : Chunk
        {
            public long Offset { get; internal set; }
            public int Length { get; internal set; }
        }

        private readonly List<Chunk> chunks = new List<Chunk>();

        public IEnumerable<Chunk> Chunks => this.chunks;

        /// <summary>
        /// Reads the chunks from the stream's current position up to the end-of-image marker (or
        /// the end of the stream). The stream is closed afterwards unless leaveOpen.
        /// </summary>
        /// <exception cref="InvalidDataException">The stream does not start as a JPEG image.</exception>
        public JpegParser(Stream stream, bool leaveOpen)
        {
            try
            {
                this.Parse(stream);
            }
            finally
            {
                if (!leaveOpen)
                {
                    stream.Dispose();
                }
            }
        }

        private void Parse(Stream stream)
        {
            if (stream.ReadByte() != 0xFF || stream.ReadByte() != 0xD8)
            {
                throw new InvalidDataException("The stream is not a JPEG image.");
            }
            this.chunks.Add(new ChunkPointer { Type = JpegMarker.SOI, Offset = stream.Position, Length = 0 });

            while (true)
            {
                int b = stream.ReadByte();
                if (b == -1)
                {
                    return;
                }
                if (b != 0xFF)
                {
                    throw new InvalidDataException("A JPEG marker was expected at " + (stream.Position - 1) + ".");
                }
                int marker;
                do
                {
                    // Any number of FF fill bytes may come before a marker.
                    marker = stream.ReadByte();
                }
                while (marker == 0xFF);
                if (marker == -1)
                {
                    return;
                }

                JpegMarker type = (JpegMarker)(0xFF | (marker << 8));
                if (marker == 0xD8 || marker == 0xD9 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    this.chunks.Add(new ChunkPointer { Type = type, Offset = stream.Position, Length = 0 });
                    if (type == JpegMarker.EOI)
                    {
                        return;
                    }
                    continue;
                }

                int hi = stream.ReadByte();
                int lo = stream.ReadByte();
                if (lo == -1)
                {
                    return;
                }
                int length = ((hi << 8) | lo) - 2;
                if (length < 0)
                {
                    throw new InvalidDataException("Bad JPEG segment length at " + (stream.Position - 2) + ".");
                }
                this.chunks.Add(new ChunkPointer { Type = type, Offset = stream.Position, Length = length });
                stream.Seek(length, SeekOrigin.Current);

                if (type == JpegMarker.SOS)
                {
                    SkipScanData(stream);
                }
            }
        }

        /// <summary>
        /// Moves past entropy-coded data to the next marker: FF 00 (a stuffed FF) and the restart
        /// markers FF D0 to FF D7 belong to the data.
        /// </summary>
        private static void SkipScanData(Stream stream)
        {
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                if (b != 0xFF)
                {
                    continue;
                }
                int next = stream.ReadByte();
                while (next == 0xFF)
                {
                    next = stream.ReadByte();
                }
                if (next == -1)
                {
                    return;
                }
                if (next != 0x00 && (next < 0xD0 || next > 0xD7))
                {
                    stream.Seek(-2, SeekOrigin.Current);
                    return;
                }
            }
        }
    }
}
