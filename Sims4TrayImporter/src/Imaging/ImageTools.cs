using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Sims4TrayImporter.Imaging
{
    internal static class ImageTools
    {
        /// <summary>
        /// Writes the image as a baseline JPEG of the given quality (0-100). Transparent pixels are
        /// flattened on black first, since JPEG keeps no alpha (the tray formats store the mask
        /// apart).
        /// </summary>
        public static void SaveJpegImage(Image image, Stream output, int quality)
        {
            var codec = ImageCodecInfo.GetImageEncoders().First(k => k.FormatID == ImageFormat.Jpeg.Guid);
            using (var parameters = new EncoderParameters(1))
            using (var rgb = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                using (var g = Graphics.FromImage(rgb))
                {
                    g.Clear(Color.Black);
                    g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
                }
                rgb.Save(output, codec, parameters);
            }
        }
    }
}
