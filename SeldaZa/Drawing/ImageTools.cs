using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace SeldaZa.Drawing
{
    /// <summary>
    /// Image helpers. MaskImage is in ImageTools.MaskImage.cs.
    /// </summary>
    public static partial class ImageTools
    {
        /// <summary>A gray copy of image at the given opacity (0 to 1), as for a disabled icon.</summary>
        public static Image CreateGrayedImage(Image image, float alpha)
        {
            return CreateGrayedImage(image, ColorMatrixPreset.GrayScale, alpha);
        }

        /// <summary>A copy of image drawn through the preset's colors at the given opacity (0 to 1).</summary>
        public static Image CreateGrayedImage(Image image, ColorMatrixPreset preset, float alpha)
        {
            if (image == null)
            {
                return null;
            }
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(ColorMatrixPresets.SetAlphaBlend(preset, alpha));
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }

        /// <summary>True when the image's pixel format carries an alpha channel.</summary>
        public static bool IsAlphaImage(Image image)
        {
            return image != null && Image.IsAlphaPixelFormat(image.PixelFormat);
        }

        /// <summary>
        /// The size of source scaled by mode into target, keeping its proportions: 200×100 into
        /// 50×50 gives 50×25.
        /// </summary>
        public static Size GetScaledSize(Size source, Size target, ImageScaleMode mode)
        {
            if (source.Width <= 0 || source.Height <= 0)
            {
                return Size.Empty;
            }
            if (mode == ImageScaleMode.FitInside && source.Width <= target.Width && source.Height <= target.Height)
            {
                return source;
            }
            double ratio = Math.Min((double)target.Width / source.Width, (double)target.Height / source.Height);
            return new Size(Math.Max(1, (int)Math.Round(source.Width * ratio)), Math.Max(1, (int)Math.Round(source.Height * ratio)));
        }

        /// <summary>
        /// A new bitmap of image scaled by mode into size (see GetScaledSize); null for a null
        /// image. The source image is left as it is.
        /// </summary>
        public static Image GetScaledImage(this Image image, Size size, ImageScaleMode mode, InterpolationMode interpolation)
        {
            if (image == null)
            {
                return null;
            }
            Size scaled = GetScaledSize(image.Size, size, mode);
            if (scaled.IsEmpty)
            {
                return null;
            }
            Bitmap result = new Bitmap(scaled.Width, scaled.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                g.InterpolationMode = interpolation;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                // Tile-flipped edges keep the border pixels from blending with transparent black.
                attributes.SetWrapMode(WrapMode.TileFlipXY);
                g.DrawImage(image, new Rectangle(0, 0, scaled.Width, scaled.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }
    }
}
