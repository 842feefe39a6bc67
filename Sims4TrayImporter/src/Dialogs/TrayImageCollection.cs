/*
 * Groups the tray images of one item, identified by type, ID and index, with a default size of
 * Large and an optional default image. Images is created on first access; until then both indexers
 * return null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace Sims4TrayImporter.Dialogs
{
    internal class TrayImageCollection
    {
        private List<TrayImage> _images;

        public TrayImageCollection(TrayImageCollectionType type, ulong id, int index)
        {
            Type = type;
            ID = id;
            Index = index;
            DefaultSize = TrayImageSize.Large;
        }

        public TrayImageCollectionType Type { get; private set; }

        public ulong ID { get; private set; }

        public int Index { get; private set; }
        public TrayImageSize DefaultSize { get; set; }
        public TrayImage DefaultImage { get; set; }
        public List<TrayImage> Images
        {
            get
            {
                if (_images == null)
                    _images = new List<TrayImage>();

                return _images;
            }
        }

        /// <summary>
        /// Returns null before the list exists and throws for an out-of-range index afterwards.
        /// </summary>
        public TrayImage this[int index] => _images?[index];

        /// <summary>
        /// Returns the first image whose Size matches, or null when none does.
        /// </summary>
        public TrayImage this[TrayImageSize imageSize] => _images?.FirstOrDefault(k => k.Size == imageSize);

        public bool IsDirty { get; set; } = false;

        public bool IsCustom { get; set; } = false;
    }
}
