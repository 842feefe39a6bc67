/*
 * Gallery sort filters numbered from 0; FilterMax, at 7, counts the seven filters before it.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangeGalleryFilter
    {
        TopFavorites,
        TopDownloads,
        SevenDayFavorites,
        SevenDayDownloads,
        RecentItems,
        FlaggedItems,
        RandomItems,
        FilterMax,
    }
}
