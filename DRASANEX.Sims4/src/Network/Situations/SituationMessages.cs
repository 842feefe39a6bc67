/*
 * Defines protocol-buffer message shapes for setting up situations. Each class maps its properties
 * to numbered wire fields through ProtoMember attributes and has no logic apart from one
 * constructor default. The messages nest: a data batch carries SituationData entries, each
 * SituationData carries job and level-reward entries, and a prepare message carries SimPickerItem
 * entries. Messages relate through a shared SituationSessionId value rather than object
 * references, and this file does not fix the order in which they are sent.
 */
namespace DRASANEX.Sims4.Network.Situations
{
  using DRASANEX.Sims4.Network.Localization;
  using DRASANEX.Sims4.Network.ResourceKeys;
  using DRASANEX.Sims4.Network.UI;
  using ProtoBuffer;
  using ProtoBuffer.Serialization;
  using System;
  using System.ComponentModel;

  public class SimPickerItem : ProtoMessageBase<SimPickerItem>
  {
    /// <summary>
    /// Sets Enabled to true because a bool property otherwise starts as false, which would disagree
    /// with the DefaultValue(true) declared on the field; an item built in code and never touched
    /// therefore reads as enabled.
    /// </summary>
    public SimPickerItem()
    {
      this.Enabled = true;
    }

    /// <summary>
    /// SimId uses Fixed64, which in protobuf always takes eight bytes on the wire, unlike the
    /// varint UInt64 used for resource ids elsewhere in this file.
    /// </summary>
    [ProtoMember(1, ValueTypes.Fixed64, Kind=LabelKinds.Required)]
    public ulong SimId { get; set; }
    [ProtoMember(2, ValueTypes.Bool), DefaultValue(true)]
    public bool Enabled { get; set; }
  }
  /// <summary>
  /// Only SituationSessionId is required; TargetId and SimId default to 0, and SituationResourceId
  /// is a packed repeated field, written as one length-delimited block of varints under protobuf
  /// rules.
  /// </summary>
  public class SituationPrepare : ProtoMessageBase<SituationPrepare>
  {
    [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Required)]
    public uint SituationSessionId { get; set; }
    [DefaultValue(false), ProtoMember(2, ValueTypes.Bool)]
    public bool IsTargeted { get; set; }
    [ProtoMember(3, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public SimPickerItem[] Sims { get; set; }
    [DefaultValue(0), ProtoMember(4, ValueTypes.Fixed64)]
    public ulong TargetId { get; set; }
    [DefaultValue(0), ProtoMember(5, ValueTypes.Fixed64)]
    public ulong SimId { get; set; }
    [ProtoMember(6, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public ulong[] SituationResourceId { get; set; }
    [ProtoMember(7, ValueTypes.UInt64), DefaultValue(0)]
    public ulong CreationTime { get; set; }
  }
  /// <summary>
  /// Ten of its twelve fields are repeated arrays; the other two are SituationSessionId and
  /// ScoringEnabled. Nothing in this class ties the array lengths together, so any pairing by
  /// position is left to the code that fills and reads them.
  /// </summary>
  public class SituationIDBatch : ProtoMessageBase<SituationIDBatch>
  {
    [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Required)]
    public uint SituationSessionId { get; set; }
    [ProtoMember(2, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public ulong[] SituationResourceId { get; set; }
    [ProtoMember(3, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public LocalizedString[] SituationName { get; set; }
    [ProtoMember(4, ValueTypes.UInt32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public uint[] CategoryId { get; set; }
    [ProtoMember(5, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public ulong[] MtxId { get; set; }
    [ProtoMember(6, ValueTypes.Int32, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public int[] HighestMedalEarned { get; set; }
    [ProtoMember(7, ValueTypes.Bool), DefaultValue(false)]
    public bool ScoringEnabled { get; set; }
    [ProtoMember(8, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public LocalizedString[] Tooltip { get; set; }
    /// <summary>
    /// Repeated bools can be packed as well; each value is a varint of 0 or 1 and takes one byte
    /// inside the packed block.
    /// </summary>
    [ProtoMember(9, ValueTypes.Bool, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public bool[] AllowUserFacingGoals { get; set; }
    [ProtoMember(10, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public ResourceKey[] MedalIconOverride { get; set; }
    [ProtoMember(11, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public LocalizedString[] ScoringLockReason { get; set; }
    [ProtoMember(12, ValueTypes.Bool, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public bool[] NewEntry { get; set; }
  }
  public class SituationDataBatch : ProtoMessageBase<SituationDataBatch>
  {
    [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Required)]
    public uint SituationSessionId { get; set; }
    [ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public SituationData[] Situations { get; set; }
  }
  /// <summary>
  /// IconInfo, Cost and MaxParticipants are required, so a SituationData lacking any of them does
  /// not meet the schema; Rewards and Jobs may be empty.
  /// </summary>
  public class SituationData : ProtoMessageBase<SituationData>
  {
    [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Required)]
    public IconInfo IconInfo { get; set; }
    [ProtoMember(2, ValueTypes.UInt32, Kind=LabelKinds.Required)]
    public uint Cost { get; set; }
    [ProtoMember(3, ValueTypes.UInt32, Kind=LabelKinds.Required)]
    public uint MaxParticipants { get; set; }
    [ProtoMember(4, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public SituationLevelReward[] Rewards { get; set; }
    [ProtoMember(5, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public SituationJobData[] Jobs { get; set; }
  }
  public class SituationJobData : ProtoMessageBase<SituationJobData>
  {
    [ProtoMember(1, ValueTypes.UInt64, Kind=LabelKinds.Required)]
    public ulong JobResourceId { get; set; }
    [ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Required)]
    public IconInfo IconInfo { get; set; }
    /// <summary>
    /// MinRequired and MaxAllowed are plain counts, and this class does not check that MinRequired
    /// is at most MaxAllowed. HireCost is the only optional field and defaults to 0.
    /// </summary>
    [ProtoMember(3, ValueTypes.Bool, Kind=LabelKinds.Required)]
    public bool IsHireable { get; set; }
    [ProtoMember(4, ValueTypes.UInt32, Kind=LabelKinds.Required)]
    public uint MinRequired { get; set; }
    [ProtoMember(5, ValueTypes.UInt32, Kind=LabelKinds.Required)]
    public uint MaxAllowed { get; set; }
    [ProtoMember(6, ValueTypes.UInt32), DefaultValue(0)]
    public uint HireCost { get; set; }
  }
  public class SituationLevelReward : ProtoMessageBase<SituationLevelReward>
  {
    [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Required)]
    public uint Level { get; set; }
    [ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Repeated)]
    public LocalizedString[] DisplayName { get; set; }
  }
  /// <summary>
  /// SimIds and JobResourceIds are independent packed arrays, the first Fixed64 and the second
  /// varint, and their lengths are not tied together here.
  /// </summary>
  public class SituationAssignJob : ProtoMessageBase<SituationAssignJob>
  {
    [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.Required)]
    public uint SituationSessionId { get; set; }
    [ProtoMember(2, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public ulong[] SimIds { get; set; }
    [ProtoMember(3, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
    public ulong[] JobResourceIds { get; set; }
  }
  /// <summary>
  /// Only SimId is required; the account, career and career-track ids default to 0 when not set.
  /// </summary>
  public class SituationJobSim : ProtoMessageBase<SituationJobSim>
  {
    [ProtoMember(1, ValueTypes.Fixed64, Kind=LabelKinds.Required)]
    public ulong SimId { get; set; }
    [DefaultValue(0), ProtoMember(2, ValueTypes.Fixed64)]
    public ulong AccountId { get; set; }
    [ProtoMember(3, ValueTypes.Fixed64), DefaultValue(0)]
    public ulong CareerId { get; set; }
    [DefaultValue(0), ProtoMember(4, ValueTypes.Fixed64)]
    public ulong CareerTrackId { get; set; }
  }
}
