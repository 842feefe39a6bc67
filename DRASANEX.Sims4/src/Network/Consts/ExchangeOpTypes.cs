/*
 * Exchange operation codes in numbered blocks: 0 to 35 for sharing, favorites, showcase, gallery
 * and list operations, then further blocks starting at 200, 400, 500, 1000, 2000 and 3000. A
 * member without an explicit value takes the previous value plus one, so inserting a member inside
 * a block renumbers every later member of that block.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ExchangeOpTypes
    {
        GetShared = 0,
        AddShared,
        RemoveShared,
        GetFavorites,
        AddFavorite,
        RemoveFavorite,
        GetShowcased,
        AddShowcased,
        RemoveShowcased,
        AddDownload,
        GetServerUrl,
        RefreshStats,
        GetTopFavorites,
        GetTopDownloads,
        GetSevenDayFavorites,
        GetSevenDayDownloads,
        GetSharedByOriginid,
        GetFavoritesByOriginid,
        GetShowcasedByOriginid,
        GetByRemoteId,
        GetByMostRecent,
        GetAutocompletePrefix,
        SendMaxisNotification,
        GetGallery,
        GetGalleryNextpage,
        GetPersonaNameByOriginid,
        GetTrendingHashtags,
        GetUserBlockedList,
        AddSaveforlaterList,
        GetSaveforlaterList,
        RemoveSaveforlaterList,
        GetDownloadhistory,
        FlagGallery,
        SetModdedCheat,
        BatchSetModFlag,
        GetGalleryFps,
        /// <summary>
        /// The subscriber block restarts at 200: FriendsAndSubscribers is 200,
        /// UpdateSubscribedStatus 201 and Moderate 202.
        /// </summary>
        FriendsAndSubscribers = 200,
        UpdateSubscribedStatus,
        Moderate,
        /// <summary>
        /// The Wwce request codes run from 400 to 403.
        /// </summary>
        WwceSendRequest = 400,
        WwceRequestResponse,
        WwceHideRequest,
        WwceKickRequest,
        /// <summary>
        /// Statistics and player-info lookups run from 500 to 506.
        /// </summary>
        GetProfileStatistics = 500,
        GetSubscribersStats,
        GetStatTickerStats,
        GetEventStatistics,
        UpdateEventStatistics,
        GetPlayerInfo,
        GetPlayerInfoFromSocial,
        /// <summary>
        /// Test and server-message codes run from 1000 to 1002.
        /// </summary>
        TestPrepopulate = 1000,
        TestServerindex,
        ServerSendClientMsg,
        EnableConditionalTrace = 2000,
        /// <summary>
        /// ReGetSegment is 3000 and ReGetRecommendations is 3001.
        /// </summary>
        ReGetSegment = 3000,
        ReGetRecommendations,
    }
}
