/*
 * Declares the business-related wire messages: live customer and review events, the employee
 * management dialog data, and the saved state of businesses. The saved state nests as
 * BusinessServiceData, then BusinessTrackerData per entry, then BusinessManagerData per zone, then
 * BusinessSaveData, which in turn holds restaurant, vet clinic, funds-category and buff-bucket
 * records. The dialog data nests as ManageEmployeesDialog, then ManageEmployeeJobData per job,
 * then ManageEmployeeRowData per sim, then ManageEmployeeSkillData per skill. Each attribute fixes
 * a field number and wire type, and the ids here mostly use Fixed64, which always takes eight
 * bytes.
 */
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;
  
    /// <summary>
    /// Carries one optional sim id. Because the field has a default of 0, an update with no id
    /// reads back as SimId 0.
    /// </summary>
    public class BusinessCustomerUpdate : global::ProtoBuffer.Serialization.ProtoMessageBase<BusinessCustomerUpdate>
    {
        
        /// <summary>
        /// Fixed64 always writes eight bytes. A SimId of 5 costs eight bytes here, against one byte
        /// as a UInt64 varint, while ids at or above 2^56 are cheaper this way. Switching the type
        /// changes the wire type and breaks reading data written with the old one.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong SimId { get; set; }
        
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;
  using DRASANEX.Sims4.Network.Localization;
  using DRASANEX.Sims4.Network.ResourceKeys;

    /// <summary>
    /// Every field is optional, so a reader must handle an event with any subset present.
    /// </summary>
    public class BusinessCustomerReviewEvent : global::ProtoBuffer.Serialization.ProtoMessageBase<BusinessCustomerReviewEvent>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong SimId { get; set; }
        /// <summary>
        /// Message-typed fields default to null, so an absent name or icon reads back as null
        /// rather than as an empty object, and consumers must null-check before use.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString EventName { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(3, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey EventIcon { get; set; }
        /// <summary>
        /// Defaults to false, so an event that omits the flag is indistinguishable from a negative
        /// one.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(4, global::ProtoBuffer.Serialization.ValueTypes.Bool)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsEventPositive { get; set; }
        
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// HiringSimId is required, and Jobs may be empty. Each job entry brings its own employee and
    /// candidate lists.
    /// </summary>
    public class ManageEmployeesDialog : global::ProtoBuffer.Serialization.ProtoMessageBase<ManageEmployeesDialog>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong HiringSimId { get; set; }
        /// <summary>
        /// Repeated message fields cannot be packed. Each ManageEmployeeJobData element is written
        /// as its own length-delimited record under field 2, in array order.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Business.ManageEmployeeJobData[] Jobs { get; set; }
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;
  using DRASANEX.Sims4.Network.Localization;
  using DRASANEX.Sims4.Network.UI;

    /// <summary>
    /// Two ManageEmployeeRowData lists share the same row type: Employees (field 1) and
    /// AvailableSims (field 2). Their order on the wire follows the arrays.
    /// </summary>
    public class ManageEmployeeJobData : global::ProtoBuffer.Serialization.ProtoMessageBase<ManageEmployeeJobData>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Business.ManageEmployeeRowData[] Employees { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Business.ManageEmployeeRowData[] AvailableSims { get; set; }
        /// <summary>
        /// OpenSlots and LockedSlots are independent unsigned counts. Nothing in this class ties
        /// them to the length of Employees.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(3, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint OpenSlots { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(4, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint LockedSlots { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(5, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint JobType { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(6, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString JobName { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(7, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.UI.IconInfo JobIcon { get; set; }
        
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;
  using DRASANEX.Sims4.Network.Localization;

    /// <summary>
    /// Only SimId is required. Pay, the career levels and the satisfaction text fall back to 0 or
    /// null when they are absent.
    /// </summary>
    public class ManageEmployeeRowData : global::ProtoBuffer.Serialization.ProtoMessageBase<ManageEmployeeRowData>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong SimId { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString SatisfactionString { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(3, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint Pay { get; set; }
        /// <summary>
        /// Nested per-row skill list. An empty array writes nothing, so a reader gets no entries
        /// rather than an error.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(4, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Business.ManageEmployeeSkillData[] SkillData { get; set; }
        /// <summary>
        /// CurrentCareerLevel and MaxCareerLevel are separate optional values, and nothing here
        /// enforces current ≤ max. Both default to 0 when absent.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(5, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint CurrentCareerLevel { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(6, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint MaxCareerLevel { get; set; }
        
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// One bucket number paired with its running float total. BusinessSaveData holds a list of
    /// these.
    /// </summary>
    public class BusinessBuffBucketTotal : global::ProtoBuffer.Serialization.ProtoMessageBase<BusinessBuffBucketTotal>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint BuffBucket { get; set; }
        /// <summary>
        /// Float is written as four fixed bytes regardless of its value.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Float)]
        [global::System.ComponentModel.DefaultValueAttribute(0f)]
        public float BuffBucketTotal { get; set; }
        
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// Restaurant-specific state that BusinessSaveData carries as field 11.
    /// </summary>
    public class RestaurantSaveData : global::ProtoBuffer.Serialization.ProtoMessageBase<RestaurantSaveData>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint IngredientQualityEnum { get; set; }
        /// <summary>
        /// Packed like the other queues. For example, [1, 300] writes key 0x12, length 3, then 0x01
        /// and 0xAC 0x02, and order is preserved, so the array reads back in the same sequence.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=global::ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public uint[] ProfitPerMealQueue { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(3, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint DiningSpotCount { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(4, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint AdvertisingType { get; set; }
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// Vet clinic counterpart of RestaurantSaveData. The same kinds of values use different
    /// numbers: AdvertisingType is field 1 here but field 4 there, so the two classes are not
    /// wire-compatible with each other.
    /// </summary>
    public class VetClinicSaveData : global::ProtoBuffer.Serialization.ProtoMessageBase<VetClinicSaveData>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint AdvertisingType { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint QualityType { get; set; }
        /// <summary>
        /// Packed under field 3, so the shared key byte is 0x1A, followed by the byte length and
        /// the varint values.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(3, global::ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=global::ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public uint[] ProfitPerTreatmentQueue { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(4, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint ExamTableCount { get; set; }
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// No field is required, so an empty message is valid, and every member then reads back as 0,
    /// false or null. Field numbers run 1 to 15 and then 17 to 19, with no member numbered 16.
    /// </summary>
    public class BusinessSaveData : global::ProtoBuffer.Serialization.ProtoMessageBase<BusinessSaveData>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Bool)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsOpen { get; set; }
        /// <summary>
        /// Funds is a signed Int32. A negative balance such as -1 is sign-extended and takes ten
        /// bytes, while small positive values take one or two.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Int32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int Funds { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(3, global::ProtoBuffer.Serialization.ValueTypes.Float)]
        [global::System.ComponentModel.DefaultValueAttribute(0f)]
        public float Markup { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(4, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.Business.EmployeeBusinessData EmployeePayroll { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(5, global::ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong OpenTime { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(6, global::ProtoBuffer.Serialization.ValueTypes.Bool)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool GrandOpening { get; set; }
        /// <summary>
        /// Each entry pairs a category number with an amount. Nothing in this class rejects two
        /// entries with the same FundsCategory, so a reader merging them must decide how duplicates
        /// combine.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(7, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public BusinessSaveData.BusinessFundsCategoryEntry[] FundsCategoryTrackerData { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(8, global::ProtoBuffer.Serialization.ValueTypes.Int32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int DailyRevenue { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(9, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint DailyItemsSold { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(10, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint LifetimeCustomersServed { get; set; }
        /// <summary>
        /// RestaurantSaveData (field 11) and VetClinicSaveData (field 19) are both optional and
        /// independent. Nothing here prevents both or neither being set, so readers null-check
        /// each.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(11, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.Business.RestaurantSaveData RestaurantSaveData { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(12, global::ProtoBuffer.Serialization.ValueTypes.Float)]
        [global::System.ComponentModel.DefaultValueAttribute(0f)]
        public float StarRatingValue { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(13, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Business.BusinessBuffBucketTotal[] BuffBucketTotals { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(14, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Business.CustomerBusinessData[] CustomerData { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(15, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint SessionCustomersServed { get; set; }
        /// <summary>
        /// LastOffLotUpdate is an unsigned varint with a default of 0, so an absent value reads
        /// back as 0.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(17, global::ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong LastOffLotUpdate { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(18, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint BuffBucketSize { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(19, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.Business.VetClinicSaveData VetClinicSaveData { get; set; }
        
        /// <summary>
        /// Nested message type used only by FundsCategoryTrackerData. Both of its fields are
        /// optional and default to 0.
        /// </summary>
        public class BusinessFundsCategoryEntry : global::ProtoBuffer.Serialization.ProtoMessageBase<BusinessFundsCategoryEntry>
        {
            
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
            [global::System.ComponentModel.DefaultValueAttribute(0)]
            public uint FundsCategory { get; set; }
            /// <summary>
            /// Signed Int32 amount. Negative amounts take ten bytes on the wire, as with Funds.
            /// </summary>
            [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Int32)]
            [global::System.ComponentModel.DefaultValueAttribute(0)]
            public int Amount { get; set; }
            
        }
    }
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;

    /// <summary>
    /// Outer container of the saved business state: a repeated list of per-household, per-type
    /// tracker records.
    /// </summary>
    public class BusinessServiceData : global::ProtoBuffer.Serialization.ProtoMessageBase<BusinessServiceData>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Business.BusinessTrackerData[] BusinessTrackerData { get; set; }
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// Pairs an employee type, written as a Fixed64 of eight bytes, with a count of extra slots.
    /// Both default to 0 when absent.
    /// </summary>
    public class AdditionalEmployeeSlotData : global::ProtoBuffer.Serialization.ProtoMessageBase<AdditionalEmployeeSlotData>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong EmployeeType { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint AdditionalSlotCount { get; set; }
        
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// HouseholdId and BusinessType, both Fixed64, identify the tracker. BusinessManagerData then
    /// lists one record per zone, and the two floats and the slot list apply alongside them.
    /// </summary>
    public class BusinessTrackerData : global::ProtoBuffer.Serialization.ProtoMessageBase<BusinessTrackerData>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong HouseholdId { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong BusinessType { get; set; }
        /// <summary>
        /// One entry per managed zone. Nothing here stops two entries from sharing a ZoneId.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(3, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Business.BusinessManagerData[] BusinessManagerData { get; set; }
        /// <summary>
        /// Both multipliers are floats defaulting to 0. A reader that applies them as factors gets
        /// 0, not 1, when they are absent.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(4, global::ProtoBuffer.Serialization.ValueTypes.Float)]
        [global::System.ComponentModel.DefaultValueAttribute(0f)]
        public float AdditionalMarkupMultiplier { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(5, global::ProtoBuffer.Serialization.ValueTypes.Float)]
        [global::System.ComponentModel.DefaultValueAttribute(0f)]
        public float AdditionalCustomerCount { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(6, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.Business.AdditionalEmployeeSlotData[] AdditionalEmployeeSlotData { get; set; }
    }
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// Links a Fixed64 ZoneId to that zone's full BusinessSaveData. BusinessData reads back as null
    /// when it was not written.
    /// </summary>
    public class BusinessManagerData : global::ProtoBuffer.Serialization.ProtoMessageBase<BusinessManagerData>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong ZoneId { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.Business.BusinessSaveData BusinessData { get; set; }
        
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;
  using DRASANEX.Sims4.Network.Localization;

    /// <summary>
    /// Only SkillId is required. Points, the tooltip and both flags are optional, with defaults of
    /// 0, null or false.
    /// </summary>
    public class ManageEmployeeSkillData : global::ProtoBuffer.Serialization.ProtoMessageBase<ManageEmployeeSkillData>
    {
        
        /// <summary>
        /// Fixed64 and required, so every skill row writes eight bytes for its id even when the
        /// value is small.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong SkillId { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint CurrPoints { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(3, global::ProtoBuffer.Serialization.ValueTypes.Message)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString SkillTooltip { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(4, global::ProtoBuffer.Serialization.ValueTypes.Bool)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsTraining { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(5, global::ProtoBuffer.Serialization.ValueTypes.Bool)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool HasSkilledUp { get; set; }
        
    }
    
}
namespace DRASANEX.Sims4.Network.Business
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// Reports per zone whether the minimum employee requirement is met. Both fields are optional,
    /// so an update missing the flag reads back as false.
    /// </summary>
    public class MinEmployeeReqMetUpdate : global::ProtoBuffer.Serialization.ProtoMessageBase<MinEmployeeReqMetUpdate>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Fixed64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong ZoneId { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Bool)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool MinimumEmployeeRequirementsMet { get; set; }
    }
}
