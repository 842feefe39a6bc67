/*
 * Enums for tray images: the collection kind, flag bits, sizes and state bits.
 */
using System;

namespace Sims4TrayImporter.Dialogs
{
    internal enum TrayImageCollectionType
    {
        None            = 0,
        Household       = 1,
        Lot             = 2,
        /// <summary>
        /// Room takes the next value, 3.
        /// </summary>
        Room
    };

    [Flags]
    internal enum TrayImageFlags
    {
        None            = 0x0,
        Custom          = 0x1,
        Temporary       = 0x2
    }

    internal enum TrayImageSize
    {
        Mini            = 0,          //   Mini.  64x48
        Small           = 1,          //   Small. 140x105
        Medium          = 2,          //   Medium.320x240
        Large           = 3,          //   Large. 640x480
        Big             = 4,          //   Big.   1280x960
        /// <summary>
        /// The Sim sizes take 18 and 19, apart from the run 0 to 4 of the other sizes, so a size
        /// value is not a simple index.
        /// </summary>
        SimMedium       = 18,
        SimLarge        = 19,
    }

    [Flags]
    internal enum TrayImageStates
    {
        None        = 0x0,
        Dirty       = 0x1,
        Broken      = 0x2
    }
}
