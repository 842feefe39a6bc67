/*
 * Builds two minimal DDS files that hold the same two-block 8×4 image, one in the usual DXT1 block
 * order and one in the DST1 order. It checks that DDSFile.LoadFrom and GetImage turn both into the
 * same red-then-blue bitmap.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Sims4.GameData.Resources;
using Xunit;

namespace Sims4TrayImporter.Tests
{
    public class DDSFileTests
    {
        private static byte[] Dds(string fourCC, byte[] data)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            // After the 4-byte magic, the header fields add up to the declared 124 bytes: seven
            // ints (28), 44 reserved bytes, a 32-byte pixel format and 20 bytes of caps. The pixel
            // data follows right after them.
            w.Write(Encoding.ASCII.GetBytes("DDS ")); w.Write(124); w.Write(0x81007);
            w.Write(4); w.Write(8); w.Write(data.Length); w.Write(0); w.Write(1); // height, width, size, depth, mips
            w.Write(new byte[44]);
            w.Write(32); w.Write(4); w.Write(Encoding.ASCII.GetBytes(fourCC)); w.Write(new byte[20]);
            w.Write(0x1000); w.Write(new byte[16]);
            w.Write(data);
            return ms.ToArray();
        }

        [Fact]
        public void ShuffledDstDecodesLikeDxt()
        {
            // Two DXT1 blocks side by side: red (565 0xF800) and blue (0x001F), every index 0.
            byte[] red = { 0x00, 0xF8, 0, 0 }, blue = { 0x1F, 0x00, 0, 0 }, indices = new byte[4];
            var dxt = Dds("DXT1", red.Concat(indices).Concat(blue).Concat(indices).ToArray());
            // DST1 stores both blocks' colour pairs first and then both index sets. The same
            // bytes, regrouped this way, must decode to the DXT1 picture.
            var dst = Dds("DST1", red.Concat(blue).Concat(indices).Concat(indices).ToArray());

            foreach (var file in new[] { dxt, dst })
            {
                using (var dds = DDSFile.LoadFrom(new MemoryStream(file)))
                using (var image = (Bitmap)dds.GetImage())
                {
                    Assert.Equal(new Size(8, 4), image.Size);
                    // Pixel (1,1) lies in the first 4×4 block and (6,2) in the second, so each
                    // assert checks one block's colour.
                    Assert.Equal(Color.FromArgb(255, 255, 0, 0), image.GetPixel(1, 1));
                    Assert.Equal(Color.FromArgb(255, 0, 0, 255), image.GetPixel(6, 2));
                }
            }
        }
    }
}
