/*
 * Gathers per-save-slot gameplay state into one serializable message: the world game time, a
 * travel situation seed, camera data, a few flags and a seed, and one nested message for each of
 * many gameplay services. Every property is a plain get/set over a private field, and
 * ProtoMemberAttribute gives each a field number, from 1 to 38 with no gaps, plus a value type.
 * Nothing is created in advance: every nested message member and the OnceOnlyDramaNodes array is
 * null on a new instance, numbers start at 0 and booleans start false. Several members point to
 * messages defined alongside this class, such as GameplayCameraData, PersistableStreetService and
 * PersistableRegionService, and those messages hold their own repeated entries.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class GameplaySaveSlotData : ProtoBuffer.Serialization.ProtoMessageBase<GameplaySaveSlotData> {
        /// <summary>
        /// WorldGameTime is declared with a different value-type argument from the other ulong
        /// members here (CareerChoicesSeed, OnceOnlyDramaNodes). Copying an attribute from one of
        /// those members onto this one would change how this value is encoded.
        /// </summary>
        private ulong worldGameTime = 0;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong WorldGameTime {
            get { return worldGameTime; }
            set { worldGameTime = value; }
        }
        /// <summary>
        /// The travel situation seed is null unless it is assigned. Code that reads it after a load
        /// must treat a missing seed as absent, not as a default object.
        /// </summary>
        private DRASANEX.Sims4.Persistence.SituationPersistence.SituationSeedData travelSituationSeed;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Persistence.SituationPersistence.SituationSeedData  TravelSituationSeed {
            get { return travelSituationSeed; }
            set { travelSituationSeed = value; }
        }
        /// <summary>
        /// Holds a GameplayCameraData message with the ids and positions defined in that class. A
        /// null value means no camera state was assigned for this slot.
        /// </summary>
        private GameplayCameraData cameraData;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public GameplayCameraData  CameraData {
            get { return cameraData; }
            set { cameraData = value; }
        }
        /// <summary>
        /// IsPhoneSilenced and EnableAutogenerationSameSexPreference are independent flags. Both
        /// start false and both use the same value-type argument.
        /// </summary>
        private bool isPhoneSilenced = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsPhoneSilenced {
            get { return isPhoneSilenced; }
            set { isPhoneSilenced = value; }
        }
        /// <summary>
        /// CareerChoicesSeed starts at 0 and is stored as a plain number; this class neither
        /// generates it nor checks it.
        /// </summary>
        private ulong careerChoicesSeed = 0;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)6)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong CareerChoicesSeed {
            get { return careerChoicesSeed; }
            set { careerChoicesSeed = value; }
        }
        private bool enableAutogenerationSameSexPreference = false;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, (ProtoBuffer.Serialization.ValueTypes)8)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool EnableAutogenerationSameSexPreference {
            get { return enableAutogenerationSameSexPreference; }
            set { enableAutogenerationSameSexPreference = value; }
        }
        /// <summary>
        /// From field 7 onward nearly every member is a nested service message. Each one starts
        /// null and is independent of the others, so assigning one never changes another.
        /// </summary>
        private PersistableClubService clubService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableClubService  ClubService {
            get { return clubService; }
            set { clubService = value; }
        }
        private PersistableDramaScheduleService dramaScheduleService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableDramaScheduleService  DramaScheduleService {
            get { return dramaScheduleService; }
            set { dramaScheduleService = value; }
        }
        /// <summary>
        /// PersistableRelgraphService wraps a single byte array, so its contents are opaque at this
        /// level.
        /// </summary>
        private PersistableRelgraphService relgraphService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableRelgraphService  RelgraphService {
            get { return relgraphService; }
            set { relgraphService = value; }
        }
        /// <summary>
        /// BusinessServiceData is the only service member whose type is not named
        /// Persistable-something, but it follows the same null-until-set rule as the rest.
        /// </summary>
        private DRASANEX.Sims4.Network.Business.BusinessServiceData businessServiceData;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(10, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Network.Business.BusinessServiceData  BusinessServiceData {
            get { return businessServiceData; }
            set { businessServiceData = value; }
        }
        /// <summary>
        /// Points to PersistableCallToActionService, which keeps an init time and two lists of
        /// entries, each entry with a display count.
        /// </summary>
        private PersistableCallToActionService callToActionService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(11, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableCallToActionService  CallToActionService {
            get { return callToActionService; }
            set { callToActionService = value; }
        }
        /// <summary>
        /// The only repeated member in this class: a ulong array declared with a PackMode argument
        /// and no DefaultValueAttribute. It is null rather than empty on a new instance, so callers
        /// must check for null before iterating.
        /// </summary>
        private ulong[] onceOnlyDramaNodes;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(12, (ProtoBuffer.Serialization.ValueTypes)6, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
        public ulong[]  OnceOnlyDramaNodes {
            get { return onceOnlyDramaNodes; }
            set { onceOnlyDramaNodes = value; }
        }
        /// <summary>
        /// RelationshipService takes field 13, after OnceOnlyDramaNodes, so the service members do
        /// not occupy one unbroken number range.
        /// </summary>
        private PersistableRelationshipService relationshipService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(13, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableRelationshipService  RelationshipService {
            get { return relationshipService; }
            set { relationshipService = value; }
        }
        private PersistableAdoptionService adoptionService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(14, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableAdoptionService  AdoptionService {
            get { return adoptionService; }
            set { adoptionService = value; }
        }
        private PersistableHiddenSimService hiddenSimService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(15, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableHiddenSimService  HiddenSimService {
            get { return hiddenSimService; }
            set { hiddenSimService = value; }
        }
        /// <summary>
        /// SeasonService and WeatherService are separate fields (16 and 17) whose types come from
        /// different namespaces; assigning one leaves the other null.
        /// </summary>
        private PersistableSeasonService seasonService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(16, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableSeasonService  SeasonService {
            get { return seasonService; }
            set { seasonService = value; }
        }
        private DRASANEX.Sims4.Network.WeatherSeasons.PersistableWeatherService weatherService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(17, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Network.WeatherSeasons.PersistableWeatherService  WeatherService {
            get { return weatherService; }
            set { weatherService = value; }
        }
        private PersistableLotDecorationService lotDecorationService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(18, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableLotDecorationService  LotDecorationService {
            get { return lotDecorationService; }
            set { lotDecorationService = value; }
        }
        private PersistableHolidayService holidayService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(19, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableHolidayService  HolidayService {
            get { return holidayService; }
            set { holidayService = value; }
        }
        /// <summary>
        /// StyleService and TrendService, like the other service members, carry
        /// DefaultValueAttribute(null) and no initializer.
        /// </summary>
        private PersistableStyleService styleService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(20, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableStyleService  StyleService {
            get { return styleService; }
            set { styleService = value; }
        }
        private PersistableTrendService trendService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(21, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableTrendService  TrendService {
            get { return trendService; }
            set { trendService = value; }
        }
        private PersistableRabbitHoleService rabbitHoleService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(22, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableRabbitHoleService  RabbitHoleService {
            get { return rabbitHoleService; }
            set { rabbitHoleService = value; }
        }
        private PersistableNarrativeService narrativeService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(23, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableNarrativeService  NarrativeService {
            get { return narrativeService; }
            set { narrativeService = value; }
        }
        /// <summary>
        /// ObjectLostAndFound does not follow the Service naming pattern but is handled the same
        /// way: a nested message at field 24, null until set.
        /// </summary>
        private PersistableObjectLostAndFound objectLostAndFound;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(24, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableObjectLostAndFound  ObjectLostAndFound {
            get { return objectLostAndFound; }
            set { objectLostAndFound = value; }
        }
        private PersistableLandlordService landlordService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(25, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableLandlordService  LandlordService {
            get { return landlordService; }
            set { landlordService = value; }
        }
        /// <summary>
        /// GlobalPolicyService (26) is stored apart from the street-level civic policy data reached
        /// through StreetService (31), and nothing in this class links the two.
        /// </summary>
        private PersistableGlobalPolicyService globalPolicyService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(26, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableGlobalPolicyService  GlobalPolicyService {
            get { return globalPolicyService; }
            set { globalPolicyService = value; }
        }
        /// <summary>
        /// RoommateService is typed from the Persistence.Roommates namespace, so its full type name
        /// is written out here.
        /// </summary>
        private DRASANEX.Sims4.Persistence.Roommates.PersistableRoommateService roommateService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(27, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public DRASANEX.Sims4.Persistence.Roommates.PersistableRoommateService  RoommateService {
            get { return roommateService; }
            set { roommateService = value; }
        }
        private PersistableOrganizationService organizationService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(28, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableOrganizationService  OrganizationService {
            get { return organizationService; }
            set { organizationService = value; }
        }
        private PersistableCullingService cullingService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(29, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableCullingService  CullingService {
            get { return cullingService; }
            set { cullingService = value; }
        }
        /// <summary>
        /// CullingService and StoryProgressionService have adjacent field numbers (29 and 30) but
        /// are independent messages.
        /// </summary>
        private PersistableStoryProgressionService storyProgressionService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(30, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableStoryProgressionService  StoryProgressionService {
            get { return storyProgressionService; }
            set { storyProgressionService = value; }
        }
        /// <summary>
        /// Points to PersistableStreetService, whose StreetData array carries civic policy and eco
        /// footprint messages for each street.
        /// </summary>
        private PersistableStreetService streetService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(31, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableStreetService  StreetService {
            get { return streetService; }
            set { streetService = value; }
        }
        /// <summary>
        /// Points to PersistableRegionService, whose RegionData array pairs each region id with a
        /// commodity tracker.
        /// </summary>
        private PersistableRegionService regionService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(32, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableRegionService  RegionService {
            get { return regionService; }
            set { regionService = value; }
        }
        /// <summary>
        /// Points to PersistableLifestyleService, which keeps three notification flags and an array
        /// of hidden ids.
        /// </summary>
        private PersistableLifestyleService lifestyleService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(33, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableLifestyleService  LifestyleService {
            get { return lifestyleService; }
            set { lifestyleService = value; }
        }
        /// <summary>
        /// The property is named AbTestService, while its type is PersistableABTestService. That
        /// type holds a repeated list of entries, each with a name and a state.
        /// </summary>
        private PersistableABTestService abTestService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(34, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableABTestService  AbTestService {
            get { return abTestService; }
            set { abTestService = value; }
        }
        /// <summary>
        /// Points to PersistableLiveEventService, a repeated list of event ids, each marked
        /// Completed or Active.
        /// </summary>
        private PersistableLiveEventService liveEventService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(35, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableLiveEventService  LiveEventService {
            get { return liveEventService; }
            set { liveEventService = value; }
        }
        /// <summary>
        /// Points to PersistableAnimalService, a repeated list of PersistableAssignedAnimals
        /// entries. Each entry carries an object id, home id, animal type, owner household, zone
        /// and open street.
        /// </summary>
        private PersistableAnimalService animalService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(36, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistableAnimalService  AnimalService {
            get { return animalService; }
            set { animalService = value; }
        }
        /// <summary>
        /// Points to PersistablePurchasePickerService, whose groups each hold a timestamp, a picker
        /// group number and item quantities per object definition.
        /// </summary>
        private PersistablePurchasePickerService purchasePickerService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(37, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PersistablePurchasePickerService  PurchasePickerService {
            get { return purchasePickerService; }
            set { purchasePickerService = value; }
        }
        /// <summary>
        /// Field 38 is the highest number in this class. Any new member needs a number that is not
        /// already used in 1 to 38, because each number identifies exactly one field.
        /// </summary>
        private Calendar.PersistableCalendarService calendarService;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(38, (ProtoBuffer.Serialization.ValueTypes)11)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public Calendar.PersistableCalendarService  CalendarService {
            get { return calendarService; }
            set { calendarService = value; }
        }
    }
}

#pragma warning restore CS1591
