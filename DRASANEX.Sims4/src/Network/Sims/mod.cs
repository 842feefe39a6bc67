/*
 * Defines protocol-buffer message classes for Sim updates: interaction headlines, balloons,
 * plumbbob reslotting, buffs and motive overlays, tutorials, memory triggers, cheat and loan
 * state, career selection, gig budgets, rewards and social context. Every class derives from
 * ProtoMessageBase and describes its fields only through ProtoMember attributes. The tag numbers
 * and value types are therefore the wire contract, and changing them breaks exchanged data.
 * Classes nest one another as message fields, such as CareerInfo inside CareerSelectionUI and
 * MotiveOverlay inside BuffUpdate, and they also refer to messages in other namespaces. BuffUpdate
 * is the only class here with a constructor, which sets its one non-zero default.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4;

namespace DRASANEX.Sims4.Network.Sims
{
  /// <summary>
  /// Shares SimId with DisablePendingInteractionHeadline below, but this message names an SiId and
  /// an optional IconInfo that starts null. The other names a GroupId and a Canceled flag.
  /// </summary>
  public class EnablePendingInteractionHeadline : ProtoMessageBase<EnablePendingInteractionHeadline>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong SimId { get; set; }
    /// <summary><b>Tag=2, ValueType=UINT64</b></summary>
    [ProtoMember(2, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong SiId { get; set; }
    /// <summary><b>Tag=3, ValueType=Message</b></summary>
    [ProtoMember(3, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public UI.IconInfo IconInfo { get; set; }
  }

  /// <summary>
  /// An instance that never sets Canceled holds false.
  /// </summary>
  public class DisablePendingInteractionHeadline : ProtoMessageBase<DisablePendingInteractionHeadline>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong SimId { get; set; }
    /// <summary><b>Tag=2, ValueType=UINT64</b></summary>
    [ProtoMember(2, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong GroupId { get; set; }
    /// <summary><b>Tag=3, ValueType=BOOL</b></summary>
    [ProtoMember(3, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool Canceled { get; set; }
  }

  /// <summary>
  /// Tags run 1 and then 3 to 12, and no property uses tag 2; tags are wire identifiers, so they
  /// need not be contiguous. The message-typed fields (Icon, Overlay, IconObject, CategoryIcon,
  /// ViewOffsetOverride and RelTrack) start null, so readers must allow for any of them being
  /// absent.
  /// </summary>
  public class AddBalloon : ProtoMessageBase<AddBalloon>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong SimId { get; set; }
    /// <summary><b>Tag=3, ValueType=Message</b></summary>
    [ProtoMember(3, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Network.ResourceKeys.ResourceKey Icon { get; set; }
    /// <summary><b>Tag=4, ValueType=UINT64</b></summary>
    [ProtoMember(4, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong IconSimId { get; set; }
    /// <summary><b>Tag=5, ValueType=Message</b></summary>
    [ProtoMember(5, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Network.ResourceKeys.ResourceKey Overlay { get; set; }
    /// <summary><b>Tag=6, ValueType=ENUM</b></summary>
    [ProtoMember(6, ValueTypes.Enum)]
    [DefaultValue(0)]
    public AddBalloon.BalloonType Type { get; set; }
    /// <summary><b>Tag=7, ValueType=ENUM</b></summary>
    [ProtoMember(7, ValueTypes.Enum)]
    [DefaultValue(0)]
    public AddBalloon.BalloonPriority Priority { get; set; }
    /// <summary><b>Tag=8, ValueType=FLOAT</b></summary>
    [ProtoMember(8, ValueTypes.Float)]
    [DefaultValue(0f)]
    public float Duration { get; set; }
    /// <summary><b>Tag=9, ValueType=Message</b></summary>
    [ProtoMember(9, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Consts.ManagerObjectId IconObject { get; set; }
    /// <summary><b>Tag=10, ValueType=Message</b></summary>
    [ProtoMember(10, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public UI.IconInfo CategoryIcon { get; set; }
    /// <summary><b>Tag=11, ValueType=Message</b></summary>
    [ProtoMember(11, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Math.Vector3 ViewOffsetOverride { get; set; }
    /// <summary><b>Tag=12, ValueType=Message</b></summary>
    [ProtoMember(12, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Network.Commodities.RelationshipTrack RelTrack { get; set; }

    /// <summary>
    /// BalloonType and BalloonPriority both number 0 to 3, but in different orders, so the names do
    /// not line up by value: a thought balloon is type 0, yet ThoughtPriority is 2. With both
    /// properties unset, an AddBalloon holds ThoughtType together with MotiveFailurePriority.
    /// </summary>
    public enum BalloonType
    {
      ThoughtType = 0,
      SpeechType = 1,
      DistressType = 2,
      SentimentType = 3,
    }

    public enum BalloonPriority
    {
      MotiveFailurePriority = 0,
      SpeechPriority = 1,
      ThoughtPriority = 2,
      SentimentPriority = 3,
    }
  }

  /// <summary>
  /// Bone is a plain uint with no enum. Offset and BalloonViewOffset are Vector3 messages that stay
  /// null until set.
  /// </summary>
  public class ReslotPlumbbob : ProtoMessageBase<ReslotPlumbbob>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong SimId { get; set; }
    /// <summary><b>Tag=2, ValueType=UINT64</b></summary>
    [ProtoMember(2, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong ObjId { get; set; }
    /// <summary><b>Tag=3, ValueType=UINT32</b></summary>
    [ProtoMember(3, ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint Bone { get; set; }
    /// <summary><b>Tag=4, ValueType=Message</b></summary>
    [ProtoMember(4, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Math.Vector3 Offset { get; set; }
    /// <summary><b>Tag=5, ValueType=Message</b></summary>
    [ProtoMember(5, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Math.Vector3 BalloonViewOffset { get; set; }
  }

  /// <summary>
  /// BuffId is the only required field. CommodityGuid uses Fixed64, which always takes 8 bytes on
  /// the wire, whereas the UInt64 fields use a varint of 1 to 10 bytes. MotiveOverlays is a
  /// repeated message field, and message fields cannot be packed, so each overlay is written as its
  /// own tagged entry.
  /// </summary>
  public class BuffUpdate : ProtoMessageBase<BuffUpdate>
  {
    public BuffUpdate()
    {
      // Matches DefaultValue(1f) on RateMultiplier; without it a new instance would hold 0 while
      // the attribute reports 1.
      RateMultiplier = 1f;
    }
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong BuffId { get; set; }
    /// <summary><b>Tag=2, ValueType=UINT64</b></summary>
    [ProtoMember(2, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong SimId { get; set; }
    /// <summary><b>Tag=3, ValueType=BOOL</b></summary>
    [Obsolete("Removed 2021-11-26")]
    [ProtoMember(3, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool Equipped { get; set; }
    /// <summary><b>Tag=4, ValueType=Message</b></summary>
    [ProtoMember(4, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Localization.LocalizedString Reason { get; set; }
    /// <summary><b>Tag=5, ValueType=UINT64</b></summary>
    [ProtoMember(5, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong Timeout { get; set; }
    /// <summary><b>Tag=6, ValueType=BOOL</b></summary>
    [ProtoMember(6, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool IsMoodBuff { get; set; }
    /// <summary><b>Tag=7, ValueType=ENUM</b></summary>
    [ProtoMember(7, ValueTypes.Enum)]
    [DefaultValue(0)]
    public BuffProgressArrow BuffProgress { get; set; }
    /// <summary><b>Tag=8, ValueType=FIXED64</b></summary>
    [ProtoMember(8, ValueTypes.Fixed64)]
    [DefaultValue(0)]
    public ulong CommodityGuid { get; set; }
    /// <summary><b>Tag=9, ValueType=FLOAT</b></summary>
    [ProtoMember(9, ValueTypes.Float)]
    [DefaultValue(1f)]
    public float RateMultiplier { get; set; }
    /// <summary><b>Tag=10, ValueType=UINT64</b></summary>
    [ProtoMember(10, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong MoodTypeOverride { get; set; }
    /// <summary >UINT64-Tag=11</summary>
    [ProtoMember(11, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong TransitionIntoBuffId { get; set; }
    /// <summary><b>Tag=12, ValueType=Message</b></summary>
    [ProtoMember(12, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public MotiveOverlay[] MotiveOverlays { get; set; }
    /// <summary><b>Tag=13, ValueType=UINT32</b></summary>
    [ProtoMember(13, ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint UpdateType { get; set; }
  }

  /// <summary>
  /// Pairs a required OverlayType with an optional Fixed64 CommodityGuid. Instances travel in
  /// BuffUpdate.MotiveOverlays.
  /// </summary>
  public class MotiveOverlay : ProtoMessageBase<MotiveOverlay>
  {
    /// <summary><b>Tag=1, ValueType=ENUM</b></summary>
    [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
    public MotiveOverlayType OverlayType { get; set; }
    /// <summary><b>Tag=2, ValueType=FIXED64</b></summary>
    [ProtoMember(2, ValueTypes.Fixed64)]
    [DefaultValue(0)]
    public ulong CommodityGuid { get; set; }
  }

  /// <summary>
  /// Carries only the required SimId.
  /// </summary>
  public class BuffClearAll : ProtoMessageBase<BuffClearAll>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong SimId { get; set; }
  }

  /// <summary>
  /// Carries only the required TutorialId as a varint.
  /// </summary>
  public class TutorialUpdate : ProtoMessageBase<TutorialUpdate>
  {
    /// <summary >UINT64-Tag=1</summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong TutorialId { get; set; }
  }

  /// <summary>
  /// TutorialIds is packed, so all ids go out in one length-delimited field instead of one tagged
  /// entry each. An empty array writes nothing for tag 1.
  /// </summary>
  public class TutorialViewedList : ProtoMessageBase<TutorialViewedList>
  {
    /// <summary>UINT64-Tag=1</summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] TutorialIds { get; set; }
  }

  /// <summary>
  /// SimId and TriggerMemory are required. Timeout and MemoryId are optional and default to 0.
  /// </summary>
  public class MemoryTriggerUpdate : ProtoMessageBase<MemoryTriggerUpdate>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong SimId { get; set; }
    /// <summary >BOOL(Required)-Tag=2</summary>
    [ProtoMember(2, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool TriggerMemory { get; set; }
    /// <summary><b>Tag=3, ValueType=UINT64</b></summary>
    [ProtoMember(3, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong Timeout { get; set; }
    /// <summary><b>Tag=4, ValueType=UINT64</b></summary>
    [ProtoMember(4, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong MemoryId { get; set; }
  }

  /// <summary>
  /// Holds one optional flag that defaults to false.
  /// </summary>
  public class CheatStatusUpdate : ProtoMessageBase<CheatStatusUpdate>
  {
    /// <summary><b>Tag=1, ValueType=BOOL</b></summary>
    [ProtoMember(1, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool CheatsEnabled { get; set; }
  }

  /// <summary>
  /// Amount is a signed Int32. In the varint encoding a negative value such as -1 is sign-extended
  /// and takes 10 bytes, while small positive amounts take 1 or 2.
  /// </summary>
  public class SetLoan : ProtoMessageBase<SetLoan>
  {
    /// <summary><b>Tag=1, ValueType=INT32</b></summary>
    [ProtoMember(1, ValueTypes.Int32)]
    [DefaultValue(0)]
    public int Amount { get; set; }
  }

  /// <summary>
  /// Describes one career choice. Uid, CareerTrack and CareerLevel are required, while Company,
  /// WorkSchedule and BenefitDescription are nested messages that start null.
  /// </summary>
  public class CareerInfo : ProtoMessageBase<CareerInfo>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong Uid { get; set; }
    /// <summary><b>Tag=2, ValueType=UINT64</b></summary>
    [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong CareerTrack { get; set; }
    /// <summary><b>Tag=3, ValueType=UINT32</b></summary>
    [ProtoMember(3, ValueTypes.UInt32, Kind = LabelKinds.Required)]
    public uint CareerLevel { get; set; }
    /// <summary><b>Tag=4, ValueType=Message</b></summary>
    [ProtoMember(4, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Localization.LocalizedString Company { get; set; }
    /// <summary><b>Tag=5, ValueType=BOOL</b></summary>
    [ProtoMember(5, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool ConflictedSchedule { get; set; }
    /// <summary><b>Tag=6, ValueType=Message</b></summary>
    [ProtoMember(6, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public S4Common.Schedule WorkSchedule { get; set; }
    /// <summary><b>Tag=7, ValueType=BOOL</b></summary>
    [ProtoMember(7, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool IsActive { get; set; }
    /// <summary><b>Tag=8, ValueType=BOOL</b></summary>
    [ProtoMember(8, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool IsSelectable { get; set; }
    /// <summary><b>Tag=9, ValueType=UINT32</b></summary>
    [ProtoMember(9, ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint HourlyPay { get; set; }
    /// <summary><b>Tag=10, ValueType=Message</b></summary>
    [ProtoMember(10, ValueTypes.Message)]
    [DefaultValue((string)null)]
    public Localization.LocalizedString BenefitDescription { get; set; }
  }

  /// <summary>
  /// CareerChoices is a repeated, unpacked message field. Reason defaults to 0, which is
  /// JoinCareer, so a message that never sets it carries JoinCareer. Nothing in this class checks
  /// DefaultCareerSelectUid against the Uid values in CareerChoices.
  /// </summary>
  public class CareerSelectionUI : ProtoMessageBase<CareerSelectionUI>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong SimId { get; set; }
    /// <summary><b>Tag=2, ValueType=Message</b></summary>
    [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public CareerInfo[] CareerChoices { get; set; }
    /// <summary><b>Tag=3, ValueType=BOOL</b></summary>
    [ProtoMember(3, ValueTypes.Bool, Kind = LabelKinds.Required)]
    public bool IsBranchSelect { get; set; }
    /// <summary><b>Tag=4, ValueType=ENUM</b></summary>
    [ProtoMember(4, ValueTypes.Enum)]
    [DefaultValue(0)]
    public CareerSelectionUI.SelectionReason Reason { get; set; }
    /// <summary><b>Tag=5, ValueType=UINT32</b></summary>
    [ProtoMember(5, ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint CurrentShift { get; set; }
    /// <summary><b>Tag=6, ValueType=UINT64</b></summary>
    [ProtoMember(6, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong DefaultCareerSelectUid { get; set; }

    /// <summary><b>Tag=7, ValueType=UINT32</b></summary>
    [ProtoMember(7, ValueTypes.UInt32)]
    [DefaultValue(0)]
    public uint CareerSelectorType { get; set; }

    /// <summary >ENUM-Tag=4</summary>
    public enum SelectionReason
    {
      JoinCareer = 0,
      QuitCareer = 1,
      CalledInSick = 2,
    }
  }

  /// <summary>
  /// SimId is required. Enable defaults to false, so the enabling case needs it set to true.
  /// </summary>
  public class CareerSituationEnable : ProtoMessageBase<CareerSituationEnable>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong SimId { get; set; }
    /// <summary><b>Tag=2, ValueType=UINT64</b></summary>
    [ProtoMember(2, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong CareerSituationId { get; set; }
    /// <summary><b>Tag=3, ValueType=BOOL</b></summary>
    [ProtoMember(3, ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool Enable { get; set; }
    /// <summary><b>Tag=4, ValueType=UINT64</b></summary>
    [ProtoMember(4, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong CareerUid { get; set; }
  }

  /// <summary>
  /// Holds three signed Int32 amounts, each defaulting to 0; nothing here relates CurrentSpent to
  /// CurrentBudget.
  /// </summary>
  public class GigBudgetUpdate : ProtoMessageBase<GigBudgetUpdate>
  {
    /// <summary><b>Tag=1, ValueType=INT32</b></summary>
    [ProtoMember(1, ValueTypes.Int32)]
    [DefaultValue(0)]
    public int CurrentBudget { get; set; }
    /// <summary><b>Tag=2, ValueType=INT32</b></summary>
    [ProtoMember(2, ValueTypes.Int32)]
    [DefaultValue(0)]
    public int VfxAmount { get; set; }
    /// <summary><b>Tag=3, ValueType=INT32</b></summary>
    [ProtoMember(3, ValueTypes.Int32)]
    [DefaultValue(0)]
    public int CurrentSpent { get; set; }
  }

  /// <summary>
  /// Carries one required count.
  /// </summary>
  public class RewardCount : ProtoMessageBase<RewardCount>
  {
    /// <summary><b>Tag=1, ValueType=UINT32</b></summary>
    [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
    public uint Count { get; set; }
  }

  /// <summary>
  /// Holds three independent packed arrays, and nothing in the class ties their lengths together.
  /// SimIds uses Fixed64, so each id costs 8 bytes inside its packed block whatever its size,
  /// unlike the varint UInt64 arrays.
  /// </summary>
  public class RewardList : ProtoMessageBase<RewardList>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] InstanceIds { get; set; }
    /// <summary><b>Tag=2, ValueType=UINT64</b></summary>
    [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] RewardIds { get; set; }
    /// <summary><b>Tag=3, ValueType=FIXED64</b></summary>
    [ProtoMember(3, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] SimIds { get; set; }
  }

  /// <summary>
  /// RewardId is required. Money, CasPartKeys and TraitIds are packed scalar arrays, while
  /// ObjectNames holds messages and is written as one tagged entry per element.
  /// </summary>
  public class RewardPayout : ProtoMessageBase<RewardPayout>
  {
    /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
    [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
    public ulong RewardId { get; set; }
    /// <summary><b>Tag=2, ValueType=UINT32</b></summary>
    [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public uint[] Money { get; set; }
    /// <summary><b>Tag=3, ValueType=FIXED64</b></summary>
    [ProtoMember(3, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] CasPartKeys { get; set; }
    /// <summary><b>Tag=4, ValueType=UINT64</b></summary>
    [ProtoMember(4, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] TraitIds { get; set; }
    /// <summary><b>Tag=5, ValueType=Message</b></summary>
    [ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public Localization.LocalizedString[] ObjectNames { get; set; }
  }

  /// <summary>
  /// Holds one optional Fixed64 BitId that defaults to 0.
  /// </summary>
  public class SocialContextUpdate : ProtoMessageBase<SocialContextUpdate>
  {
    /// <summary><b>Tag=1, ValueType=FIXED64</b></summary>
    [ProtoMember(1, ValueTypes.Fixed64)]
    [DefaultValue(0)]
    public ulong BitId { get; set; }
  }
}
