#pragma warning disable 1591, 0612
#region Designer generated code

using pbd = global::ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Network.DistributorOps {
  #region Enums

  /// <summary>
  /// The base class takes Operation itself as its type argument. This is the usual pattern for
  /// giving a shared base typed access to the concrete message class.
  /// </summary>
  public class Operation : pbd::ProtoMessageBase<global::DRASANEX.Sims4.Network.DistributorOps.Operation>  {

    #region Properties
    /// <summary>
    /// Required field 1, the one field every Operation must carry. It is encoded as the enum's
    /// integer: SetTransform travels as 2, and the receiver maps 2 back to SetTransform. Renaming a
    /// member leaves the wire format unchanged, but renumbering a member changes it.
    /// </summary>
    [pbd::ProtoMember(1, pbd::ValueTypes.Enum, Kind=pbd::LabelKinds.Required)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.Operation.OperationType  Type { get; set; }

    /// <summary>
    /// Optional field 2, an opaque byte array. Its declared default is null rather than an empty
    /// array, and a freshly constructed Operation holds null here, so readers must handle null when
    /// nothing was set.
    /// </summary>
    [pbd::ProtoMember(2, pbd::ValueTypes.Bytes)]
    [global::System.ComponentModel.DefaultValueAttribute((string)null)]
    public  byte[]  Data { get; set; }

    /// <summary>
    /// Optional field 3, typed by the MessageTypes enum from Network.Consts. Its declared default
    /// of 0 is also what the property holds right after construction.
    /// </summary>
    [pbd::ProtoMember(3, pbd::ValueTypes.Enum)]
    [global::System.ComponentModel.DefaultValueAttribute(0)]
    public  global::DRASANEX.Sims4.Network.Consts.MessageTypes  DataContext { get; set; }

    /// <summary>
    /// Optional field 4, written as Fixed32, so it always takes exactly four bytes on the wire
    /// instead of a variable-length integer. As a uint it ranges from 0 to 4294967295 and defaults
    /// to 0.
    /// </summary>
    [pbd::ProtoMember(4, pbd::ValueTypes.Fixed32)]
    [global::System.ComponentModel.DefaultValueAttribute(0)]
    public  uint  PrimaryChannelMaskOverride { get; set; }

    /// <summary>
    /// Repeated field 5 of OperationChannel messages, with each element written as its own field-5
    /// entry. The array is null on a new instance, so callers must not assume an empty array.
    /// </summary>
    [pbd::ProtoMember(5, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Repeated)]
    public  global::DRASANEX.Sims4.Network.Consts.OperationChannel[]  AdditionalChannels { get; set; }
    #endregion

    /// <summary>
    /// Wire values for Operation.Type. The numbers are explicit and not contiguous: 13, 234 to 249
    /// and 281 to 289 are among the absent values, so the integer, not the position, identifies
    /// each kind. C# lets a variable of this type hold an unlisted number such as 13, which then
    /// matches no named member.
    /// </summary>
    public enum OperationType {
      ObjectDelete = 1,
      SetTransform = 2,
      SetLocation = 3,
      SetModel = 4,
      SetRig = 5,
      /// <summary>
      /// Marked obsolete but kept, so number 6 still has a name and no other member uses it. Code
      /// that refers to SetSimName gets a compiler warning.
      /// </summary>
      [global::System.ObsoleteAttribute("removed on 2017-11-07")] SetSimName = 6,
      RouteCancel = 7,
      SetFootprint = 8,
      RouteUpdate = 9,
      Focus = 10,
      FocusNonBlocking = 11,
      SetScale = 12,
      /// <summary>
      /// SetScale is 12 and SetSlot is 14; no member has the value 13.
      /// </summary>
      SetSlot = 14,
      SetActorData = 15,
      UiUpdate = 16,
      SetInteractable = 17,
      SoundStop = 18,
      SetSortOrder = 19,
      VfxStop = 20,
      SetSimActive = 21,
      SetSimOutfit = 22,
      SetTint = 23,
      SetOpacity = 24,
      SetGeometryState = 25,
      SetVisibility = 26,
      SetMaterialState = 27,
      ArbInitialUpdate = 28,
      SetAudioEffects = 29,
      SetVoicePitch = 30,
      SetSkinTone = 31,
      ObjectReplace = 32,
      SetSimGameplayFilterFx = 33,
      Arb = 34,
      FollowRoute = 35,
      SoundStart = 36,
      VfxStart = 37,
      EnablePendingHeadline = 38,
      DisablePendingHeadline = 39,
      SocialGroupUpdate = 40,
      ObjectCreate = 41,
      SocialGroupCreate = 42,
      SimInfoCreate = 43,
      SocialGroupDelete = 44,
      SimInfoDelete = 45,
      LootPlumbbob = 46,
      LootPip = 47,
      SetVoiceActor = 48,
      SetPhysique = 49,
      ClientCreate = 50,
      ClientDelete = 51,
      SetThumbnail = 52,
      AddBalloon = 53,
      ReSlotPlumbbob = 54,
      SetFacialAttributes = 55,
      SetActiveResources = 56,
      SetUiObjectMetadata = 57,
      SetParentType = 58,
      SimCommodityUpdate = 59,
      SituationStart = 60,
      SituationEnd = 61,
      SituationSimJobChanged = 62,
      SituationScoreUpdated = 63,
      VideoSetPlaylist = 64,
      SetLightDimmer = 65,
      SetCensorState = 66,
      FadeOpacity = 67,
      PartyCreate = 68,
      PartyUpdate = 69,
      PartyDelete = 70,
      SetMoney = 71,
      SetPainting = 72,
      HouseholdCreate = 73,
      HouseholdDelete = 74,
      SetObjectDefStateIndex = 75,
      SetValue = 76,
      SetSimAge = 77,
      SetSimAgeProgress = 78,
      SetSimGender = 79,
      ObjectReset = 80,
      PartyKickout = 81,
      PartyTurnUpdate = 82,
      SetSimCurrentSkillId = 83,
      ChangeSimOutfit = 84,
      SetSimDeathType = 85,
      SetGameTime = 86,
      SetCareer = 87,
      SetTraits = 88,
      SetSimSleep = 89,
      SetAccountId = 90,
      SetIsNpc = 91,
      SituationGoalsUpdate = 92,
      SituationLevelUpdate = 93,
      SituationSimJoined = 94,
      SituationSimLeft = 95,
      InteractionProgressUpdate = 96,
      SetSimGeneticData = 97,
      SetPrimaryAspiration = 98,
      SetCurrentWhims = 99,
      SetWhimComplete = 100,
      SetWhimBucks = 101,
      SetPregnancyProgress = 102,
      TravelBringToZone = 103,
      TravelSwitchToZone = 104,
      UpdateFootprintStatus = 105,
      CollectionHouseholdUpdate = 106,
      SetFirstName = 107,
      SetLastName = 108,
      /// <summary>
      /// Obsolete like SetSimName, and kept for the same reason: number 109 stays named and is used
      /// by no other member.
      /// </summary>
      [global::System.ObsoleteAttribute("removed on 2017-11-07")] SetPersona = 109,
      SetRelatedObjects = 110,
      PreloadSimOutfit = 111,
      SimSkillProgress = 112,
      SimUpdate = 113,
      SimInteractionQueueViewAdd = 114,
      SimInteractionsAdd = 115,
      SimInteractionsUpdate = 116,
      SimInteractionsRemove = 117,
      SimInteractionsRemoveAll = 118,
      SimServerResponseFailed = 119,
      SelectableSimsUpdate = 120,
      SimRelationshipUpdate = 121,
      SimRelHandshakeUpdate = 122,
      SimSimoleansUpdate = 123,
      SimInteractionMove = 124,
      SimInteractionReplace = 125,
      SimInteractionQuickTimeMixerUpdate = 126,
      SimInteractionStart = 127,
      SimInteractionEnd = 128,
      SimInteractionLiabilityUpdate = 129,
      SimCraftingLiabilityUpdate = 130,
      PieMenuCategoriesStaticDataList = 131,
      SimSkillUpdate = 132,
      SimBuffUpdate = 133,
      UiDialogShow = 134,
      SimInteractionTurnStart = 135,
      SimMoodUpdate = 136,
      SimAspirationTrackerUpdate = 137,
      SimGoalsStatusUpdate = 138,
      InventoryUpdate = 139,
      SimInventoryItemUpdate = 140,
      ShowObjectInventory = 141,
      PhoneMenuCreate = 142,
      UiPhoneRing = 143,
      ObjectAudioPlaylistSkipToNext = 144,
      AcctAchievementTrackerUpdate = 145,
      AcctGoalsStatusUpdate = 146,
      SimGenderPreferenceUpdate = 147,
      TutorialTrigger = 148,
      TutorialViewedList = 149,
      SimMemoryTriggerUpdate = 150,
      SelectCareerUi = 151,
      CareerSituationEnable = 152,
      SimCollectibleItemUpdate = 153,
      ObjectIsInteractable = 154,
      PieMenuCreate = 155,
      InventoryCountUpdate = 156,
      TravelMenuInfo = 157,
      TravelMenuShow = 158,
      SimCommodityProgressUpdate = 159,
      SocialContextUpdate = 160,
      SetAtWorkInfo = 161,
      SimSatisfactionRewards = 162,
      SetFullNameKey = 163,
      SimTransferRequest = 164,
      SetWallsUpOrDown = 165,
      UiNotificationShow = 166,
      SetCanLiveDrag = 167,
      LiveDragStart = 168,
      LiveDragEnd = 169,
      LiveDragCancel = 170,
      SetSinged = 171,
      InventoryItemUpdate = 172,
      SetPhoneSilence = 173,
      LifeEventSend = 174,
      OpenInventory = 175,
      SetBabySkinTone = 176,
      MsgSimPersonalityAssignment = 177,
      SetAwayAction = 178,
      SetLightColor = 179,
      UiLightColorShow = 180,
      SetVoiceEffect = 181,
      SimRelationshipDelete = 182,
      SetObjectDefinitionId = 183,
      SimRelativeLotLocation = 184,
      TutorialTipSatisfy = 185,
      FocusCamera = 186,
      SetSimAgeProgressTooltipData = 187,
      TravelViewHouseholdsInfo = 188,
      SetIsGhost = 189,
      TravelGroupCreate = 190,
      TravelGroupDelete = 191,
      SetGrubby = 192,
      SetOwnerId = 193,
      SetBuildBuyUseFlags = 194,
      SimBuffClearAll = 195,
      MoveHouseholdIntoLotFromGallery = 196,
      TravelGroupList = 197,
      SetSimHeadline = 198,
      ShowFamilyTree = 199,
      BuildBuyLockUnlock = 200,
      SetMulticolor = 201,
      VfxSetState = 202,
      StartEnsemble = 203,
      UpdateEnsemble = 204,
      EndEnsemble = 205,
      SetDisplayNumber = 206,
      SetVfxMask = 207,
      SetOverrideDialogPitch = 208,
      InitCameraShake = 209,
      SetCallToAction = 210,
	  PlumbbobOverrideKey = 211,
	  SimCommodityListUpdate = 212,
	  SimSkillDelete = 213,
	  MsgIncrementCommunityCollectableCount = 214,
	  CompositeThumbnail = 215,
      SetLinkedSims = 216,
	  SetVisibilityFlags = 217,
	  FocusCameraOnLot = 218,
	  OverrideWallsUp = 219,
	  TimedAspirationsUpdate = 220,
	  DisplayHeadline = 221,
	  CompositeImages = 222,
	  SetActorType = 223,
      SplitHouseholdDialog = 224,
	  SetLoan = 225,
	  SendUiMessage = 226,
	  SetDyed = 227,
	  ShowBillsDialog = 228,
	  SetActorStateMachineParams = 229,
	  UpdateFindCareerInteractionAvailability = 230,
      SetExcludeVfxMask = 231,
      SetTraitAtRiskState = 232,
      ToggleSimInfoPanel = 233,

      /// <summary>
      /// Numbering resumes at 250 after ToggleSimInfoPanel at 233. From here on, values sit in
      /// bands (250s, 290, 300s, 400s, 500s and higher) with gaps between them.
      /// </summary>
      SetOccultTypes = 250,
      SetCurrentOccultTypes = 251,
      
      NotebookView = 252,
      EndOfWorkday = 253,
	  SetMannequinData = 254,
      RetailSummaryDialog = 255,
      InterrogationProgressUpdate = 256,
      BreakThroughMessage = 257,
      SetMannequinPose = 258,
      SetFadeablePartOpacity = 259,
      FadeFadeablePartOpacity = 260,
      CustomizableObjectDataList = 261,
      TakePhoto = 262,
      MakeMemoryFromPhoto = 263,
      SituationTimeUpdate = 264,
      SetStandinModel = 265,
      SituationCallbackResponse = 266,
      SetBuckFunds = 267,
      SetRetailFunds = 268,
      SetRetailDailyItemsSold = 269,
      SetRetailDailyOutgoingCosts = 270,
      SetRetailDailyNetProfit = 271,
      SetRetailStoreOpen = 272,
      RetailBalanceTransferDialog = 273,
      PurchaseIntentUpdate = 274,
      SetAura = 275,
      SetLightMaterialStates = 276,
      HovertipCreated = 277,
      SetProceduralAnimationData = 278,
      ProceduralControlRotate = 279,
      SetSkinToneValShift = 280,

      /// <summary>
      /// SetHauntedLight stands alone at 290, between SetSkinToneValShift at 280 and
      /// StartClubGathering at 300.
      /// </summary>
      SetHauntedLight = 290,
      
      StartClubGathering = 300,
      UpdateClubGathering = 301,
      EndClubGathering = 302,
      SendClubInfo = 303,
      SendClubBuildingInfo = 304,
      SendClubMembershipCriteriaValidation = 305,
      SendClubValidation = 306,
      AskAboutClubsDialog = 307,
      SendClubInteractionRuleStatus = 308,
      ShowClubInfoUi = 309,
	  SocialGroupTargetUpdate = 310,
	  /// <summary>
	  /// DynamicSignView is 320, so values 311 to 319 are unused after SocialGroupTargetUpdate at
	  /// 310.
	  /// </summary>
	  DynamicSignView = 320,
	  
      ObjectRelationshipUpdate = 321,
      DisplayCareerTooltip = 322,
      /// <summary>
      /// UpdateFlipbook is 350. No member lies between 322 and 350, or between 350 and SetSpecies
      /// at 400.
      /// </summary>
      UpdateFlipbook = 350,

      SetSpecies = 400,
      SetCustomTexture = 401,
      SetPeltLayers = 402,
      SetFocusScore = 403,
      SetScratchedOverlay = 404,
      SetBreedName = 405,
      SetBreedNameKey = 406,
      SetPlayerProtectedStatus = 407,
      SetPlayedStatus = 408,
      SetHouseholdName = 409,
      SetHouseholdDescription = 410,
      SetHouseholdHomeZoneId = 411,
      SetHouseholdHidden = 412,
      SituationMeterUpdate = 413,
      SituationIconUpdate = 414,
      VetClinicDataUpdate = 415,
      SetHouseholdSims = 416,

      RestaurantShowMenu = 500,
      BusinessCustomerAdd = 501,
      BusinessCustomerRemove = 502,
      BusinessCustomerReviewEvent = 503,
      BusinessSummaryDialog = 504,
      SetBusinessData = 505,
      BusinessOpenUpdate = 506,
      BusinessFundsUpdate = 507,
      BusinessProfitUpdate = 508,
      RestaurantDataUpdate = 509,
      ReviewDataUpdate = 510,
      BusinessDailyItemsSoldUpdate = 511,
      BusinessDailyOutgoingCostsUpdate = 512,
      BusinessDailyCustomersServedUpdate = 513,
      BusinessMarkupDataUpdate = 514,
      BusinessAdvertisementDataUpdate = 515,
      BusinessEmployeeMinRequirementUpdate = 516,
      RankedStatisticProgress = 517,
      /// <summary>
      /// Obsolete member inside the 500 band; 518 stays named, and HouseholdUpdate continues at
      /// 519.
      /// </summary>
      [global::System.ObsoleteAttribute("removed on 2019-06-18")] RankedStatisticChange = 518,
      HouseholdUpdate = 519,
      LifeSkillUpdate = 520,
      LifeSkillDelete = 521,
      SimAlertUpdate = 522,
      Heartbeat = 523,

      AwarenessConfigureAwareness = 600,
      AwarenessConfigureNoticeable = 601,

      SeasonWeatherInterpolations = 700,
      MsgCalendar = 701,
      MsgCalendarUpdate = 702,
      SeasonUpdate = 703,
      HolidayInfo = 704,
      UiWeatherUpdate = 705,
      UiWeatherForecastUpdate = 706,
      CalendarAlert = 707,
      SetLotDecorations = 708,
      ActiveHolidayInfo = 709,
      RankedStatisticRankChanged = 710,
      SetAllowFame = 711,
      SetAllowReputation = 712,
      UpdatePrepTasks = 713,
      AuditionUpdate = 714,
      PreferencesUpdate = 715,
      
      SetTanLevel = 800,

      BookView = 900,

      /// <summary>
      /// Obsolete and alone at 925, between BookView at 900 and UniversityEnrollmentWizard at 950.
      /// </summary>
      [global::System.ObsoleteAttribute("Removed 2020-08-03")] SetVehicleData = 925,
      
      UniversityEnrollmentWizard = 950,
      OrganizationUpdate = 955,
      OrganizationEventUpdate = 956,
      
      OwnedUniversityHousingLoad = 975,

      TravelLiveToNhdToLive = 976,
      
      CommunityPolicyBoard = 1000,
      CommunityPolicyAddPolicy = 1001,
      CivicPolicyPanelUpdate = 1002,
      SetPinwheelSpinSpeed = 1003,

      ToggleCustomCamera = 1100,

      UpdateGigBudget = 1110,

      RequestLiveEvents = 1150,
      OpenTutorial = 1160,
      SetVoiceSuffixOverrides = 1200,
      SetFirstNameKey = 1201,
      SetLastNameKey = 1202,

      /// <summary>
      /// Values 1200 to 1206 are contiguous. ScenarioEnd at 1206 is the highest number in the enum,
      /// well within the int range that backs it.
      /// </summary>
      CancelFocusCamera = 1203,
      NotifyNotebookEntryDiscovered = 1204,
      ScenarioGoalsUpdate = 1205,
      ScenarioEnd = 1206,
    }

  }
  #endregion
}

#endregion Designer generated code
