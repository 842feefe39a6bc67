/*
 * Content types in two ranges that never overlap: the Egt values run from 0 to 6, and the Etray
 * values restart at 10.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangeContentType
    {
        EgtInvalidType = 0,
        EgtFriendsAndSubscribersContent,
        EgtGlobalContent,
        EgtMaxisCuratedContent,
        EgtRecommendedContent,
        EgtCurrentPlatformContent,
        /// <summary>
        /// EgtMax is 6, one past the last Egt content type.
        /// </summary>
        EgtMax,
        EtrayInvalid = 10,
        EtrayShowAll,
        EtrayShowOnlyMine,
        EtrayShowOnlyOthers,
        EtrayMax,
    }
}
