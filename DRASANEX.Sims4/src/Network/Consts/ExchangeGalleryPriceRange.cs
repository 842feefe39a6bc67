/*
 * Gallery price ranges: PriceRangeAll is 0, ranges One to Seven are 1 to 7, and PriceMax is 8.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangeGalleryPriceRange
    {
        PriceRangeAll,
        PriceRangeOne,
        PriceRangeTwo,
        PriceRangeThree,
        PriceRangeFour,
        PriceRangeFive,
        PriceRangeSix,
        PriceRangeSeven,
        PriceMax,
    }
}
