/*
 * Serves three bundled background images by size. Each Image is read from the "Images" manifest
 * resources on its first request and then cached in a static field. GetImage hands out those
 * cached instances, while GetStream asks for the resource again on every call.
 */
using Sims4TrayImporter;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Sims4TrayImporter.Helpers
{
    internal static class BGImages
    {
        static Image _small, _medium, _large;

        public static Image Small => LoadImage(ref _small, @"bg0.png");

        public static Image Medium => LoadImage(ref _medium, @"bg1.png");

        public static Image Large => LoadImage(ref _large, @"bg2.png");

        /// <summary>
        /// Fills the backing field passed by reference on the first call only, and later calls
        /// return that same Image instance. The source stream is left open, because
        /// Image.FromStream needs it for as long as the image lives.
        /// </summary>
        static Image LoadImage(ref Image backingfield, string name)
        {
            if (backingfield == null)
            {
                var s = Utility.GetManifestResource("Images", name);
                backingfield = Image.FromStream(s);
            }
            return backingfield;
        }

        public static Stream GetStream(BGImageSize imageSize)
        {
            switch (imageSize)
            {
                case BGImageSize.Small: return Utility.GetManifestResource("Images", @"bg0.png");
                case BGImageSize.Medium: return Utility.GetManifestResource("Images", @"bg1.png");
                case BGImageSize.Large: return Utility.GetManifestResource("Images", @"bg2.png");
            }
            return null;
        }

        public static Image GetImage(BGImageSize imageSize)
        {
            switch (imageSize)
            {
                case BGImageSize.Small: return Small;
                case BGImageSize.Medium: return Medium;
                case BGImageSize.Large: return Large;
            }
            return null;
        }
    }
}
