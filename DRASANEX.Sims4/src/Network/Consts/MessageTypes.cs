/*
 * Defines MessageTypes, an int-backed enum that gives each message kind exchanged by the network
 * layer a fixed number. Members are grouped by area under short headings. The numbering leaves
 * many gaps, so neither the order of members nor their position says anything about a value. A
 * received int converts with a plain cast, and the cast succeeds for any number, including numbers
 * that no member names. Enum.IsDefined tells the two cases apart: for example, 22 is
 * MsgSimInteractionQueueViewAdd, while 27 is defined by no member.
 */
using System;

namespace DRASANEX.Sims4.Network.Consts {
    /// <summary>
    /// Each value is the wire identifier of a message kind, so the numbers matter and the order of
    /// members does not. Renumbering a member breaks peers built against the old value. C# allows
    /// two members to share a value without any warning, so give a new member a value that no other
    /// member uses.
    /// </summary>
    public enum MessageTypes {
        /// <summary>
        /// Zero is default(MessageTypes), so a message whose type field was never set reads as
        /// MsgInvalid.
        /// </summary>
        MsgInvalid                      = 0,

        /// <summary>
        /// No member holds 1 or 4. A received 1 or 4 casts to an unnamed MessageTypes value, and
        /// its ToString gives only the number.
        /// </summary>
        MsgObjectUpdate                 = 2,
        /// <summary>
        /// MsgSimUpdate at 3 directly follows MsgObjectUpdate at 2, and because 1 and 4 are empty,
        /// these two are the only members below 5.
        /// </summary>
        MsgSimUpdate                    = 3,

        /// <summary>
        /// Every value from 5 to 18 has a member, so a new kind belongs in a gap elsewhere and
        /// cannot go inside this run.
        /// </summary>
        MsgObjectIsInteractable         = 5,
        MsgPieMenuCreate                = 6,
        MsgSelectableSimsUpdate         = 7,
        MsgCommandUpdate                = 8,
        MsgSimSimoleansUpdate           = 9,
        MsgSimRelationshipUpdate        = 10,
        MsgObjectsViewUpdate            = 11,
        MsgDebugvisualizationLayerUpdateNotification = 12,
        MsgDebugvisualizationLayerContents       = 13,
        MsgTravelMenuCreate             = 14,
        MsgTravelMenuCancel             = 15,
        MsgCameraFocusEvent             = 16,
        MsgConnectionFailedNewsimSaveFail = 17,
        MsgPlumbbobOverrideKey          = 18,

        /// <summary>
        /// 19 and 20 have no member. A new member may take them only if no peer gives them a
        /// meaning.
        /// </summary>
        MsgSimServerResponseFailed              = 21,
        /// <summary>
        /// The interaction queue kinds from 22 to 26 cover add, update, remove and remove-all. The
        /// move, replace, outcome and loot members follow later, at 35 to 39.
        /// </summary>
        MsgSimInteractionQueueViewAdd           = 22,
        MsgSimInteractionsAdd                   = 23,
        MsgSimInteractionsUpdate                = 24,
        MsgSimInteractionsRemove                = 25,
        MsgSimInteractionsRemoveAll             = 26,

        /// <summary>
        /// 30 stands alone after 26, since 27 to 29 have no member, and the next member after it is
        /// at 35.
        /// </summary>
        MsgSkillDifficultyCurve                 = 30,

        /// <summary>
        /// 31 to 34 are unnamed, so the interaction members resume here at 35.
        /// </summary>
        MsgSimInteractionMove                   = 35,
        MsgSimInteractionReplace                = 36,
        /// <summary>
        /// This member is 38 because 37 has no member, so an incoming 37 casts to an unnamed value
        /// in the same way as 1 and 4.
        /// </summary>
        MsgSimInteractionOutcome                = 38,
        MsgSimInteractionLoot                   = 39,

        /// <summary>
        /// The dialog show and notification kinds take 40 and 41, but the matching close kind,
        /// MsgUiDialogClose, sits far away at 157.
        /// </summary>
        MsgUiDialogShow             = 40,
        MsgUiNotificationShow       = 41,

        MsgTravelMenuShow           = 42,

        // ZoneClient Messages
        MsgZoneReservationAccepted  = 44,
        MsgZoneReservationDenied    = 45,
        MsgZoneConnected            = 46,
        MsgZoneEntryFailed          = 47,
        MsgZoneEntryDone            = 48,
        MsgZoneDisconnected         = 49,

        // NeighborManagerClient Messages
        MsgNsAvailableZonesInfo         = 50,
        MsgNsBlueprintApplied           = 51,
        MsgNsNeighborhoodUpdateResponse = 52,
        MsgNsZoneCreateResponse         = 53,
        MsgNsNeighborhoodLoadResponse   = 54,
                                        
        /// <summary>
        /// This member has no Ns prefix even though it sits between two Ns runs, so a test on the
        /// numeric range and a test on the name prefix give different groups.
        /// </summary>
        MsgNeighborhoodTravelModeToggle = 55,

        MsgNsHouseholdAssignedToNeighborhood = 56, 
        MsgNsNpcHouseholdAdded               = 57,
        MsgNsNpcHouseholdRemoved             = 58,

        /// <summary>
        /// 59 has no member. The CAS kinds take 60 and 61, and a later CAS travel reply takes 66,
        /// with 65 left empty.
        /// </summary>
        MsgCasWorldInfoReceived     = 60,
        MsgCasDisconnected          = 61,

        /// <summary>
        /// The inventory kinds take 62 to 64, and two related inventory members sit apart at 229
        /// and 230.
        /// </summary>
        MsgInventoryUpdate          = 62,
        MsgSimInventoryItemUpdate   = 63,
        MsgShowObjectInventory      = 64,

        MsgCasTravelToAccepted      = 66,

        // Misc
        MsgNbhDeleteComplete            = 69,
        MsgZoneRenameComplete           = 70,
        MsgFamilyDeleteComplete         = 71,
        MsgZoneDescriptionUpdateComplete = 72,
        MsgZoneRoomCountsUpdateComplete  = 73,
        MsgZoneUniversityHousingUpdateComplete = 74,
        MsgClubUpdateComplete                  = 75,
        MsgClubRemoveComplete                  = 76,
        MsgSetSubVenue                         = 77,
        MsgSetPlexExteriorHouseDesc            = 79,

        // SOP Client Messages
        MsgSopAcceptInvite              = 100,
        MsgSopAddInviteSuccess          = 101,
        MsgSopAddFriendSuccess          = 102,
        MsgSopAddIgnoreSuccess          = 103,
        MsgSopFindFriend                = 104,
        MsgSopInviteSent                = 105,
        MsgSopListFriend                = 106,
        MsgSopListIgnore                = 107,
        MsgSopListInvite                = 108,
        MsgSopListPendingInvite         = 109,
        MsgSopRejectInvite              = 110,
        MsgSopRemoveFriendSuccess       = 111,
        MsgSopRemoveIgnoreSuccess       = 112,
        MsgSopPersonaListReceived       = 113,
        MsgSopSendMail                  = 114,
        MsgSopUnignoreReceived          = 115,
        MsgSopGetWall                   = 116,
        MsgSopPostWall                  = 117,
        MsgSopDelWallpost               = 118,
        MsgSopLikeWallpost              = 119,
        MsgSopUnlikeWallpost            = 120,
        MsgSopPostComment               = 121,
        MsgSopDelComment                = 122,
        MsgSopLikeComment               = 123,
        MsgSopUnlikeComment             = 124,
        MsgSopFeedUpdate                = 125,

        /// <summary>
        /// Interaction start and end, at 126 and 127, sit between two SOP blocks. The turn-start
        /// member at 160 has no end partner in this enum.
        /// </summary>
        MsgSimInteractionStart                  = 126,
        MsgSimInteractionEnd                    = 127,

        // Attribute Management Msgs
        MsgResourcesStaticDataList              = 128,
        MsgPipsStaticDataList                   = 129,
        MsgSimResourcesUpdate                   = 130,
        MsgPieMenuCategoriesStaticDataList      = 131,
        MsgSimSkillUpdate                       = 132,

        MsgSopFeedSubscribe             = 133,
        MsgSopFeedUnsubscribe           = 134,
        MsgSopFeedList                  = 135,
        MsgSopSimsTravel                = 136,

        // Mixer Option Items
        MsgSimInteractionMixerOptionCommands = 137,
        MsgSimInteractionMixerOptionConning  = 138,
        MsgSimInteractionMixerOptionPayouts  = 139,
        MsgSimInteractionMixerOptionStates   = 140,
        MsgSimInteractionMixerOptionClear    = 141,

        MsgSimCommodityStaticDataList           = 142,
        MsgSimCommodityUpdate                   = 143,
        
        MsgSopSearchResultsReceived             = 144,

        MsgSopFriendInfoUpdate                  = 145,

        //Notification Messages
        MsgSituationScoreUpdate                 = 146,

         //GSI UI Messages
        MsgGsiOpen                              = 147,

        MsgSimLoadInfoResponse                  = 148,
        MsgUpdateFamilyInfoResponse             = 149,

        MsgSopFriendsimcreated                  = 150,
        MsgSopFriendsimdeleted                  = 151,
        MsgSopFriendfamilycreated               = 152,
        MsgSopFriendfamilydeleted               = 153,
        MsgSopFriendzonecreated                 = 154,
        MsgSopFriendzonedeleted                 = 155,
        MsgSopFriendsimhome                     = 156,


        /// <summary>
        /// The blank lines above carry no meaning, because the values continue from 156 to 157
        /// without a gap.
        /// </summary>
        MsgUiDialogClose                        = 157,
        MsgMoodsStaticDataList                  = 158,
        MsgSimMoodUpdate                        = 159,

        // Interaction State Msgs
        MsgSimInteractionTurnStart              = 160,

        /// <summary>
        /// 161 has no member, so this member follows the turn start at 160 with a value of 162.
        /// </summary>
        MsgSimInteractionLiabilityUpdate        = 162,
        MsgSimCraftingLiabilityUpdate           = 163,

        MsgSimAspirationTrackerUpdate           = 164,

        MsgSimInteractionMixerLocked            = 165,

        MsgSimGoalsStatusUpdate                 = 166,
        MsgSimSelectedAspirationUpdate          = 167,

        MsgSopPostStatus                        = 168,
        MsgSopGetStatus                         = 169,

        MsgSimBuffUpdate                        = 170,


        MsgPhoneMenuCreate                      = 171,

        // CAS link
        MsgLinkFamilyTemplate                   = 172,

        // Account achievement
        MsgAcctAchievementTrackerUpdate         = 173,
        MsgAcctGoalsStatusUpdate                = 174,

        MsgSopResponseplayertravelinfo          = 175,
        MsgSopCancelFriendRequest = 176,

        MsgSimInteractionsQueueUpdate           = 177,
        MsgSimInteractionQuickTimeMixerUpdate   = 178,

        MsgSimRelHandshakeUpdate                = 179,

        MsgObjectAudioPlaylistSkipToNext        = 180,

        MsgGameSaveComplete                     = 181,
        MsgSimGenderPreferenceUpdate            = 182,
        MsgUiPhoneRing                          = 183,

        // Social Widget
        MsgSocialInvitationSent                 = 184,
        MsgSocialInvitationAccepted             = 185,
        MsgSocialInvitationRejected             = 186,
        MsgSocialInvitationCanceled             = 187,
        MsgSocialInvitationQuery                = 188,
        MsgSocialInvitationQueryResponse        = 189,

        // Notification 
        MsgSopNotification                      = 190,
        MsgTutorialTrigger                      = 191,

        MsgSopGetLikes                          = 192,

        MsgSimMemoryTriggerUpdate               = 193,

        /// <summary>
        /// 194 has no member.
        /// </summary>
        MsgSelectCareerUi                        = 195,

        // Situation    
        MsgSituationPrepare                     = 196,
        MsgSituationIdBatch                     = 197,
        MsgSituationDataBatch                   = 198,
        MsgSituationAssignJob                   = 199,
        MsgSituationJobSims                     = 200,

        MsgTutorialViewedList                   = 201,

        MsgMoveInMoveOut                        = 202,

        MsgCareerSituationEnable                = 203,

        MsgRewardCount                          = 204,
        MsgRewardList                           = 205,
        MsgRewardPayout                         = 206,

        MsgUiScreenSlam                         = 207,

        /// <summary>
        /// The connection status kinds from 208 to 212 are contiguous. 213 to 216 are then empty
        /// before the online connectivity run begins at 217.
        /// </summary>
        MsgConnectionStatusDisconnected         = 208,
        MsgConnectionStatusConnecting           = 209,
        MsgConnectionStatusConnected            = 210,
        MsgConnectionStatusDisconnecting        = 211,
        MsgConnectionStatusLoginResponse        = 212,
        
        // Online Connectivity Messages
        MsgConnectionStatusOriginConnected      = 217,
        MsgConnectionStatusOriginDisconnected   = 218,
        MsgConnectionStatusExchangeConnected    = 219,
        MsgConnectionStatusExchangeInitialized  = 220,
        MsgConnectionStatusExchangeDisconnected = 221,

        MsgSimCollectibleItemUpdate             = 222,

        MsgGameSaveLockUnlock                   = 223,

        MsgNsThumbnailObsolete                  = 224,

        MsgGameplayOptions                      = 225,

        MsgSocialContextUpdate                  = 226,

        MsgUiLotDisplayInfo                     = 227,
        MsgUiHouseholdDisplayInfo               = 228,

        MsgInventoryItemUpdate                  = 229,
        MsgOpenInventory                        = 230,

        // Phase 3 Situations: Location Strategies
        MsgSituationLocations                  =231,

        MsgLocalizedStringValidate              = 232,

        // View Requests
        MsgShowMapView                          = 233,
        MsgShowPlexView                         = 234,
    
        // Travel Renderer Sim Messages
        MsgAvailableSimsForTravel               = 238,
        MsgTravelSimsToZone                     = 239,

        // Venue Criteria Changed Messsage Msgs
        MsgConnectivityJustGotOnlineServices = 240,
        MsgConnectivityJustLostOnlineServices = 241,
        
        /// <summary>
        /// 242 is the last value before the jump to the 300s, so nothing holds 243 to 299.
        /// </summary>
        MsgConnectivityOnlineError = 242,

         // Sos Messages
        MsgExtendVacation               = 310,
        MsgTravelGroupDeleted           = 311,
        MsgTravelGroupUpdated           = 312,

        MsgSimBuffClearAll              = 313,
        MsgUiShowFamilyTree             = 314,

        /// <summary>
        /// These SOP members fill 300 to 309 and continue at 315. This makes them interleave with
        /// the SOS block at 310 to 314.
        /// </summary>
        MsgSopNotifyExchangeFavorite = 300,
        MsgSopNotifyExchangeUpload = 301,
        MsgSopFeedFailedTooMany = 302,
        MsgSopGetFeed = 303,
        MsgSopGetSocialWall = 304,
        MsgSopPostSocialWall = 305,
        MsgSopDeleteSocialWallComment = 306,
        MsgSopGetPlayerBio = 307,
        MsgSopSetPlayerBio = 308,
        MsgSopDeleteFeedEntry = 309,
        /// <summary>
        /// After the SOS block ends at 314, the SOP run resumes at 315 and ends at 317, and 318 to
        /// 400 are unnamed.
        /// </summary>
        MsgSopGetPlayerFollowers = 315,
        MsgSopGetListIgnore = 316,
        MsgSopCgGetCandidates = 317,
        
        // Retail Management UI Messages
        MsgRetailManageEmployees        = 401,
        MsgGameplayPerkList             = 402,
        MsgRetailMarkupMultiplier       = 403,
        MsgRetailOwnedLotCount          = 404,
        MsgSellRetailLot                = 405,

        // Gameplay Options Cheat Messages
        MsgGameSaveCheatLock            = 406,
        MsgManageEmployeesDialog        = 407,
        
        // Cheat Msgs
        MsgSetCheatStatus               = 408,

        // Tutorialization 
        MsgTutorialModeSet              = 409,
        MsgTutorialModeGet              = 410,
        MsgGetSatisfiedTutorialTips     = 411,
        MsgUpdatedSatisfiedTutorialTips = 412,

        MsgTravelLiveToNhdToLive        = 413,

        MsgMultiPickerContentUpdate     = 414,

        MsgShowSimProfile               = 415,
        
        // Eventing Messages
        EventMessage                    = 500,
        EventGameClockSetGameTimeOffset = 501,
        EventSimClockSetSimSecondsRatio = 502,

        // Cas Message
        EventCasCreateFamilyRequest     = 600,
        EventCasCreateFamilyAccept      = 601,
        EventCasCreateFamilyReject      = 602,
        EventCasAddSimRequest           = 603,
        EventCasAddSimAccept            = 604,
        EventCasAddSimReject            = 605,
        EventCasModifySimRequest        = 606,
        EventCasModifySimAccept         = 607,
        EventCasModifySimReject         = 608,
        EventCasRemoveSimRequest        = 609,
        EventCasRemoveSimAccept         = 610,
        EventCasRemoveSimReject         = 611,
        
        // Neighborhood View Messages
        EventBbOp                       = 706,
        EventBbLotDataUpdate            = 708,
        EventBbLotDelete                = 710,
        EventBbLotCreate                = 711,
        EventBbLotOwnershipData         = 712,
        EventCommandResponse            = 713,
        EventListvarsResponse           = 714,
        EventFriendListSent             = 715,
        EventFriendStatus               = 716,
        EventFriendLocation             = 717,
        EventIgnoreListSent             = 718,
        EventBbOpFail                   = 719,
        EventPersonaListReceived        = 720,
        EventFriendAddedSuccess         = 721,
        EventIgnoreAddedSuccess         = 722,
        EventBbLotClear                 = 723,
        EventBbLotBlueprintMetadata     = 724,
        EventBbHouseholdInventoryUpdate = 725,
        EventBbHouseholdInventoryAdd    = 726,
        EventBbHouseholdInventoryRemove = 727,
        EventBbUndoredoStateChange      = 728,
        EventBbInitForceExit            = 729,
        EventBbForceExit                = 730,
        EventBbLotUpdateFeatureLayer    = 731,
        EventBbUpdateGameplayUnlocks    = 732,
        EventBbLotTemplateObjectsData   = 733,
        EventBbLotTraitsUpdated         = 734,

        /// <summary>
        /// These Msg members sit inside the 700s Event range at 735 to 737. Numeric range alone
        /// does not tell an Event from a Msg.
        /// </summary>
        MsgSetClientConditionalLayerActive      = 735,
        MsgSetRoadOverlayManifestKey            = 736,
        MsgSetConditionalLayerActive            = 737,

        // Venue Messages
        EventBbVenueEligibilityUpdated          = 738,

        // Gigs
        EventBbGigTrackingUpdate                = 739,

        //Neighborhood Cache Reponse Messages
        MsgNsUpdateZone                         = 5000,
        MsgCacheBlueprintApplied                = 5001,
        MsgCacheNeighborhoodUpdateResponse      = 5002,
        /// <summary>
        /// 5003 has no member, so this member is 5004. The run ends at MsgSuspendCacheUpdates,
        /// 5009, the largest value in the enum.
        /// </summary>
        MsgCacheNeighborhoodLoadResponse        = 5004,
        MsgCacheUpdateZone                      = 5005,
        MsgNsRenameZone                         = 5006,
        MsgMoveFamilyOut                        = 5007,
        MsgNsNeighborhoodUpdate                 = 5008,
        MsgSuspendCacheUpdates                  = 5009,
    }
}
