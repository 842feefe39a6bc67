/*
 * Defines the protocol-buffer messages that save a household's gameplay state: the root
 * GameplayHouseholdData and the records it embeds, such as earned medals, collection entries,
 * retail stores with payroll, and bucks with unlocked perks. Data goes down from the root, with
 * each object-typed member written as an embedded message of its own class, including Delivery,
 * ObjectPreferenceTracker and GameplayScenarioTrackerData from the same namespace. The classes
 * hold no logic beyond constructors that set bool starting values to match their declared
 * defaults. Their field numbers and wire types form the save format, so changing either stops
 * saves already written from being read back correctly. PersistableClubService is a separate
 * message that the root does not refer to.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using DRASANEX.Sims4.Persistence.SituationPersistence;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
  public class GameplayHouseholdData : ProtoMessageBase<GameplayHouseholdData>
  {
        /// <summary>
        /// Starts SituationScoringEnabled at true to match its DefaultValue(true); an auto-property
        /// bool would otherwise begin as false, so a new instance would disagree with the default
        /// the serializer is told to assume.
        /// </summary>
        public GameplayHouseholdData()
        {
            SituationScoringEnabled = true;
        }
        [ProtoMember(1, ValueTypes.Bool), DefaultValue(false)]
        public bool CheatsEnabled
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
        public uint OwnedObjectCount
        {
            get;
            set;
        }

        /// <summary>
        /// Repeated object field: each element is written as its own embedded ServiceNpcRecord
        /// entry under tag 3. The array has no initializer, so it is null on a new instance, and
        /// code reading it must handle null as well as an empty array.
        /// </summary>
        [ProtoMember(3, ValueTypes.Object, Kind = LabelKinds.Repeated)]
        public ServiceNpcRecord[] ServiceNpcRecords
        {
            get;
            set;
        }

        /// <summary>
        /// Packed repeated field: all values go into one length-delimited entry of varints rather
        /// than one tagged entry per value, so switching PackMode changes the bytes written.
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public uint[] DelinquentUtilities
        {
            get;
            set;
        }

        [ProtoMember(5, ValueTypes.Bool), DefaultValue(false)]
        public bool CanDeliverBill
        {
            get;
            set;
        }

        /// <summary>
        /// A signed Int64 varint, so a negative amount owed takes ten bytes on the wire, while a
        /// small positive one takes one or two.
        /// </summary>
        [ProtoMember(6, ValueTypes.Int64), DefaultValue(0)]
        public long CurrentPaymentOwed
        {
            get;
            set;
        }

        /// <summary>
        /// BillTimer, ShutoffTimer and WarningTimer all use the UInt64 varint encoding, so small
        /// values take few bytes and zero matches the declared default.
        /// </summary>
        [ProtoMember(7, ValueTypes.UInt64), DefaultValue(0)]
        public ulong BillTimer
        {
            get;
            set;
        }

        [ProtoMember(8, ValueTypes.UInt64), DefaultValue(0)]
        public ulong ShutoffTimer
        {
            get;
            set;
        }

        [ProtoMember(9, ValueTypes.UInt64), DefaultValue(0)]
        public ulong WarningTimer
        {
            get;
            set;
        }

    [ProtoMember(10, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public AdditionalBillCost[] AdditionalBillCosts
    {
      get;
      set;
    }

    [ProtoMember(11, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public CollectionData[] CollectionData
    {
      get;
      set;
    }

        [ProtoMember(12, ValueTypes.Bool), DefaultValue(false)]
        public bool PutBillInHiddenInventory
        {
            get;
            set;
        }

        [ProtoMember(13, ValueTypes.UInt64), DefaultValue(0)]
        public ulong BillableHouseholdValue
        {
            get;
            set;
        }

        [ProtoMember(14, ValueTypes.Object, Kind = LabelKinds.Repeated)]
        public SituationEarnedMedals[] HighestEarnedSituationMedals
        {
            get;
            set;
        }

        /// <summary>
        /// Packed varint ids, separate from the single embedded BuildBuyUnlockList below; the two
        /// are distinct tags and each is read and written on its own.
        /// </summary>
        [ProtoMember(15, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] BuildBuyUnlocks
        {
            get;
            set;
        }

    /// <summary>
    /// This is the only bool in this message declared with DefaultValue(true), and the constructor
    /// gives it the matching starting value.
    /// </summary>
    [ProtoMember(16, ValueTypes.Bool), DefaultValue(true)]
    public bool SituationScoringEnabled
    {
      get;
      set;
    }

        /// <summary>
        /// A single embedded ResourceKeyList that stays null until assigned.
        /// </summary>
        [ProtoMember(17, ValueTypes.Object), DefaultValue(null)]
        public ResourceKeyList BuildBuyUnlockList
        {
            get;
            set;
        }

        [ProtoMember(18, ValueTypes.Object, Kind = LabelKinds.Repeated)]
        public RetailData[] RetailData
        {
            get;
            set;
        }

    [ProtoMember(19, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public BucksData[] BucksData
    {
      get;
      set;
    }

        [ProtoMember(20, ValueTypes.UInt32), DefaultValue(0)]
        public uint AdditionalEmployeeSlots
        {
            get;
            set;
        }

    [ProtoMember(21, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public LotUnpaidBillData[] LotUnpaidBillData
    {
      get;
      set;
    }

    [ProtoMember(22, ValueTypes.UInt64), DefaultValue(0)]
    public ulong HomeWorldId
    {
      get;
      set;
    }

    /// <summary>
    /// The zone id is Fixed64, so it always takes eight bytes, while HomeWorldId above is a varint;
    /// each must keep its wire type to read existing data.
    /// </summary>
    [ProtoMember(23, ValueTypes.Fixed64), DefaultValue(0)]
    public ulong LastPlayedHomeZoneId
    {
      get;
      set;
    }

    [ProtoMember(24, ValueTypes.UInt64), DefaultValue(0)]
    public ulong HomeZoneMoveInTicks
    {
      get;
      set;
    }

    /// <summary>
    /// Packed Fixed64 ids: the payload length is eight bytes times the element count, so three sim
    /// ids take 24 bytes plus the tag and length prefix.
    /// </summary>
    [ProtoMember(25, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] AlwaysWelcomedSimIds
    {
      get;
      set;
    }

    /// <summary>
    /// Tag numbering resumes at 27; protocol-buffer field numbers only need to be unique within the
    /// message, not contiguous.
    /// </summary>
    [ProtoMember(27, ValueTypes.Object), DefaultValue(null)]
    public HouseholdMilestoneDataTracker HouseholdMilestoneTracker
    {
      get;
      set;
    }

    [ProtoMember(28, ValueTypes.Object), DefaultValue(null)]
    public MissingPetTrackerData MissingPetTrackerData
    {
      get;
      set;
    }

    [ProtoMember(29, ValueTypes.Object), DefaultValue(null)]
    public LaundryData LaundryData
    {
      get;
      set;
    }

    [ProtoMember(30, ValueTypes.Object), DefaultValue(null)]
    public HolidayTracker HolidayTracker
    {
      get;
      set;
    }

    /// <summary>
    /// Each element is a Delivery message, so the ids and arrival time of every pending delivery
    /// travel inside the household record.
    /// </summary>
    [ProtoMember(31, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public Delivery[] Deliveries
    {
      get;
      set;
    }

        /// <summary>
        /// Root of the preference chain: this tracker holds ZonePreferenceData per zone, and each
        /// of those holds SimPreference records linking a sim to an object.
        /// </summary>
        [ProtoMember(32, ValueTypes.Object), DefaultValue(null)]
        public ObjectPreferenceTracker ObjectPreferenceTracker
        {
            get;
            set;
        }

    [ProtoMember(33, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public CurrentBillDetail[] CurrentBillDetails
    {
      get;
      set;
    }

    [ProtoMember(34, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public BillUtilitySettings[] BillUtilitySettings
    {
      get;
      set;
    }

    [ProtoMember(35, ValueTypes.UInt64), DefaultValue(0)]
    public ulong RepoManDueTime
    {
      get;
      set;
    }

    [ProtoMember(36, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public SituationNewEntry[] SituationNewEntries
    {
      get;
      set;
    }

        /// <summary>
        /// Highest tag in the message; it embeds the tracker whose ActiveScenarioData carries the
        /// running scenario's guid, goals and elapsed sim time, and it stays null when nothing is
        /// set.
        /// </summary>
        [ProtoMember(37, ValueTypes.Object), DefaultValue(null)]
        public GameplayScenarioTrackerData GameplayScenarioTracker
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Pairs a Fixed64 situation id with a Medal value stored as a varint uint; the household keeps
    /// an array of these under HighestEarnedSituationMedals.
    /// </summary>
    public class SituationEarnedMedals : ProtoMessageBase<SituationEarnedMedals>
    {
        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong SituationId
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
        public uint Medal
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Marks a situation id as new. The constructor sets NewEntry to true to match
    /// DefaultValue(true), so an instance built in code starts marked until it is set to false.
    /// </summary>
    public class SituationNewEntry : ProtoMessageBase<SituationNewEntry>
    {
        public SituationNewEntry()
        {
            NewEntry = true;
        }

        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong SituationId
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Bool), DefaultValue(true)]
        public bool NewEntry
        {
            get;
            set;
        }
    }

  /// <summary>
  /// One collectible entry. Its two ids are labelled Required and carry no DefaultValue, unlike the
  /// optional New, Quality and IconInfo, so every encoded entry is expected to include both.
  /// </summary>
  public class CollectionData : ProtoMessageBase<CollectionData>
  {
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong CollectibleDefId
    {
      get;
      set;
    }

    [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong CollectionId
    {
      get;
      set;
    }

    [ProtoMember(3, ValueTypes.Bool), DefaultValue(false)]
    public bool New
    {
      get;
      set;
    }

    [ProtoMember(4, ValueTypes.UInt32), DefaultValue(0)]
    public uint Quality
    {
      get;
      set;
    }

    [ProtoMember(5, ValueTypes.Object), DefaultValue(null)]
    public IconInfo IconInfo
    {
      get;
      set;
    }
  }

  /// <summary>
  /// State of one retail zone: zone and staff ids, open status, markup, funds, male and female
  /// uniforms, payroll per employee, per-category fund totals and the day's counters. Money and
  /// count fields are Int32 varints, and Markup is a four-byte float.
  /// </summary>
  public class RetailData : ProtoMessageBase<RetailData>
  {
    [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
    public ulong RetailZoneId
    {
      get;
      set;
    }

    /// <summary>
    /// Employee sim ids are packed Fixed64, eight bytes each inside one length-delimited entry.
    /// </summary>
    [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] EmployeeIds
    {
      get;
      set;
    }

    [ProtoMember(3, ValueTypes.Bool), DefaultValue(false)]
    public bool IsOpen
    {
      get;
      set;
    }

    [ProtoMember(4, ValueTypes.Float), DefaultValue(0f)]
    public float Markup
    {
      get;
      set;
    }

    [ProtoMember(5, ValueTypes.Int32), DefaultValue(0)]
    public int Funds
    {
      get;
      set;
    }

    [ProtoMember(6, ValueTypes.Object), DefaultValue(null)]
    public MannequinSimData EmployeeUniformDataMale
    {
      get;
      set;
    }

    [ProtoMember(7, ValueTypes.Object), DefaultValue(null)]
    public MannequinSimData EmployeeUniformDataFemale
    {
      get;
      set;
    }

    /// <summary>
    /// The element type is the nested RetailDataPayroll, named through RetailData because it is
    /// declared inside this class.
    /// </summary>
    [ProtoMember(8, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public RetailData.RetailDataPayroll[] EmployeePayroll
    {
      get;
      set;
    }

    [ProtoMember(9, ValueTypes.UInt64), DefaultValue(0)]
    public ulong OpenTime
    {
      get;
      set;
    }

    [ProtoMember(10, ValueTypes.Bool), DefaultValue(false)]
    public bool GrandOpening
    {
      get;
      set;
    }

    [ProtoMember(11, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public RetailData.RetailFundsCategoryEntry[] FundsCategoryTrackerData
    {
      get;
      set;
    }

    [ProtoMember(12, ValueTypes.Int32), DefaultValue(0)]
    public int DailyRevenue
    {
      get;
      set;
    }

    [ProtoMember(13, ValueTypes.Int32), DefaultValue(0)]
    public int DailyItemsSold
    {
      get;
      set;
    }

    [ProtoMember(14, ValueTypes.Int32), DefaultValue(0)]
    public int DailyEmployeeWages
    {
      get;
      set;
    }

    /// <summary>
    /// Payroll for one employee: the sim id, the clock-in time, and a list of entries that split
    /// hours worked by career level guid.
    /// </summary>
    public class RetailDataPayroll : ProtoMessageBase<RetailData.RetailDataPayroll>
    {
      [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
      public ulong SimId
      {
        get;
        set;
      }

      [ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
      public ulong ClockInTime
      {
        get;
        set;
      }

      [ProtoMember(3, ValueTypes.Object, Kind = LabelKinds.Repeated)]
      public RetailData.RetailDataPayroll.RetailDataPayrollEntry[] PayrollData
      {
        get;
        set;
      }

      /// <summary>
      /// HoursWorked is a Double written as a fixed eight-byte value, so a fractional amount such
      /// as 1.5 hours is stored exactly.
      /// </summary>
      public class RetailDataPayrollEntry : ProtoMessageBase<RetailData.RetailDataPayroll.RetailDataPayrollEntry>
      {
        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong CareerLevelGuid
        {
          get;
          set;
        }

        [ProtoMember(2, ValueTypes.Double), DefaultValue(0d)]
        public double HoursWorked
        {
          get;
          set;
        }
      }
    }

    /// <summary>
    /// Amount is a signed Int32 varint, so it can hold negative totals, and a negative value takes
    /// ten bytes under protocol-buffer int32 encoding.
    /// </summary>
    public class RetailFundsCategoryEntry : ProtoMessageBase<RetailData.RetailFundsCategoryEntry>
    {
      [ProtoMember(1, ValueTypes.UInt32), DefaultValue(0)]
      public uint FundsCategory
      {
        get;
        set;
      }

      [ProtoMember(2, ValueTypes.Int32), DefaultValue(0)]
      public int Amount
      {
        get;
        set;
      }
    }
  }

  /// <summary>
  /// Balance of one bucks type plus the perks unlocked with it; Amount is a uint, so it cannot go
  /// below zero.
  /// </summary>
  public class BucksData : ProtoMessageBase<BucksData>
  {
    [ProtoMember(1, ValueTypes.UInt32), DefaultValue(0)]
    public uint BucksType
    {
      get;
      set;
    }

    [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
    public uint Amount
    {
      get;
      set;
    }

    [ProtoMember(3, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public BucksData.UnlockedPerk[] UnlockedPerks
    {
      get;
      set;
    }

    /// <summary>
    /// The constructor starts CurrentlyUnlocked at true to match DefaultValue(true), while Perk,
    /// UnlockReason, TimeLeft and Timestamp start at zero like their defaults.
    /// </summary>
    public class UnlockedPerk : ProtoMessageBase<BucksData.UnlockedPerk>
    {
      public UnlockedPerk()
      {
        CurrentlyUnlocked = true;
      }

      [ProtoMember(1, ValueTypes.UInt32), DefaultValue(0)]
      public uint Perk
      {
        get;
        set;
      }

      [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
      public uint UnlockReason
      {
        get;
        set;
      }

      [ProtoMember(3, ValueTypes.UInt64), DefaultValue(0)]
      public ulong TimeLeft
      {
        get;
        set;
      }

      [ProtoMember(4, ValueTypes.UInt64), DefaultValue(0)]
      public ulong Timestamp
      {
        get;
        set;
      }

      [ProtoMember(5, ValueTypes.Bool), DefaultValue(true)]
      public bool CurrentlyUnlocked
      {
        get;
        set;
      }
    }
  }

  /// <summary>
  /// Club service state: a seeding flag, a count and the club messages. ClubCount is stored
  /// separately from Clubs, and nothing here keeps the two in step.
  /// </summary>
  public class PersistableClubService : ProtoMessageBase<PersistableClubService>
  {
    [ProtoMember(1, ValueTypes.Bool), DefaultValue(false)]
    public bool HasSeededClubs
    {
      get;
      set;
    }

    [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0L)]
    public uint ClubCount
    {
      get;
      set;
    }

    [ProtoMember(3, ValueTypes.Object, Kind = LabelKinds.Repeated)]
    public Club[] Clubs
    {
      get;
      set;
    }
  }
}
