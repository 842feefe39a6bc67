/*
 * Declares the data shapes for several game dialogs: sim personality assignment, retail summary
 * and employee management, gameplay perk lists, balance transfers and multi-picker replies. Each
 * type only holds properties, and nesting forms the structure. For example,
 * RetailManageEmployeesDialog holds RetailEmployeeRowData rows, which hold RetailEmployeeSkillData
 * entries. GameplayPerk is the only type with a constructor, and no type checks its values.
 */
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Dialog
{
	/// <summary>
	/// Gathers one sim's trait, aspiration and skill choices into a single message. The id arrays
	/// have no initializer here, so code reading them must allow for null as well as for empty
	/// arrays.
	/// </summary>
	public class SimPersonalityAssignmentDialog : ProtoMessageBase<SimPersonalityAssignmentDialog>
	{
		[ProtoMember(1, (ValueTypes)4, Kind = (LabelKinds)2)]
		public ulong SimId
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)11, Kind = (LabelKinds)2)]
		public UiDialogMessage Dialog
		{
			get;
			set;
		}

		[ProtoMember(3, (ValueTypes)11, Kind = (LabelKinds)2)]
		public LocalizedString SecondaryTitle
		{
			get;
			set;
		}

		[ProtoMember(4, (ValueTypes)11, Kind = (LabelKinds)2)]
		public LocalizedString AgeDescription
		{
			get;
			set;
		}

		[ProtoMember(5, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public LocalizedString NamingTitleText
		{
			get;
			set;
		}

		[ProtoMember(6, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public LocalizedString AspirationsAndTraitAssignmentText
		{
			get;
			set;
		}

		/// <summary>
		/// A plain count; nothing here limits CurrentPersonalityTraitIds to that many entries.
		/// </summary>
		[ProtoMember(7, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong AvailableTraitSlots
		{
			get;
			set;
		}

		[ProtoMember(8, (ValueTypes)4, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public ulong[] CurrentPersonalityTraitIds
		{
			get;
			set;
		}

		[ProtoMember(9, (ValueTypes)4, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public ulong[] AvailablePersonalityTraitIds
		{
			get;
			set;
		}

		[ProtoMember(10, (ValueTypes)4, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public ulong[] AvailableAspirationIds
		{
			get;
			set;
		}

		[ProtoMember(11, (ValueTypes)8)]
		[System.ComponentModel.DefaultValue(false)]
		public bool IsFemale
		{
			get;
			set;
		}

		[ProtoMember(12, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong CurrentAspirationId
		{
			get;
			set;
		}

		[ProtoMember(13, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong CurrentAspirationTraitId
		{
			get;
			set;
		}

		[ProtoMember(14, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong ReplaceTraitId
		{
			get;
			set;
		}

		[ProtoMember(15, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong RewardTraitId
		{
			get;
			set;
		}

		/// <summary>
		/// The three skill arrays are separate properties, and nothing in this type keeps their
		/// lengths equal. Code that pairs PreviousSkillIds with PreviousSkillLevels by index should
		/// check both lengths first.
		/// </summary>
		[ProtoMember(16, (ValueTypes)4, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public ulong[] CurrentSkillIds
		{
			get;
			set;
		}

		[ProtoMember(17, (ValueTypes)13, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public uint[] PreviousSkillLevels
		{
			get;
			set;
		}

		[ProtoMember(18, (ValueTypes)4, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public ulong[] PreviousSkillIds
		{
			get;
			set;
		}

		[ProtoMember(19, (ValueTypes)4, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public ulong[] UnlockedTraitIds
		{
			get;
			set;
		}
	}

	/// <summary>
	/// TotalAmount is set on its own and is not computed from LineItems, so the two can disagree
	/// unless the sender keeps them consistent.
	/// </summary>
	public class RetailSummaryDialog : ProtoMessageBase<RetailSummaryDialog>
	{
		[ProtoMember(1, (ValueTypes)11, Kind = (LabelKinds)2)]
		public LocalizedString Name
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public LocalizedString Subtitle
		{
			get;
			set;
		}

		[ProtoMember(3, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Network.UI.IconInfo Icon
		{
			get;
			set;
		}

		/// <summary>
		/// Unsigned, so it cannot go below 0; 0 is the declared default.
		/// </summary>
		[ProtoMember(4, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint HoursOpen
		{
			get;
			set;
		}

		[ProtoMember(5, (ValueTypes)11, Kind = (LabelKinds)3)]
		public RetailSummaryLineItem[] LineItems
		{
			get;
			set;
		}

		/// <summary>
		/// A signed int, so a total below zero can be stored, unlike the unsigned HoursOpen.
		/// </summary>
		[ProtoMember(6, (ValueTypes)5)]
		[System.ComponentModel.DefaultValue(0)]
		public int TotalAmount
		{
			get;
			set;
		}
	}

	public class RetailSummaryLineItem : ProtoMessageBase<RetailSummaryLineItem>
	{
		[ProtoMember(1, (ValueTypes)11, Kind = (LabelKinds)2)]
		public LocalizedString Name
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public LocalizedString ItemType
		{
			get;
			set;
		}

		/// <summary>
		/// Signed like TotalAmount, so a single line item may carry a negative amount.
		/// </summary>
		[ProtoMember(3, (ValueTypes)5)]
		[System.ComponentModel.DefaultValue(0)]
		public int Value
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Current employees and hireable sims share the same row type. OpenSlots and LockedSlots are
	/// plain counts that nothing here checks against the length of Employees.
	/// </summary>
	public class RetailManageEmployeesDialog : ProtoMessageBase<RetailManageEmployeesDialog>
	{
		[ProtoMember(1, (ValueTypes)6, Kind = (LabelKinds)2)]
		public ulong HiringSimId
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)11, Kind = (LabelKinds)3)]
		public RetailEmployeeRowData[] Employees
		{
			get;
			set;
		}

		[ProtoMember(3, (ValueTypes)11, Kind = (LabelKinds)3)]
		public RetailEmployeeRowData[] AvailableSims
		{
			get;
			set;
		}

		[ProtoMember(4, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint OpenSlots
		{
			get;
			set;
		}

		[ProtoMember(5, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint LockedSlots
		{
			get;
			set;
		}
	}

	/// <summary>
	/// One row per sim in either employee list. SkillData nests per-skill points, and
	/// CurrentCareerLevel is not checked against MaxCareerLevel here.
	/// </summary>
	public class RetailEmployeeRowData : ProtoMessageBase<RetailEmployeeRowData>
	{
		[ProtoMember(1, (ValueTypes)6, Kind = (LabelKinds)2)]
		public ulong SimId
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public LocalizedString SatisfactionString
		{
			get;
			set;
		}

		[ProtoMember(3, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint Pay
		{
			get;
			set;
		}

		[ProtoMember(4, (ValueTypes)11, Kind = (LabelKinds)3)]
		public RetailEmployeeSkillData[] SkillData
		{
			get;
			set;
		}

		[ProtoMember(5, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint CurrentCareerLevel
		{
			get;
			set;
		}

		[ProtoMember(6, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint MaxCareerLevel
		{
			get;
			set;
		}
	}

	public class RetailEmployeeSkillData : ProtoMessageBase<RetailEmployeeSkillData>
	{
		[ProtoMember(1, (ValueTypes)6, Kind = (LabelKinds)2)]
		public ulong SkillId
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint CurrPoints
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Groups perks under a single BucksType value; each GameplayPerk in PerkList carries its own
	/// cost and state flags.
	/// </summary>
	public class GameplayPerkList : ProtoMessageBase<GameplayPerkList>
	{
		[ProtoMember(1, (ValueTypes)13, Kind = (LabelKinds)2)]
		public uint BucksType
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)11, Kind = (LabelKinds)3)]
		public GameplayPerk[] PerkList
		{
			get;
			set;
		}
	}

	public class GameplayPerk : ProtoMessageBase<GameplayPerk>
	{
		/// <summary>
		/// Values follow C# implicit numbering: Default is 0, Object is 1 and CasPart is 2, so a
		/// zero value reads as Default.
		/// </summary>
		public enum PerkType
		{
			Default,
			Object,
			CasPart
		}

		[ProtoMember(1, (ValueTypes)6, Kind = (LabelKinds)2)]
		public ulong Id
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)14)]
		[System.ComponentModel.DefaultValue(PerkType.Default)]
		public PerkType Type
		{
			get;
			set;
		}

		[ProtoMember(3, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public LocalizedString DisplayName
		{
			get;
			set;
		}

		[ProtoMember(4, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public LocalizedString Description
		{
			get;
			set;
		}

		[ProtoMember(5, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public LocalizedString DisabledTooltip
		{
			get;
			set;
		}

		[ProtoMember(6, (ValueTypes)11)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Network.UI.IconInfo Icon
		{
			get;
			set;
		}

		[ProtoMember(7, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint Cost
		{
			get;
			set;
		}

		/// <summary>
		/// Affordable, Purchased, Locked, RecentlyLocked and LockedFromTests are independent
		/// booleans. No code here rules out combinations such as purchased but not affordable.
		/// </summary>
		[ProtoMember(8, (ValueTypes)8)]
		[System.ComponentModel.DefaultValue(false)]
		public bool Affordable
		{
			get;
			set;
		}

		[ProtoMember(9, (ValueTypes)8)]
		[System.ComponentModel.DefaultValue(false)]
		public bool Purchased
		{
			get;
			set;
		}

		[ProtoMember(10, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong Category
		{
			get;
			set;
		}

		/// <summary>
		/// LockOnPurchase, ConflictingPerks and RequiredPerks hold ulong values of the same type as
		/// Id. They have no initializer, so they may be null.
		/// </summary>
		[ProtoMember(11, (ValueTypes)6, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public ulong[] LockOnPurchase
		{
			get;
			set;
		}

		[ProtoMember(12, (ValueTypes)8)]
		[System.ComponentModel.DefaultValue(false)]
		public bool Locked
		{
			get;
			set;
		}

		/// <summary>
		/// Holds one id rather than a list, so a perk can point to at most one next perk; 0 is the
		/// declared default.
		/// </summary>
		[ProtoMember(13, (ValueTypes)6)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong NextPerkId
		{
			get;
			set;
		}

		[ProtoMember(14, (ValueTypes)6, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public ulong[] ConflictingPerks
		{
			get;
			set;
		}

		[ProtoMember(15, (ValueTypes)6, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public ulong[] RequiredPerks
		{
			get;
			set;
		}

		[ProtoMember(16, (ValueTypes)8)]
		[System.ComponentModel.DefaultValue(false)]
		public bool RecentlyLocked
		{
			get;
			set;
		}

		/// <summary>
		/// Stored as a raw ulong; this type does no time conversion.
		/// </summary>
		[ProtoMember(17, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong UnlockTimestamp
		{
			get;
			set;
		}

		[ProtoMember(18, (ValueTypes)8)]
		[System.ComponentModel.DefaultValue(false)]
		public bool LockedFromTests
		{
			get;
			set;
		}

		[ProtoMember(19, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint UiDisplayFlags
		{
			get;
			set;
		}

		/// <summary>
		/// Assigns Default explicitly. It is the enum's zero value, so a new perk matches its
		/// DefaultValue declaration.
		/// </summary>
		public GameplayPerk()
		{
			Type = PerkType.Default;
		}
	}

	/// <summary>
	/// TransferAmount is unsigned while each lot's Balance is a signed int, so balances can be
	/// negative but the amount cannot. Nothing here compares the amount with any balance.
	/// </summary>
	public class BalanceTransferDialog : ProtoMessageBase<BalanceTransferDialog>
	{
		[ProtoMember(1, (ValueTypes)13, Kind = (LabelKinds)2)]
		public uint TransferAmount
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)11, Kind = (LabelKinds)3)]
		public BalanceTransferLotData[] LotData
		{
			get;
			set;
		}
	}

	public class BalanceTransferLotData : ProtoMessageBase<BalanceTransferLotData>
	{
		[ProtoMember(1, (ValueTypes)11, Kind = (LabelKinds)2)]
		public LocalizedString LotName
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}

		[ProtoMember(3, (ValueTypes)5)]
		[System.ComponentModel.DefaultValue(0)]
		public int Balance
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Carries the answer to one or more pickers, plus an optional free-text reply whose declared
	/// default is null.
	/// </summary>
	public class MultiPickerResponse : ProtoMessageBase<MultiPickerResponse>
	{
		[ProtoMember(1, (ValueTypes)11, Kind = (LabelKinds)3)]
		public MultiPickerResponseItem[] PickerResponses
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)9)]
		[System.ComponentModel.DefaultValue(null)]
		public string TextInput
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Choices and ControlIds are separate uint arrays with no enforced length relationship;
	/// PickerId defaults to 0.
	/// </summary>
	public class MultiPickerResponseItem : ProtoMessageBase<MultiPickerResponseItem>
	{
		[ProtoMember(1, (ValueTypes)13, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public uint[] Choices
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)13)]
		[System.ComponentModel.DefaultValue(0)]
		public uint PickerId
		{
			get;
			set;
		}

		[ProtoMember(3, (ValueTypes)13, Kind = (LabelKinds)3, PackMode = (ProtoPackMode)2)]
		public uint[] ControlIds
		{
			get;
			set;
		}
	}
}
