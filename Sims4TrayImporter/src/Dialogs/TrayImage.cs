using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace Sims4TrayImporter.Dialogs
{
    /// <summary>
    /// One tray thumbnail file (.hhi, .sgi, .bpi, .rmi). Its name is "0x{index:x6}{size:x2}!0x{id:x16}.ext":
    /// the low byte of the type field is the TrayImageSize, the bytes above it the image index.
    /// </summary>
    internal class TrayImage
    {
        private TrayImageStates _states;

        public TrayImage(TrayImageCollectionType type, string file)
        {
            CollectionType = type;
            Filename = file;
            Name = Path.GetFileName(file);
            uint field;
            if (Name.Length > 10 && uint.TryParse(Name.Substring(2, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out field))
            {
                Index = (int)(field >> 8);
                Size = (TrayImageSize)(field & 0xFF);
            }
        }

        /// <summary>
        /// The name of the image of another index and size in the same set: the type field of
        /// <paramref name="name"/> is replaced, the id and extension are kept.
        /// </summary>
        public static string CreateName(string name, TrayImageCollectionType type, int index, TrayImageSize size)
        {
            return "0x" + (((uint)index << 8) | ((uint)size & 0xFF)).ToString("x8") + name.Substring(10);
        }

        public static Size GetThumbnailImageSize(TrayImageSize size)
        {
            switch (size)
            {
                case TrayImageSize.Mini: return new Size(32, 32);
                case TrayImageSize.Small: return new Size(90, 60);
                case TrayImageSize.Medium: return new Size(300, 200);
                case TrayImageSize.Large: return new Size(591, 394);
                case TrayImageSize.Big: return new Size(1000, 667);
                case TrayImageSize.SimMedium: return new Size(256, 256);
                case TrayImageSize.SimLarge: return new Size(640, 640);
                default: throw new NotSupportedException();
            }
        }

        public string Name { get; private set; }

        public string Filename { get; private set; }

        public TrayImageSize Size { get; private set; }

        public int Index { get; private set; }

        public TrayImageCollectionType CollectionType { get; private set; }

        public TrayImageCollection Collection { get; set; }

        public TrayImageFlags Flags { get; set; }

        /// <summary>
        /// The image data when it is not read from Filename.
        /// </summary>
        public Stream Stream { get; set; }

        public bool IsBroken
        {
            get => (_states & TrayImageStates.Broken) != 0;
            set => _states = value ? _states | TrayImageStates.Broken : _states & ~TrayImageStates.Broken;
        }

        public bool IsDirty
        {
            get => (_states & TrayImageStates.Dirty) != 0;
            set => _states = value ? _states | TrayImageStates.Dirty : _states & ~TrayImageStates.Dirty;
        }
    }
}
