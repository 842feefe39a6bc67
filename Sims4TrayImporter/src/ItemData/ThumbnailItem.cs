/*
 * Holds a thumbnail's file path, description, tooltip and images, loading the image from the file
 * only when first asked; a failed load marks the item broken so later calls stop retrying.
 */
using Sims4.UserData;
using System.Drawing;

namespace Sims4TrayImporter.ItemData
{
    class ThumbnailItem
    {
        public ThumbnailItem(string filename, string description = null)
        {
            FileName = filename;
            Description = description;
        }

        public Image Image { get; set; }

        public Image SmallImage { get; set; }

        public string Description { get; set; }

        private string mToolTip;

        public string ToolTip
        {
            get
            {
                // Falls back to Description until a tooltip is set; assigning null restores the
                // fallback.
                return mToolTip ?? Description;
            }
            set
            {
                mToolTip = value;
            }
        }

        public bool IsBroken { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Returns true if an image is already present or loads now; after one load throws,
        /// IsBroken stays set and every later call returns false without retrying.
        /// </summary>
        public bool LoadImage()
        {
            if (!IsBroken)
            {
                try
                {
                    if (Image == null)
                        Image = ConvertImage(FileName);
                    return true;
                }
                catch
                {

                }
                IsBroken = true;
            }
            return false;
        }

        private static Image ConvertImage(string filename)
        {
            return Sims4.UserData.Utility.LoadImageWithAlpha(filename);
        }

        public override string ToString()
        {
            // Shows "<null>" when there is no description.
            return Description ?? "<null>";
        }
    }
}
