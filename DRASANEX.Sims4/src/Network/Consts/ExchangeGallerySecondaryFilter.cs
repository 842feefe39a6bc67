/*
 * Secondary gallery filters in numbered blocks: household sizes run from 1001 to 1004, lot sizes
 * from 2001 to 2010, and room sizes from 3000 up.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangeGallerySecondaryFilter
    {
        OneSim = 1001,
        TwoToThreeSims,
        FourToSixSims,
        SeventoeightSims,
        SmallLot = 2001,
        MediumLot,
        LargeLot,
        ExtraLargeLot,
        _50x40Lot,
        _40x20Lot,
        _30x30Lot,
        _20x20Lot,
        _64x64Lot,
        _40x40Lot,
        SmallRoom = 3000,
        MediumRoom,
        LargeRoom,
        ExtraLargeRoom,
        /// <summary>
        /// SizeMax follows ExtraLargeRoom, so its value is 3004.
        /// </summary>
        SizeMax,
    }
}
