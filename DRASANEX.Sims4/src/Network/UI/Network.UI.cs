/*
 * Declares protobuf message contracts as plain classes. Each type derives from ProtoMessageBase of
 * itself, and every property carries a ProtoMemberAttribute giving its field tag, wire value type
 * and, where set, a Required or Repeated label and a packed mode. There are no methods or shared
 * state, and all data sits in auto-properties. Messages nest by holding other message types:
 * Calendar and CalendarUpdate carry CalendarEntry, which carries FestivalActivityData;
 * UniversityEnrollmentData carries UniversityData, UniversityMajorData,
 * UniversityEnrollmentSimData and UniversityScholarship; BookView carries pages and tabs, and
 * pages carry categories and entries.
 */
namespace DRASANEX.Sims4.Network.UI {
    /// <summary>
    /// Holds one sign's display data: five localized texts, two resource-key images, a repeated
    /// activity list, two 64-bit ids, a float and a sign type.
    /// </summary>
    public class DynamicSignView : ProtoBuffer.Serialization.ProtoMessageBase<DynamicSignView> {
        /// <summary>
        /// Each member's explicit number is what is encoded for tag 12, so changing a number
        /// changes how previously encoded data decodes.
        /// </summary>
        public enum DynamicSignType {
            Default = 0,
            Scenario = 1,
        }

        /// <summary>
        /// Sets SignType to Default (0) so a new instance agrees with the DefaultValue declared on
        /// that property. Other properties keep their C# defaults: null references, zero numbers
        /// and null arrays.
        /// </summary>
        public DynamicSignView() {
            this.SignType = DynamicSignView.DynamicSignType.Default;
        }
        /// <summary>
        /// Tags 1 through 12 identify fields on the wire, independent of property names or order,
        /// so renaming a property leaves the encoding alone but changing a tag does not. String_Len
        /// marks a length-delimited nested message here.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Name {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Venue {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Time {
            get;
            set;
        }
        /// <summary>
        /// Image is a nested ResourceKey message, not text, even though it shares the String_Len
        /// type with the localized strings.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Image {
            get;
            set;
        }
        /// <summary>
        /// Repeated without packing, so each activity is written as its own tag-5 record. The array
        /// has no initializer and is null on a new instance, so readers should expect null as well
        /// as empty.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DynamicSignActivityInfo[] Activities {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString ActionLabel {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString DisabledTooltip {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey BackgroundImage {
            get;
            set;
        }
        /// <summary>
        /// UInt64 is a varint in protobuf encoding, so size grows with value: an id of 300 takes
        /// two bytes, while any value at or above 2^63 takes ten.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 DramaNodeGuid {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(10, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 HouseholdId {
            get;
            set;
        }
        /// <summary>
        /// Single is a fixed four-byte float on the wire whatever its value; no unit or range is
        /// enforced here.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(11, ProtoBuffer.Serialization.ValueTypes.Single)]
        [System.ComponentModel.DefaultValue(0f)]
        public System.Single TimeSpent {
            get;
            set;
        }
        /// <summary>
        /// The enum is written as its integer value, so Scenario goes out as 1.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(12, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(DynamicSignView.DynamicSignType.Default)]
        public DynamicSignView.DynamicSignType SignType {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Pairs one sim id with an alert kind. The constructor starts the kind at None (0), the same
    /// value its DefaultValue names.
    /// </summary>
    public class SimAlertUpdate : ProtoBuffer.Serialization.ProtoMessageBase<SimAlertUpdate> {
        public enum SimAlertUpdateAlertType {
            None = 0,
            PetDistress = 1,
        }

        public SimAlertUpdate() {
            this.AlertType = SimAlertUpdate.SimAlertUpdateAlertType.None;
        }
        /// <summary>
        /// Required and Fixed64, so SimId always takes eight bytes after its tag. An id of 1 costs
        /// eight bytes here, where a UInt64 varint would cost one. Switching it to UInt64 changes
        /// the wire type that peers expect for tag 1. Being a value type, it holds 0 on a new
        /// instance until assigned.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public System.UInt64 SimId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(SimAlertUpdate.SimAlertUpdateAlertType.None)]
        public SimAlertUpdate.SimAlertUpdateAlertType AlertType {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Three nested messages, a name, an icon and a description, each null until set.
    /// </summary>
    public class FestivalActivityData : ProtoBuffer.Serialization.ProtoMessageBase<FestivalActivityData> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Name {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public IconInfo Icon {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Description {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Describes one calendar item through numeric ids, times and flags plus nested icon and
    /// activity data. Calendar and CalendarUpdate both carry this type, so a field added here
    /// reaches both.
    /// </summary>
    public class CalendarEntry : ProtoBuffer.Serialization.ProtoMessageBase<CalendarEntry> {
        /// <summary>
        /// EntryType is a raw UInt32 rather than an enum, so this class enforces no set of values.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt32 EntryType {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 EntryId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public IconInfo IconInfo {
            get;
            set;
        }
        /// <summary>
        /// StartTime and EndTime are independent UInt64 fields. Nothing here requires EndTime to be
        /// at or after StartTime, and this class fixes no time unit.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 StartTime {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 EndTime {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.Bool)]
        [System.ComponentModel.DefaultValue(false)]
        public System.Boolean ScoringEnabled {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 LotId {
            get;
            set;
        }
        /// <summary>
        /// Packed repeated: all ids share one length-delimited tag-8 record of back-to-back
        /// varints. For ids 1, 2 and 300 that is one tag byte, a length byte of 4, then 1 + 1 + 2
        /// payload bytes.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public System.UInt64[] HouseholdSimIds {
            get;
            set;
        }
        /// <summary>
        /// Same packed form as HouseholdSimIds, under tag 9. Both arrays are null until assigned.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public System.UInt64[] TraditionIds {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(10, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 HolidayId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(11, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 ZoneId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(12, ProtoBuffer.Serialization.ValueTypes.Bool)]
        [System.ComponentModel.DefaultValue(false)]
        public System.Boolean Deletable {
            get;
            set;
        }
        /// <summary>
        /// Repeated but not packed, because packing applies only to scalar values. Each
        /// FestivalActivityData is its own tag-13 record.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(13, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public FestivalActivityData[] FestivalActivities {
            get;
            set;
        }
        /// <summary>
        /// Bool fields encode as a one-byte varint, 0 or 1, after their tag.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(14, ProtoBuffer.Serialization.ValueTypes.Bool)]
        [System.ComponentModel.DefaultValue(false)]
        public System.Boolean Favorited {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Wraps a single CalendarEntry together with the kind of change. One message carries one
    /// entry, so changes to several entries need several messages.
    /// </summary>
    public class CalendarUpdate : ProtoBuffer.Serialization.ProtoMessageBase<CalendarUpdate> {
        /// <summary>
        /// Add is 0, so a new CalendarUpdate reads as Add until UpdateType is set, which agrees
        /// with the DefaultValue of 0 below.
        /// </summary>
        public enum CalendarUpdateType {
            Add = 0,
            Remove = 1,
            Update = 2,
        }

        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(0)]
        public CalendarUpdate.CalendarUpdateType UpdateType {
            get;
            set;
        }
        /// <summary>
        /// Null until set. It is the only field in this message that can identify an entry,
        /// whatever UpdateType holds.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public CalendarEntry UpdatedEntry {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Carries a whole list of entries as repeated tag-1 records. On the wire, an empty array and a
    /// null one both produce no records, so a reader cannot tell them apart.
    /// </summary>
    public class Calendar : ProtoBuffer.Serialization.ProtoMessageBase<Calendar> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public CalendarEntry[] CalendarEntries {
            get;
            set;
        }
    }
    
    /// <summary>
    /// All three fields are Required, so a complete message names a season kind, a guid and a start
    /// time together.
    /// </summary>
    public class SeasonUpdate : ProtoBuffer.Serialization.ProtoMessageBase<SeasonUpdate> {
        /// <summary>
        /// Summer is 0, so a new instance holds Summer before SeasonType is assigned. The explicit
        /// numbers, not the member order, are what get encoded.
        /// </summary>
        public enum SeasonUpdateSeasonType {
            Summer = 0,
            Fall = 1,
            Winter = 2,
            Spring = 3,
        }

        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Enum, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public SeasonUpdate.SeasonUpdateSeasonType SeasonType {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public System.UInt64 SeasonGuid {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public System.UInt64 SeasonStartTime {
            get;
            set;
        }
    }
    
    /// <summary>
    /// One task row: a localized name and tooltip, an icon key and a completion flag.
    /// PrepTaskUpdate sends a list of these.
    /// </summary>
    public class PrepTaskData : ProtoBuffer.Serialization.ProtoMessageBase<PrepTaskData> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString TaskName {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey TaskIcon {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Bool)]
        [System.ComponentModel.DefaultValue(false)]
        public System.Boolean IsCompleted {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString TaskTooltip {
            get;
            set;
        }
    }
    
    public class PrepTaskUpdate : ProtoBuffer.Serialization.ProtoMessageBase<PrepTaskUpdate> {
        /// <summary>
        /// Unlike in SimAlertUpdate, SimId here is optional. It is still Fixed64, eight bytes
        /// whenever written. GigUid at tag 2 is the Required field.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 SimId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Required)]
        public System.UInt64 GigUid {
            get;
            set;
        }
        /// <summary>
        /// Repeated records, so one update carries zero or more tasks. The array is null until set.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public PrepTaskData[] PrepTasks {
            get;
            set;
        }
    }
    
    public class UniversityMajorData : ProtoBuffer.Serialization.ProtoMessageBase<UniversityMajorData> {
        /// <summary>
        /// Statuses run from 0 to 2. NotAccepted is 0, so an unset Status reads as NotAccepted.
        /// </summary>
        public enum UniversityMajorStatus {
            NotAccepted = 0,
            Accepted = 1,
            Graduated = 2,
        }

        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 MajorId {
            get;
            set;
        }
        /// <summary>
        /// CoreClassIds is packed. ClassRemaining beside it is a separate UInt32 that this class
        /// does not derive from the array length.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public System.UInt64[] CoreClassIds {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt32 ClassRemaining {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(0)]
        public UniversityMajorData.UniversityMajorStatus Status {
            get;
            set;
        }
    }
    
    /// <summary>
    /// One university: its id, a repeated list of UniversityMajorData under tag 2, and packed
    /// elective class ids under tag 3.
    /// </summary>
    public class UniversityData : ProtoBuffer.Serialization.ProtoMessageBase<UniversityData> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 UniversityId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public UniversityMajorData[] Degrees {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public System.UInt64[] ElectiveClassIds {
            get;
            set;
        }
    }
    
    /// <summary>
    /// A pair of ids, university and major, both 0 on a new instance. UniversityEnrollmentData
    /// holds one of these as CurrentEnrollment.
    /// </summary>
    public class UniversityEnrollmentSimData : ProtoBuffer.Serialization.ProtoMessageBase<UniversityEnrollmentSimData> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 UniversityId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 MajorId {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Top of the enrollment tree, gathering universities, housing zone ids, the current
    /// enrollment, a household id, scholarships and a flag in one message.
    /// </summary>
    public class UniversityEnrollmentData : ProtoBuffer.Serialization.ProtoMessageBase<UniversityEnrollmentData> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public UniversityData[] Universities {
            get;
            set;
        }
        /// <summary>
        /// Packed Fixed64 takes eight bytes per id, so the record length is eight times the count;
        /// two zones give a length of 16.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public System.UInt64[] HousingZoneIds {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public UniversityEnrollmentSimData CurrentEnrollment {
            get;
            set;
        }
        /// <summary>
        /// HouseholdId is Fixed64 here, while DynamicSignView sends its HouseholdId as a UInt64
        /// varint. The two encodings are not interchangeable on the wire.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 HouseholdId {
            get;
            set;
        }
        /// <summary>
        /// Each scholarship is a nested message written as its own tag-5 record.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public UniversityScholarship[] Scholarships {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.Bool)]
        [System.ComponentModel.DefaultValue(false)]
        public System.Boolean IsPregnant {
            get;
            set;
        }
    }
    
    /// <summary>
    /// An id and a UInt32 Value. This class sets no unit or range for Value.
    /// </summary>
    public class UniversityScholarship : ProtoBuffer.Serialization.ProtoMessageBase<UniversityScholarship> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 ScholarshipId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt32 Value {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Root of the book tree: pages, tabs, a display style and a context string. The tags used are
    /// 1, 2, 4 and 5; no property here takes tag 3.
    /// </summary>
    public class BookView : ProtoBuffer.Serialization.ProtoMessageBase<BookView> {
        public enum BookDisplayStyle {
            Default = 0,
            Witch = 1,
        }

        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public BookPageMessage[] Pages {
            get;
            set;
        }
        /// <summary>
        /// Default is 0, so a new BookView holds the Default style until Style is set.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(0)]
        public BookView.BookDisplayStyle Style {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public BookTabMessage[] Tabs {
            get;
            set;
        }
        /// <summary>
        /// Context is a plain string, unlike the LocalizedString texts elsewhere in these messages,
        /// and is null until set.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.String)]
        [System.ComponentModel.DefaultValue(null)]
        public System.String Context {
            get;
            set;
        }
    }
    
    public class BookCategoryMessage : ProtoBuffer.Serialization.ProtoMessageBase<BookCategoryMessage> {
        /// <summary>
        /// FirstPageIndex is an unsigned 32-bit number; this class does not check it against any
        /// page array.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt32 FirstPageIndex {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Name {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Icon {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString TooltipText {
            get;
            set;
        }
        /// <summary>
        /// Progress is a UInt32 with no upper bound enforced here. ProgressTitle and ProgressText
        /// are separate localized texts.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt32 Progress {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString ProgressTitle {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString ProgressText {
            get;
            set;
        }
        /// <summary>
        /// Packed, so all new-entry ids share a single tag-8 record.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public System.UInt64[] NewEntries {
            get;
            set;
        }
    }
    
    public class BookEntryMessage : ProtoBuffer.Serialization.ProtoMessageBase<BookEntryMessage> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 Id {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Name {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Description {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Icon {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString SubtextTitle {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Subtext {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString TooltipText {
            get;
            set;
        }
        /// <summary>
        /// Uses the same BookCategoryDisplayType as BookPageMessage tag 5, so a change to that enum
        /// affects both messages.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(0)]
        public BookCategoryDisplayType CategoryType {
            get;
            set;
        }
        /// <summary>
        /// StatusFlags is a raw UInt32, and this class defines no meaning for any of its bits.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt32 StatusFlags {
            get;
            set;
        }
    }
    
    public class BookPageMessage : ProtoBuffer.Serialization.ProtoMessageBase<BookPageMessage> {
        /// <summary>
        /// Blank is 0, so a page whose Type is never set reads as Blank.
        /// </summary>
        public enum BookPageType {
            Blank = 0,
            Front = 1,
            CategoryList = 2,
            CategoryFront = 3,
            Category = 4,
        }

        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(0)]
        public BookPageMessage.BookPageType Type {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Title {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Description {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Icon {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.Enum)]
        [System.ComponentModel.DefaultValue(0)]
        public BookCategoryDisplayType CategoryType {
            get;
            set;
        }
        /// <summary>
        /// A page can carry both Categories and Entries; nothing here ties which lists are filled
        /// to Type.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public BookCategoryMessage[] Categories {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.String_Len, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public BookEntryMessage[] Entries {
            get;
            set;
        }
    }
    
    /// <summary>
    /// A tab is a starting page index plus an icon. As in BookCategoryMessage, the index is not
    /// checked against BookView.Pages here.
    /// </summary>
    public class BookTabMessage : ProtoBuffer.Serialization.ProtoMessageBase<BookTabMessage> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt32 FirstPageIndex {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.String_Len)]
        [System.ComponentModel.DefaultValue(null)]
        public IconInfo IconInfo {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Describes moving sims between two households: two household ids, two packed sim-id lists,
    /// signed fund amounts, a zone id and a flag.
    /// </summary>
    public class SplitHousehold : ProtoBuffer.Serialization.ProtoMessageBase<SplitHousehold> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 SourceHouseholdId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 TargetHouseholdId {
            get;
            set;
        }
        /// <summary>
        /// ToSourceSims and ToTargetSims are separate packed lists. Nothing here prevents an id
        /// from appearing in both lists or twice in one.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public System.UInt64[] ToSourceSims {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public System.UInt64[] ToTargetSims {
            get;
            set;
        }
        /// <summary>
        /// The fund fields are signed Int64 varints, so negative amounts are allowed. In protobuf
        /// encoding a negative int64 takes ten bytes: -1 costs ten where 1 costs one.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.Int64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.Int64 SourceFundsDifference {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.Int64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.Int64 TargetFundsDifference {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.UInt64 DestinationZoneId {
            get;
            set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.Int64)]
        [System.ComponentModel.DefaultValue(0)]
        public System.Int64 Funds {
            get;
            set;
        }
        /// <summary>
        /// A Bool, false on a new instance until set.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMemberAttribute(9, ProtoBuffer.Serialization.ValueTypes.Bool)]
        [System.ComponentModel.DefaultValue(false)]
        public System.Boolean BSellFurniture {
            get;
            set;
        }
    }
}
