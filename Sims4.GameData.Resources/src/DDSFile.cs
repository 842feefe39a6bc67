using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Sims4.GameData.Resources
{
    /// <summary>
    /// A DDS texture (the game's icons and thumbnails) decoded with Pfim. The game also stores
    /// "DST1/DST3/DST5" textures: DXT1/3/5 whose block parts are shuffled into separate runs
    /// (all colour endpoints, then all colour indices, and so on); they are put back in block
    /// order first.
    /// </summary>
    public sealed class DDSFile : IDisposable
    {
        private const int HeaderSize = 128; // "DDS " and the 124-byte header
        private const int FourCCOffset = 84;

        private readonly Pfim.IImage image;

        private DDSFile(Pfim.IImage image)
        {
            this.image = image;
        }

        public static DDSFile LoadFrom(Stream stream)
        {
            return LoadFrom(stream, true);
        }

        /// <summary>
        /// Reads length bytes (or to the end when length is negative) and closes the stream
        /// afterwards unless leaveOpen is set.
        /// </summary>
        public static DDSFile LoadFrom(Stream stream, bool leaveOpen, int length = -1)
        {
            byte[] data;
            try
            {
                if (length < 0)
                {
                    var ms = new MemoryStream();
                    stream.CopyTo(ms);
                    data = ms.ToArray();
                }
                else
                {
                    data = new BinaryReader(stream).ReadBytes(length);
                }
            }
            finally
            {
                if (!leaveOpen) stream.Dispose();
            }

            Unshuffle(data);
            return new DDSFile(Pfim.Pfim.FromStream(new MemoryStream(data)));
        }

        public Image GetImage()
        {
            return GetImage(0);
        }

        /// <summary>The image of mip level index (0 is the full size image).</summary>
        public Image GetImage(int index)
        {
            int width = image.Width, height = image.Height, stride = image.Stride, offset = 0;
            if (index > 0)
            {
                var mip = image.MipMaps[index - 1];
                width = mip.Width;
                height = mip.Height;
                stride = mip.Stride;
                offset = mip.DataOffset;
            }

            var data = image.Data;
            PixelFormat format;
            switch (image.Format)
            {
                case Pfim.ImageFormat.Rgba32: format = PixelFormat.Format32bppArgb; break;
                case Pfim.ImageFormat.Rgb24: format = PixelFormat.Format24bppRgb; break;
                case Pfim.ImageFormat.R5g6b5: format = PixelFormat.Format16bppRgb565; break;
                case Pfim.ImageFormat.R5g5b5: format = PixelFormat.Format16bppRgb555; break;
                case Pfim.ImageFormat.R5g5b5a1: format = PixelFormat.Format16bppArgb1555; break;
                case Pfim.ImageFormat.Rgb8:
                    // Grey levels: spread each byte over blue, green and red.
                    format = PixelFormat.Format24bppRgb;
                    var grey = new byte[stride * 3 * height];
                    for (var y = 0; y < height; y++)
                        for (var x = 0; x < width; x++)
                        {
                            var v = data[offset + y * stride + x];
                            var p = y * stride * 3 + x * 3;
                            grey[p] = grey[p + 1] = grey[p + 2] = v;
                        }
                    data = grey;
                    stride *= 3;
                    offset = 0;
                    break;
                default:
                    throw new NotSupportedException("DDS pixel format " + image.Format + " is not supported.");
            }

            var bitmap = new Bitmap(width, height, format);
            var bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
            try
            {
                var rowLength = Math.Min(stride, Math.Abs(bits.Stride));
                for (var y = 0; y < height; y++)
                    Marshal.Copy(data, offset + y * stride, bits.Scan0 + y * bits.Stride, rowLength);
            }
            finally
            {
                bitmap.UnlockBits(bits);
            }
            return bitmap;
        }

        public void Dispose()
        {
            image.Dispose();
        }

        /// <summary>
        /// Turns a DST1/DST3/DST5 texture into DXT1/DXT3/DXT5 in place. Other textures are left
        /// as they are.
        /// </summary>
        private static void Unshuffle(byte[] data)
        {
            if (data.Length < HeaderSize || data[FourCCOffset] != 'D' || data[FourCCOffset + 1] != 'S' ||
                data[FourCCOffset + 2] != 'T')
                return;

            int[] parts; // sizes of the runs, in the order they are stored and make up a block
            switch ((char)data[FourCCOffset + 3])
            {
                case '1': parts = new[] { 4, 4 }; break;            // colours, colour indices
                case '3': parts = new[] { 8, 4, 4 }; break;         // alpha, colours, colour indices
                case '5': parts = new[] { 2, 6, 4, 4 }; break;      // alpha ends, alpha indices, colours, colour indices
                default: return;
            }

            var blockSize = 0;
            foreach (var part in parts) blockSize += part;
            var blockCount = (data.Length - HeaderSize) / blockSize;

            var shuffled = new byte[blockCount * blockSize];
            Buffer.BlockCopy(data, HeaderSize, shuffled, 0, shuffled.Length);
            var runStart = 0;
            var partStart = 0;
            foreach (var part in parts)
            {
                for (var b = 0; b < blockCount; b++)
                    Buffer.BlockCopy(shuffled, runStart + b * part, data, HeaderSize + b * blockSize + partStart, part);
                runStart += blockCount * part;
                partStart += part;
            }

            data[FourCCOffset + 1] = (byte)'X';
        }
    }
}
