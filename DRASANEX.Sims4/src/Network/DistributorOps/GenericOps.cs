/*
 * Declares a flat set of message classes on ProtoMessageBase, each holding state as
 * auto-properties bound to numbered fields through ProtoMemberAttribute. None of them has methods
 * beyond a constructor, so any rule linking fields or messages lives in whatever code builds and
 * reads them. Two messages nest others: SendActiveHolidayInfo carries a SendHolidayInfo, and
 * OrganizationEventUpdate carries an array of OrganizationEventInfo. Three nested enums give
 * update kinds, and some constructors preset values so that a new instance agrees with its
 * DefaultValue attributes.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using ProtoBuffer;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.Math;
using DRASANEX.Sims4.Network.UI;
using DRASANEX.Sims4.S4Common;

namespace DRASANEX.Sims4.Network.DistributorOps
{
	/// <summary>
	/// BucksType is the only property here declared with a Kind and no DefaultValue. ClubId and
	/// SimId both start at 0, and nothing in this class requires either one to be set, or forbids
	/// setting both.
	/// </summary>
	public class SetBuckFunds : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetBuckFunds>
	{
		public SetBuckFunds()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)13, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public uint BucksType
		{
			get;
			set;
		}
		
		/// <summary>
		/// Unsigned, so the range is 0 to 4294967295 and a negative balance cannot be stored,
		/// unlike SetRetailFunds.AvailableFunds, which is int.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)13)]
		[DefaultValue(0)]
		public uint AvailableFunds
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)6)]
		[DefaultValue(0)]
		public ulong ClubId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)6)]
		[DefaultValue(0)]
		public ulong SimId
		{
			get;
			set;
		}
	}
	
	public class SetRetailFunds : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetRetailFunds>
	{
		public SetRetailFunds()
		{
		}
		
		/// <summary>
		/// Signed int, so a value such as -250 fits. It is the only property in SetRetailFunds
		/// declared with a Kind; VfxAmount starts at 0.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)5, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public int AvailableFunds
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)5)]
		[DefaultValue(0)]
		public int VfxAmount
		{
			get;
			set;
		}
	}
	
	public class SetRetailDailyItemsSold : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetRetailDailyItemsSold>
	{
		public SetRetailDailyItemsSold()
		{
		}
		
		/// <summary>
		/// Unsigned counter, so a day with no sales is 0 and values cannot go below that.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)13, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public uint DailyRetailItemsSold
		{
			get;
			set;
		}
	}
	
	public class SetRetailDailyOutgoingCosts : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetRetailDailyOutgoingCosts>
	{
		public SetRetailDailyOutgoingCosts()
		{
		}
		
		/// <summary>
		/// Also uint, so this amount ranges from 0 up and cannot be negative.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)13, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public uint DailyRetailOutgoingCosts
		{
			get;
			set;
		}
	}
	
	public class SetRetailDailyNetProfit : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetRetailDailyNetProfit>
	{
		public SetRetailDailyNetProfit()
		{
		}
		
		/// <summary>
		/// Of the three daily retail values this is the only int, so it alone can carry a negative
		/// figure such as -120; the items-sold and outgoing-costs values are uint.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)5, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public int DailyRetailNetProfit
		{
			get;
			set;
		}
	}
	
	public class SetRetailStoreOpen : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetRetailStoreOpen>
	{
		public SetRetailStoreOpen()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)8, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public bool IsOpen
		{
			get;
			set;
		}
		
		/// <summary>
		/// A uint with no unit stated in this class; a new instance holds 0.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)13)]
		[DefaultValue(0)]
		public uint TimeOpened
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// Both properties are declared with a Kind and no DefaultValue, so there is no declared
	/// fallback for either Color or Opacity.
	/// </summary>
	public class SetAura : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetAura>
	{
		public SetAura()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public DRASANEX.Sims4.Network.Math.Vector3 Color
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)2, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public float Opacity
		{
			get;
			set;
		}
	}
	
	public class SetSimHeadline : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetSimHeadline>
	{
		public SetSimHeadline()
		{
		}
		
		/// <summary>
		/// A new instance holds null here, matching DefaultValue(null), until a LocalizedString is
		/// assigned.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.Localization.LocalizedString Headline
		{
			get;
			set;
		}
	}
	
	public class SetLinkedSims : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetLinkedSims>
	{
		public SetLinkedSims()
		{
		}
		
		/// <summary>
		/// Null until assigned; the class does not check for duplicate or zero ids in the array.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)6, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
		public ulong[] LinkedSimIds
		{
			get;
			set;
		}
	}
	
	public class SetMulticolor : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetMulticolor>
	{
		public SetMulticolor()
		{
		}
		
		/// <summary>
		/// Takes an array of Vector3 values, where SetAura takes a single Color; nothing here
		/// limits the array's length.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
		public DRASANEX.Sims4.Network.Math.Vector3[] Color
		{
			get;
			set;
		}
	}
	
	public class SetVFXMask : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetVFXMask>
	{
		public SetVFXMask()
		{
		}
		
		/// <summary>
		/// One 64-bit value; a new instance holds 0, the same value the DefaultValue attribute
		/// declares.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0)]
		public ulong VfxMask
		{
			get;
			set;
		}
	}
	
	public class SetExcludeVFXMask : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetExcludeVFXMask>
	{
		public SetExcludeVFXMask()
		{
		}
		
		/// <summary>
		/// Same shape as SetVFXMask.VfxMask but a separate message type, so the two masks are sent
		/// and read independently.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0)]
		public ulong ExcludeVfxMask
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// StartEnsemble, UpdateEnsemble and EndEnsemble each carry an EnsembleId, and nothing in these
	/// classes links them or checks the order they are sent in; matching them up rests on callers
	/// using the same id.
	/// </summary>
	public class StartEnsemble : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.StartEnsemble>
	{
		public StartEnsemble()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0)]
		public ulong EnsembleId
		{
			get;
			set;
		}
	}
	
	public class UpdateEnsemble : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.UpdateEnsemble>
	{
		/// <summary>
		/// AddMember is 0 and RemoveMember is 1; any new member must take a value not already used,
		/// since the numbers are what the UpdateType field holds.
		/// </summary>
		public enum UpdateEnsembleUpdateType
		{
			AddMember = 0,
			RemoveMember = 1,
		}
		
		public UpdateEnsemble()
		{
			// AddMember is 0, the value an enum field holds anyway, so this line only makes the
			// start state match the DefaultValue attribute in plain sight.
			UpdateType = UpdateEnsemble.UpdateEnsembleUpdateType.AddMember;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)14)]
		[DefaultValue((DRASANEX.Sims4.Network.DistributorOps.UpdateEnsemble.UpdateEnsembleUpdateType.AddMember))]
		public DRASANEX.Sims4.Network.DistributorOps.UpdateEnsemble.UpdateEnsembleUpdateType UpdateType
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0)]
		public ulong EnsembleId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0)]
		public ulong SimId
		{
			get;
			set;
		}
	}
	
	public class EndEnsemble : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.EndEnsemble>
	{
		public EndEnsemble()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0)]
		public ulong EnsembleId
		{
			get;
			set;
		}
	}
	
	public class SetDisplayNumber : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetDisplayNumber>
	{
		public SetDisplayNumber()
		{
		}
		
		/// <summary>
		/// Holds several uint values rather than one; the array is null until assigned and its
		/// length is not limited here.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)13, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
		public uint[] Number
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// Declares no properties, so every instance holds the same empty state and only the message
	/// type itself differs from others.
	/// </summary>
	public class UpdateFlipBook : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.UpdateFlipBook>
	{
		public UpdateFlipBook()
		{
		}
	}
	
	public class SetOverrideDialogPitch : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetOverrideDialogPitch>
	{
		public SetOverrideDialogPitch()
		{
		}
		
		/// <summary>
		/// A new instance holds 0f; no range for Pitch is checked here.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)2)]
		[DefaultValue(0f)]
		public float Pitch
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// Duration is the only property here declared with a Kind; Frequency, Amplitude and
	/// FadeMultiplier start at 0f and Octaves, a uint, at 0.
	/// </summary>
	public class InitCameraShake : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.InitCameraShake>
	{
		public InitCameraShake()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)2, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public float Duration
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)2)]
		[DefaultValue(0f)]
		public float Frequency
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)2)]
		[DefaultValue(0f)]
		public float Amplitude
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)13)]
		[DefaultValue(0)]
		public uint Octaves
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)2)]
		[DefaultValue(0f)]
		public float FadeMultiplier
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// Color, Opacity, Speed and Thickness are all declared with a Kind and no DefaultValue, while
	/// TutorialText alone has a DefaultValue of null.
	/// </summary>
	public class SetCallToAction : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetCallToAction>
	{
		public SetCallToAction()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public DRASANEX.Sims4.Network.Math.Vector3 Color
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)2, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public float Opacity
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)2, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public float Speed
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)2, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public float Thickness
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.Localization.LocalizedString TutorialText
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// A single bool declared with a Kind and no DefaultValue, so there is no declared fallback; a
	/// new instance holds false as the C# default.
	/// </summary>
	public class SetScratchedOverlay : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetScratchedOverlay>
	{
		public SetScratchedOverlay()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)8, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public bool Enabled
		{
			get;
			set;
		}
	}
	/// <summary>
	/// HolidayType is the only property here declared with a Kind; the rest carry DefaultValue
	/// attributes, null for Name and Icon, false for the three bools and 0 for the numbers.
	/// </summary>
	public class SendHolidayInfo : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SendHolidayInfo>
	{
		public SendHolidayInfo()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)6, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public ulong HolidayType
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.Localization.LocalizedString Name
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Icon
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(false)]
		public bool TimeOffForWork
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(false)]
		public bool TimeOffForSchool
		{
			get;
			set;
		}
		
		/// <summary>
		/// Nothing in this class compares the array with MaxTraditions, so five entries with
		/// MaxTraditions set to 3 are accepted as they stand.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(6, (ProtoBuffer.Serialization.ValueTypes)6, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
		public ulong[] Traditions
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(7, (ProtoBuffer.Serialization.ValueTypes)13)]
		[DefaultValue(0)]
		public uint MaxTraditions
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(8, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(false)]
		public bool CanBeModified
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(9, (ProtoBuffer.Serialization.ValueTypes)6)]
		[DefaultValue(0)]
		public ulong LotDecorationPreset
		{
			get;
			set;
		}
	}
	
	public class SendActiveHolidayInfo : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SendActiveHolidayInfo>
	{
		/// <summary>
		/// Backed by uint, with Start at 0; a new SendActiveHolidayInfo holds Start, since the
		/// constructor sets nothing and DefaultValue is 0.
		/// </summary>
		public enum HolidayUpdateType : uint
		{
			Start = 0,
			Update = 1,
			End = 2
		}
		
		public SendActiveHolidayInfo()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)14)]
		[DefaultValue(0)]
		public DRASANEX.Sims4.Network.DistributorOps.SendActiveHolidayInfo.HolidayUpdateType UpdateType
		{
			get;
			set;
		}
		
		/// <summary>
		/// HolidayType appears both here and inside HolidayInfo, and nothing in these classes keeps
		/// the two values equal.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)6)]
		[DefaultValue(0)]
		public ulong HolidayType
		{
			get;
			set;
		}
		
		/// <summary>
		/// Nests a full SendHolidayInfo message; it stays null unless assigned.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.DistributorOps.SendHolidayInfo HolidayInfo
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// ZoneId is the only property here declared with a Kind; HolidayId and PresetId start at 0 and
	/// the three fade floats at 0f, with no unit stated for any of them.
	/// </summary>
	public class SetLotDecorations : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetLotDecorations>
	{
		public SetLotDecorations()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)6, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public ulong ZoneId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)6)]
		[DefaultValue(0)]
		public ulong HolidayId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)6)]
		[DefaultValue(0)]
		public ulong PresetId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)2)]
		[DefaultValue(0f)]
		public float FadeInTime
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)2)]
		[DefaultValue(0f)]
		public float FadeInDelay
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(6, (ProtoBuffer.Serialization.ValueTypes)2)]
		[DefaultValue(0f)]
		public float FadeInDelayVariation
		{
			get;
			set;
		}
	}
	public class SetAllowFame : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetAllowFame>
	{
		public SetAllowFame()
		{
		}
		
		/// <summary>
		/// A new instance holds false, matching its DefaultValue.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(false)]
		public bool AllowFame
		{
			get;
			set;
		}
	}
	
	public class SetAllowReputation : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SetAllowReputation>
	{
		public SetAllowReputation()
		{
		}
		
		/// <summary>
		/// Same shape as SetAllowFame, as a separate message with its own property name.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(false)]
		public bool AllowReputation
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// SimId, HeadlineType and Value are declared with a Kind and no DefaultValue; only
	/// IconModifier has one, null.
	/// </summary>
	public class DisplayHeadline : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.DisplayHeadline>
	{
		public DisplayHeadline()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public ulong SimId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public ulong HeadlineType
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)2, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public float Value
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey IconModifier
		{
			get;
			set;
		}
	}
	
	public class OwnedUniversityHousingLoad : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.OwnedUniversityHousingLoad>
	{
		public OwnedUniversityHousingLoad()
		{
		}
		
		/// <summary>
		/// The single property starts at 0 unless set.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)6)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
	}
	
	public class SplitHouseholdDialog : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.SplitHouseholdDialog>
	{
		/// <summary>
		/// These three assignments make a new instance hold true for the three bools whose
		/// DefaultValue is true; without them they would start false, unlike what the attributes
		/// state.
		/// </summary>
		public SplitHouseholdDialog()
		{
			Cancelable = true;
			AllowSimTransfer = true;
			LockPreselectedSims = true;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0)]
		public ulong SourceHouseholdId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0L)]
		public ulong TargetHouseholdId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(true)]
		public bool Cancelable
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(true)]
		public bool AllowSimTransfer
		{
			get;
			set;
		}
		
		/// <summary>
		/// Null until assigned; nothing here checks that these ids belong to SourceHouseholdId or
		/// that they are unique.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
		public ulong[] SelectedSimIds
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(6, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0L)]
		public ulong DestinationZoneId
		{
			get;
			set;
		}
		
		/// <summary>
		/// A plain string, null unless set; this class does not check its content.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(7, (ProtoBuffer.Serialization.ValueTypes)9)]
		[DefaultValue(null)]
		public string CallbackCommandName
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(8, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(true)]
		public bool LockPreselectedSims
		{
			get;
			set;
		}
	}
	
	public class OrganizationUpdate : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.OrganizationUpdate>
	{
		/// <summary>
		/// Add is 0, Update 1 and Remove 2; since UpdateType's DefaultValue is 0, a new
		/// OrganizationUpdate holds Add.
		/// </summary>
		public enum OrganizationUpdateType
		{
			Add = 0,
			Update = 1,
			Remove = 2
		}
		
		public OrganizationUpdate()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public ulong OrgId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)14)]
		[DefaultValue(0)]
		public DRASANEX.Sims4.Network.DistributorOps.OrganizationUpdate.OrganizationUpdateType UpdateType
		{
			get;
			set;
		}
		
		/// <summary>
		/// Null until assigned, with no limit on length or check for duplicates here.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)3, PackMode = (ProtoBuffer.Serialization.ProtoPackMode)2)]
		public ulong[] ObjectiveIds
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)8)]
		[DefaultValue(false)]
		public bool IsEnrolled
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// Used as the element type of OrganizationEventUpdate.Events. DramaNodeId is the only property
	/// here declared with a Kind; Schedule, EventInfo and Location start null and ZoneId starts at
	/// 0.
	/// </summary>
	public class OrganizationEventInfo : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.OrganizationEventInfo>
	{
		public OrganizationEventInfo()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public ulong DramaNodeId
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.S4Common.Schedule Schedule
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.UI.IconInfo EventInfo
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(4, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.Localization.LocalizedString Location
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(5, (ProtoBuffer.Serialization.ValueTypes)4)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
	}
	
	public class OrganizationEventUpdate : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.DistributorOps.OrganizationEventUpdate>
	{
		public OrganizationEventUpdate()
		{
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4, Kind = (ProtoBuffer.Serialization.LabelKinds)2)]
		public ulong OrgId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Null until assigned and may hold any number of entries; nothing here ties
		/// NoEventsAreScheduledString to this array being empty.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
		public DRASANEX.Sims4.Network.DistributorOps.OrganizationEventInfo[] Events
		{
			get;
			set;
		}
		
		[ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)11)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Network.Localization.LocalizedString NoEventsAreScheduledString
		{
			get;
			set;
		}
	}
}
#pragma warning restore 1591
