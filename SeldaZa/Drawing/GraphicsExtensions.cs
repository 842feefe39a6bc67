using System.Drawing.Imaging;

// Callers name this class as System.Drawing.GraphicsExtensions (ProgressForm.cs), so it lives in
// that namespace.
namespace System.Drawing
{
    public static class GraphicsExtensions
    {
        public enum DrawImageCenteredDirection
        {
            /// <summary>The image is drawn as it is, not mirrored.</summary>
            None = 0,
        }

        /// <summary>
        /// Draws image centered in bounds: at its own size when it fits, otherwise scaled down
        /// keeping its proportions.
        /// </summary>
        public static void DrawImageCentered(this Graphics graphics, Image image, Rectangle bounds)
        {
            DrawImageCentered(graphics, image, bounds, DrawImageCenteredDirection.None, null);
        }

        public static void DrawImageCentered(this Graphics graphics, Image image, Rectangle bounds, ImageAttributes attributes)
        {
            DrawImageCentered(graphics, image, bounds, DrawImageCenteredDirection.None, attributes);
        }

        public static void DrawImageCentered(this Graphics graphics, Image image, Rectangle bounds, DrawImageCenteredDirection direction, ImageAttributes attributes)
        {
            if (image == null || bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            Size size = image.Size;
            if (size.Width > bounds.Width || size.Height > bounds.Height)
            {
                double ratio = Math.Min((double)bounds.Width / size.Width, (double)bounds.Height / size.Height);
                size = new Size(Math.Max(1, (int)(size.Width * ratio)), Math.Max(1, (int)(size.Height * ratio)));
            }
            Rectangle target = new Rectangle(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height);
            if (attributes == null)
            {
                graphics.DrawImage(image, target);
            }
            else
            {
                graphics.DrawImage(image, target, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>Draws the whole image into dest with the attributes.</summary>
        public static void DrawImage(this Graphics graphics, Image image, Rectangle dest, ImageAttributes attributes)
        {
            graphics.DrawImage(image, dest, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
        }
    }
}
