/*
 * Declares payload messages, many of whose names match OperationType members, each built on
 * ProtoMessageBase with fields numbered by ProtoMember. Five of them, ObjectCreate,
 * SocialGroupCreate, PartyCreate, SimInfoCreate and ClientCreate, hold a required OperationList,
 * so each of these creates carries its own batch of Operation entries. Others use the nested types
 * SocialGroupMember and FailureInfo, the top-level PartyMember used by PartyUpdate, or small enums
 * that pick an action. Sim, club and object ids are ulong and are written either as
 * variable-length UInt64 or as eight-byte Fixed64, depending on the field.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pbd = global::ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Network.DistributorOps {
    #region Messages
  public class ObjectCreate : pbd::ProtoMessageBase<ObjectCreate> {
    /// <summary>
    /// Sets VisibleToAutomation to true so a new instance starts at the value its DefaultValue
    /// attribute declares. Without this line the bool would start false and disagree with that
    /// declared default.
    /// </summary>
    public ObjectCreate() {
      VisibleToAutomation = true;
    }

    #region Properties
    /// <summary>
    /// Repeated field 1 written packed: all uint entries go into one length-delimited block rather
    /// than one tagged entry each. The array is null on a new instance.
    /// </summary>
    [pbd::ProtoMember(1, pbd::ValueTypes.UInt32, Kind=pbd::LabelKinds.Repeated, PackMode=pbd::ProtoPackMode.Packed)]
    public  uint[]  Components { get; set; }

    /// <summary>
    /// Required nested batch of Operation entries at field 2. Being a reference type, it is null on
    /// a new ObjectCreate until assigned.
    /// </summary>
    [pbd::ProtoMember(2, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Required)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.OperationList  OperationList { get; set; }

    /// <summary>
    /// Required field 3 as a variable-length UInt64, so small ids take fewer bytes than the fixed
    /// eight used by ObjectReplace.ReplacementId.
    /// </summary>
    [pbd::ProtoMember(3, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  DefId { get; set; }

    [pbd::ProtoMember(4, pbd::ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValueAttribute(true)]
    public  bool  VisibleToAutomation { get; set; }

    [pbd::ProtoMember(5, pbd::ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValueAttribute(false)]
    public  bool  NotifyOnLoad { get; set; }

    #endregion

  }

  public class ObjectReplace : pbd::ProtoMessageBase<ObjectReplace> {

    #region Properties
    /// <summary>
    /// Fixed64 field: always eight bytes on the wire regardless of the id's magnitude; defaults to
    /// 0.
    /// </summary>
    [pbd::ProtoMember(1, pbd::ValueTypes.Fixed64)]
    [global::System.ComponentModel.DefaultValueAttribute(0)]
    public  ulong  ReplacementId { get; set; }
    #endregion

  }

  public class ObjectDelete : pbd::ProtoMessageBase<ObjectDelete> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.Float)]
    [global::System.ComponentModel.DefaultValueAttribute(0f)]
    public  float  FadeDuration { get; set; }

    #endregion

  }

  public class ObjectReset : pbd::ProtoMessageBase<ObjectReset> {

    #region Properties
    /// <summary>
    /// Unlike ObjectDelete and ObjectReplace, this message holds the object id itself, as a
    /// required field.
    /// </summary>
    [pbd::ProtoMember(1, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  ObjectId { get; set; }
    #endregion

  }

  public class SocialGroupCreate : pbd::ProtoMessageBase<SocialGroupCreate> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Required)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.OperationList  OperationList { get; set; }

    #endregion

  }

  public class SocialGroupUpdate : pbd::ProtoMessageBase<SocialGroupUpdate> {

    #region Properties
    /// <summary>
    /// Repeated field 1. Each SocialGroupMember pairs a required Fixed64 SimId with an optional
    /// SocialContextBitId that defaults to 0.
    /// </summary>
    [pbd::ProtoMember(1, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Repeated)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.SocialGroupUpdate.SocialGroupMember[]  Members { get; set; }
    #endregion

    #region Nested types
    public class SocialGroupMember : pbd::ProtoMessageBase<SocialGroupMember> {

      #region Properties
      [pbd::ProtoMember(1, pbd::ValueTypes.Fixed64, Kind=pbd::LabelKinds.Required)]
      public  ulong  SimId { get; set; }

      [pbd::ProtoMember(2, pbd::ValueTypes.Fixed64)]
      [global::System.ComponentModel.DefaultValueAttribute(0)]
      public  ulong  SocialContextBitId { get; set; }

      #endregion

    }
    #endregion
  }

  public class SocialGroupTargetUpdate : pbd::ProtoMessageBase<SocialGroupTargetUpdate> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.Fixed64)]
    [global::System.ComponentModel.DefaultValueAttribute(0)]
    public  ulong  SimId { get; set; }

    [pbd::ProtoMember(2, pbd::ValueTypes.Fixed64)]
    [global::System.ComponentModel.DefaultValueAttribute(0)]
    public  ulong  TargetId { get; set; }
    #endregion

  }

  public class StartClubGathering : pbd::ProtoMessageBase<StartClubGathering> {
    #region Properties
    /// <summary>
    /// The three gathering messages each name the club by a required UInt64 ClubId, but at
    /// different field numbers: 1 here and in EndClubGathering, 2 in UpdateClubGathering.
    /// </summary>
    [pbd::ProtoMember(1, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  ClubId { get; set; }
    #endregion
  }

  public class UpdateClubGathering : pbd::ProtoMessageBase<UpdateClubGathering> {
    public UpdateClubGathering() {
      // Assigns AddMember, which is 0 and so already the enum's default, keeping the instance in
      // step with the DefaultValue attribute on ClubUpdateType.
      ClubUpdateType = global::DRASANEX.Sims4.Network.DistributorOps.UpdateClubGathering.UpdateType.AddMember;
    }

    #region Nested types
    /// <summary>
    /// AddMember is 0, so an instance left at its default reads as AddMember; only RemoveMember
    /// needs an explicit assignment.
    /// </summary>
    public enum UpdateType {
      AddMember = 0,
      RemoveMember = 1,
    }

    #endregion

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.Enum)]
    [global::System.ComponentModel.DefaultValueAttribute(global::DRASANEX.Sims4.Network.DistributorOps.UpdateClubGathering.UpdateType.AddMember)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.UpdateClubGathering.UpdateType  ClubUpdateType { get; set; }

    [pbd::ProtoMember(2, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  ClubId { get; set; }

    /// <summary>
    /// Required alongside ClubId, so both must be set even when ClubUpdateType is left at
    /// AddMember.
    /// </summary>
    [pbd::ProtoMember(3, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  MemberId { get; set; }

    #endregion
  }

  public class EndClubGathering : pbd::ProtoMessageBase<EndClubGathering> {
    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  ClubId { get; set; }
    #endregion
  }

  public class ClubInfo : pbd::ProtoMessageBase<ClubInfo> {
    #region Properties
    /// <summary>
    /// Required field 1. A new instance holds Add, because Add is 0 and 0 is the enum's default
    /// value.
    /// </summary>
    [pbd::ProtoMember(1, pbd::ValueTypes.Enum, Kind=pbd::LabelKinds.Required)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.ClubInfo.ClubMessageType  MessageType { get; set; }

    /// <summary>
    /// Repeated Club messages from Persistence.GameplaySaveData, so one ClubInfo can carry several
    /// clubs under a single MessageType.
    /// </summary>
    [pbd::ProtoMember(2, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Repeated)]
    public  global::DRASANEX.Sims4.Persistence.GameplaySaveData.Club[]  Clubs { get; set; }
    #endregion
    
    #region Nested types
    public enum ClubMessageType {
      Add = 0,
      Remove = 1,
      Update = 2,
    }

    #endregion
  }

  public class ClubMembershipCriteriaValidation : pbd::ProtoMessageBase<ClubMembershipCriteriaValidation> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Repeated)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.ClubMembershipCriteriaValidation.FailureInfo[]  FailureInfos { get; set; }
    #endregion

    #region Nested types
    public class FailureInfo : pbd::ProtoMessageBase<FailureInfo> {

      #region Properties
      [pbd::ProtoMember(1, pbd::ValueTypes.UInt64)]
      [global::System.ComponentModel.DefaultValueAttribute(0)]
      public  ulong  FailedSimId { get; set; }

      /// <summary>
      /// Each FailureInfo pairs one FailedSimId, which is 0 when unset, with a packed list of uint
      /// criteria ids; the list is null on a new instance.
      /// </summary>
      [pbd::ProtoMember(2, pbd::ValueTypes.UInt32, Kind=pbd::LabelKinds.Repeated, PackMode=pbd::ProtoPackMode.Packed)]
      public  uint[]  FailedCriteriaIds { get; set; }

      #endregion

    }
    #endregion
  }

  public class ClubValidation : pbd::ProtoMessageBase<ClubValidation> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValueAttribute(0)]
    public  ulong  FailedSimId { get; set; }

    /// <summary>
    /// Unlike ClubMembershipCriteriaValidation, this holds a single FailedSimId at message level
    /// and lists ulong club ids packed in field 2.
    /// </summary>
    [pbd::ProtoMember(2, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Repeated, PackMode=pbd::ProtoPackMode.Packed)]
    public  ulong[]  FailedClubIds { get; set; }
    #endregion

  }

  public class AskAboutClubsDialog : pbd::ProtoMessageBase<AskAboutClubsDialog> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValueAttribute(0)]
    public  ulong  SimId { get; set; }

    /// <summary>
    /// Packed repeated ulong ids. The array is null on a new instance, so an unset list must be
    /// handled as null, not as empty.
    /// </summary>
    [pbd::ProtoMember(2, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Repeated, PackMode=pbd::ProtoPackMode.Packed)]
    public  ulong[]  ClubIds { get; set; }

    [pbd::ProtoMember(3, pbd::ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValueAttribute(false)]
    public  bool  ShowOrgs { get; set; }

    #endregion

  }

  /// <summary>
  /// Represents an individual members data
  /// </summary>
  public class PartyMember : pbd::ProtoMessageBase<PartyMember> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  SimId { get; set; }

    /// <summary>
    /// Packed list of further sim ids attached to this member, next to the required SimId in field
    /// 1.
    /// </summary>
    [pbd::ProtoMember(2, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Repeated, PackMode=pbd::ProtoPackMode.Packed)]
    public  ulong[]  BrbSimIds { get; set; }
    #endregion

  }

  public class PartyCreate : pbd::ProtoMessageBase<PartyCreate> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Required)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.OperationList  OperationList { get; set; }

    #endregion

  }

  public class PartyUpdate : pbd::ProtoMessageBase<PartyUpdate> {

    #region Properties
    /// <summary>
    /// Repeated PartyMember messages, each carrying its own required SimId and optional packed id
    /// list.
    /// </summary>
    [pbd::ProtoMember(1, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Repeated)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.PartyMember[]  PartyMembers { get; set; }
    #endregion

  }

  /// <summary>
  /// Operation that tells client the current turn for a group of sims
  /// </summary>
  public class PartyTurnUpdate : pbd::ProtoMessageBase<PartyTurnUpdate> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Repeated, PackMode=pbd::ProtoPackMode.Packed)]
    public  ulong[]  ActiveSimIds { get; set; }
    #endregion

  }

  /// <summary>
  /// Kickout a player from the party.
  /// </summary>
  public class PartyKickout : pbd::ProtoMessageBase<PartyKickout> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  InitiatorSimId { get; set; }

    [pbd::ProtoMember(2, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  ReceiverSimId { get; set; }
    #endregion

  }

  public class SimInfoCreate : pbd::ProtoMessageBase<SimInfoCreate> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Required)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.OperationList  OperationList { get; set; }

    #endregion

  }

  public class ClientCreate : pbd::ProtoMessageBase<ClientCreate> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Required)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.OperationList  OperationList { get; set; }

    [pbd::ProtoMember(2, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  AccountId { get; set; }

    [pbd::ProtoMember(3, pbd::ValueTypes.UInt64, Kind=pbd::LabelKinds.Required)]
    public  ulong  HouseholdId { get; set; }

    /// <summary>
    /// The only required bool in this file; the other bools (VisibleToAutomation, NotifyOnLoad,
    /// ShowOrgs) are optional, with declared defaults.
    /// </summary>
    [pbd::ProtoMember(4, pbd::ValueTypes.Bool, Kind=pbd::LabelKinds.Required)]
    public  bool  IsActive { get; set; }

    #endregion

  }

    public class SetOwnerID : pbd::ProtoMessageBase<SetOwnerID> {
        
        #region Properties
        /// <summary>
        /// A single optional HouseholdId at field 1, written as Fixed64 and defaulting to 0.
        /// ClientCreate declares a HouseholdId as a required variable-length UInt64 instead, so the
        /// two fields are encoded differently.
        /// </summary>
        [pbd::ProtoMember(1, pbd::ValueTypes.Fixed64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public  ulong  HouseholdId { get; set; }
        
        #endregion
        
    }
    #endregion
}
#endregion Designer generated code
