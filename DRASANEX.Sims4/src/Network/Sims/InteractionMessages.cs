/*
 * Defines the interaction-queue messages as plain data classes, with no logic of their own. Each
 * property is bound to a numbered protobuf field through ProtoMemberAttribute, and the ProtoBuffer
 * serializer reads those attributes to encode and decode each class. The messages nest:
 * InteractionsAdd and InteractionsUpdate carry Interaction records for one SimId, and
 * InteractionQueueViewAdd wraps an InteractionsAdd with InteractionMixerOptionsAdd groups.
 * InteractionMixerOptionCommands carries mixer adds and updates together. The field number, not
 * the property name or its position in the class, identifies a field on the wire. Renaming a
 * property therefore leaves the bytes unchanged, but changing a number breaks every encoder or
 * decoder that still uses the old one.
 */
namespace DRASANEX.Sims4.Network.Sims {
  using global::System;
  using global::System.Collections.Generic;
  using scg = global::System.Collections.Generic;

  /// <summary>
  /// Describes a single interaction. InteractionsAdd, InteractionsUpdate and InteractionReplace all
  /// embed it, so a field added here appears in all three messages.
  /// </summary>
  public class Interaction : ProtoBuffer.Serialization.ProtoMessageBase<Interaction> {
    /// <summary>
    /// Fields 1, 2, 4 and 5 are the only Required fields in this class; every other field is
    /// repeated or carries a DefaultValue attribute. UInt64 is encoded as a varint, so an id of 5
    /// costs one byte and an id of 300 costs two.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong InteractionId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong InsertAfterId { get; set; }
    
    /// <summary>
    /// A nested message is written length-delimited inside this one, and the null default stands
    /// for the field being absent.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.UI.IconInfo IconInfo { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Bool, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public bool Canceled { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.Bool, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public bool Cancelable { get; set; }
    
    /// <summary>
    /// Field numbers here are not contiguous (7 follows 5, and 12 follows 9). Protobuf only
    /// requires each number to be unique within the message, so a new field must take a number that
    /// no property here already uses.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool IsPending { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public uint Priority { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(9, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool IsGuaranteed { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(12, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool Visible { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(13, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong SuperId { get; set; }
    
    /// <summary>
    /// The default 0 corresponds to InteractionVisualType.Simple, so an unset visual type reads as
    /// Simple.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(14, ProtoBuffer.Serialization.ValueTypes.Enum)]
    [global::System.ComponentModel.DefaultValue(0)]
    public Interaction.InteractionVisualType VisualType { get; set; }
    
    /// <summary>
    /// Fixed64 always writes exactly 8 bytes, while a varint holding a 64-bit id with its high bits
    /// set takes up to 10. Because fixed64 and varint are different wire types, the decoder must
    /// agree on Fixed64 for this field.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(15, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong InitiatingId { get; set; }
    
    /// <summary>
    /// Packed means every element goes into one length-delimited record instead of one record per
    /// element. With Fixed64 elements, three ids give a 24-byte payload plus one tag and one length
    /// prefix.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(16, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public ulong[] InteractionsToBeCanceled { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(23, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong SkillId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(26, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool IsPrimary { get; set; }
    
    /// <summary>
    /// PipelineProgress and QueueUiState use enum types declared elsewhere. Both default to 0,
    /// whichever member that is in those enums.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(29, ProtoBuffer.Serialization.ValueTypes.Enum)]
    [global::System.ComponentModel.DefaultValue(0)]
    public IQ_PipelineStage PipelineProgress { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(30, ProtoBuffer.Serialization.ValueTypes.Enum)]
    [global::System.ComponentModel.DefaultValue(0)]
    public IQ_UI_State QueueUiState { get; set; }
    
    /// <summary>
    /// TargetManagerObjectId is a single optional nested message. ParticipantManagerObjectIds below
    /// is a repeated message and is not packed, because protobuf packs only scalar types; each
    /// participant becomes its own field-33 record.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(32, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.Consts.ManagerObjectId TargetManagerObjectId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(33, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public global::DRASANEX.Sims4.Network.Consts.ManagerObjectId[] ParticipantManagerObjectIds { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(34, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong StcBitId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(35, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.UI.IconInfo SuperIconInfo { get; set; }
    
    /// <summary>
    /// MoodList is encoded like InteractionsToBeCanceled: packed fixed64, at 8 bytes per entry
    /// inside one record.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(36, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public ulong[] MoodList { get; set; }
    
    /// <summary>
    /// These integers are what travels on the wire, so renumbering a member changes how every
    /// existing encoded value decodes.
    /// </summary>
    public enum InteractionVisualType {
      Simple = 0,
      Parent = 1,
      Mixer = 2,
      Posture = 3,
    }
  
  }
  
  /// <summary>
  /// Batches Interaction records for one SimId. Each array element is written as a separate field-2
  /// record, and a decoder concatenates those records back into the array.
  /// </summary>
  public class InteractionsAdd : ProtoBuffer.Serialization.ProtoMessageBase<InteractionsAdd> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public Interaction[] Interactions { get; set; }
  }
  
  /// <summary>
  /// Uses the same field numbers and types as InteractionsAdd, so the bytes of one decode cleanly
  /// as the other. Only the message type the receiver chooses tells an add from an update.
  /// </summary>
  public class InteractionsUpdate : ProtoBuffer.Serialization.ProtoMessageBase<InteractionsUpdate> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public Interaction[] Interactions { get; set; }
  }
  
  /// <summary>
  /// Describes one mixer option, keyed by a 32-bit MixerId. Unlike Interaction, this class makes
  /// IconInfo Required, and State uses MixerStateTypes from elsewhere.
  /// </summary>
  public class InteractionMixerOptionAdd : ProtoBuffer.Serialization.ProtoMessageBase<InteractionMixerOptionAdd> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint MixerId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public global::DRASANEX.Sims4.Network.UI.IconInfo IconInfo { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Enum, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public MixerStateTypes State { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong InteractionId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong AutonomyPick { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong SkillId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(12, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong MixerTarget { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(13, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool TargetIsSocialGroup { get; set; }
    
    /// <summary>
    /// InsertAfterId is UInt32 here but ulong in Interaction, so a value copied across must be
    /// below 4,294,967,296. An unchecked cast keeps only the low 32 bits, which turns 4,294,967,297
    /// into 1.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(14, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public uint InsertAfterId { get; set; }
    
    /// <summary>
    /// Float is encoded as a 4-byte fixed32 whatever its value. No range is enforced here, so any
    /// float, including negatives, round-trips unchanged.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(16, ProtoBuffer.Serialization.ValueTypes.Float)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public float SuccessChance { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(18, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong AffordanceId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(19, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.Localization.LocalizedString DisplayNameMultiTarget { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(20, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool TargetIsGroup { get; set; }
  }
  
  /// <summary>
  /// Groups mixer options under one InteractionId and ServerReferenceId.
  /// InteractionMixerOptionCommands and InteractionMixerOptionsClear carry the same InteractionId
  /// and ServerReferenceId pair.
  /// </summary>
  public class InteractionMixerOptionsAdd : ProtoBuffer.Serialization.ProtoMessageBase<InteractionMixerOptionsAdd> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong InteractionId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint ServerReferenceId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public InteractionMixerOptionAdd[] MixerOption { get; set; }
  }
  
  /// <summary>
  /// Unlike InteractionMixerOptionsAdd, this class has no ServerReferenceId. Its entries are
  /// identified only through their MixerId.
  /// </summary>
  public class InteractionMixerOptionsUpdate : ProtoBuffer.Serialization.ProtoMessageBase<InteractionMixerOptionsUpdate> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong InteractionId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public InteractionMixerOptionUpdate[] MixerOption { get; set; }
  }
  
  /// <summary>
  /// Shares several property names with InteractionMixerOptionAdd but under different numbers:
  /// MixerTarget is 6 here and 12 there, and SuccessChance is 8 here and 16 there. The two classes
  /// are not wire-compatible, so converting between them means copying property by property.
  /// </summary>
  public class InteractionMixerOptionUpdate : ProtoBuffer.Serialization.ProtoMessageBase<InteractionMixerOptionUpdate> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint MixerId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Enum, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public MixerStateTypes State { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong InteractionId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong MixerTarget { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool TargetIsSocialGroup { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.Float)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public float SuccessChance { get; set; }
  }
  
  /// <summary>
  /// Carries adds and updates in one message under fields 4 and 6, with field 5 unused. Fields 1 to
  /// 3 match InteractionMixerOptionsClear in both number and type, so they encode identically in
  /// the two messages.
  /// </summary>
  public class InteractionMixerOptionCommands : ProtoBuffer.Serialization.ProtoMessageBase<InteractionMixerOptionCommands> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong InteractionId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint ServerReferenceId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public InteractionMixerOptionAdd[] MixerAdds { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public InteractionMixerOptionUpdate[] MixerUpdates { get; set; }
  }
  
  /// <summary>
  /// Holds only the three keys (SimId, InteractionId, ServerReferenceId), with no option data.
  /// </summary>
  public class InteractionMixerOptionsClear : ProtoBuffer.Serialization.ProtoMessageBase<InteractionMixerOptionsClear> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong InteractionId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public uint ServerReferenceId { get; set; }
  }
  
  /// <summary>
  /// SimId is Fixed64 here, while most messages in this file encode SimId as a UInt64 varint. The
  /// same id value therefore produces different bytes, and the decoder must expect fixed64 for
  /// field 1.
  /// </summary>
  public class InteractionMixerLock : ProtoBuffer.Serialization.ProtoMessageBase<InteractionMixerLock> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
  }
  
  /// <summary>
  /// MixerId is a 64-bit varint here but UInt32 in the mixer option classes. A value taken from
  /// this message fits those fields only if it is below 4,294,967,296.
  /// </summary>
  public class InteractionQuickTimeMixerUpdate : ProtoBuffer.Serialization.ProtoMessageBase<InteractionQuickTimeMixerUpdate> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong MixerId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong ObjectId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public uint ServerReferenceId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.Localization.LocalizedString DisplayName { get; set; }
  }
  
  /// <summary>
  /// Embeds a complete InteractionsAdd as a Required nested message, followed by any number of
  /// mixer option groups.
  /// </summary>
  public class InteractionQueueViewAdd : ProtoBuffer.Serialization.ProtoMessageBase<InteractionQueueViewAdd> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public InteractionsAdd Interactions { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
    public InteractionMixerOptionsAdd[] MixerOptions { get; set; }
  }
  
  /// <summary>
  /// InteractionIds is a packed varint list, so ids 1 and 300 fit in a 3-byte payload: one byte for
  /// 1 and two for 300.
  /// </summary>
  public class InteractionsRemove : ProtoBuffer.Serialization.ProtoMessageBase<InteractionsRemove> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public ulong[] InteractionIds { get; set; }
  }
  
  /// <summary>
  /// Carries nothing but the SimId, so the message has no per-interaction data.
  /// </summary>
  public class InteractionsRemoveAll : ProtoBuffer.Serialization.ProtoMessageBase<InteractionsRemoveAll> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
  }
  
  /// <summary>
  /// Pairs the id being replaced with a complete new Interaction. All three fields are Required, so
  /// NewInteraction is a full nested message, not a partial update.
  /// </summary>
  public class InteractionReplace : ProtoBuffer.Serialization.ProtoMessageBase<InteractionReplace> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong OldInteractionId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public Interaction NewInteraction { get; set; }
  }
  
  /// <summary>
  /// Result is Required. Because Neutral is 0, a Result that is never assigned encodes as Neutral.
  /// </summary>
  public class InteractionOutcome : ProtoBuffer.Serialization.ProtoMessageBase<InteractionOutcome> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Enum, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public InteractionOutcome.InteractionOutcomeResult Result { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.Localization.LocalizedString DisplayMessage { get; set; }
    
    /// <summary>
    /// These integers are the wire values. Decoding maps 0, 1 and 2 to Neutral, Negative and
    /// Positive.
    /// </summary>
    public enum InteractionOutcomeResult {
      Neutral = 0,
      Negative = 1,
      Positive = 2,
    }
  
  }
  
  /// <summary>
  /// InteractionStart and InteractionEnd have identical layouts, so their bytes are
  /// interchangeable. The chosen message type alone gives them meaning.
  /// </summary>
  public class InteractionStart : ProtoBuffer.Serialization.ProtoMessageBase<InteractionStart> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
  }
  
  public class InteractionEnd : ProtoBuffer.Serialization.ProtoMessageBase<InteractionEnd> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
  }
  
  /// <summary>
  /// SimIds is a packed repeated varint list, and SocialGroup is a single Required id. The order of
  /// properties in the class does not matter, because fields are written by number.
  /// </summary>
  public class InteractionTurnStart : ProtoBuffer.Serialization.ProtoMessageBase<InteractionTurnStart> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public ulong[] SimIds { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SocialGroup { get; set; }
  }
  
  /// <summary>
  /// Type is Required, and the crafting-related fields 4 to 7 are optional with zero or null
  /// defaults.
  /// </summary>
  public class InteractionLiabilityUpdate : ProtoBuffer.Serialization.ProtoMessageBase<InteractionLiabilityUpdate> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Enum, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public InteractionLiabilityUpdate.LiabilityType Type { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong SimId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Bool, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool LiabiltyRelease { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong SkillId { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public uint SkillPoints { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.Localization.LocalizedString CraftingItemName { get; set; }
    
    /// <summary>
    /// CraftingQuality is a signed Int32 varint. Protobuf sign-extends negative values to 64 bits,
    /// so -1 costs 10 bytes while 1 costs one.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.Int32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public int CraftingQuality { get; set; }
    
    /// <summary>
    /// LiabilityType has no member with value 0, yet a new instance holds the enum's default of 0.
    /// Type should be assigned explicitly before encoding.
    /// </summary>
    public enum LiabilityType {
      CraftingQuality = 1,
    }
  
  }
  
  /// <summary>
  /// Wraps an InteractionLiabilityUpdate as CoreData and repeats CraftingItemName and
  /// CraftingQuality under its own numbers 2 and 3. CraftingQuality is uint here but int inside
  /// CoreData, so an unchecked copy turns -1 into 4,294,967,295.
  /// </summary>
  public class CraftingLiabilityUpdate : ProtoBuffer.Serialization.ProtoMessageBase<CraftingLiabilityUpdate> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public InteractionLiabilityUpdate CoreData { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.Localization.LocalizedString CraftingItemName { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public uint CraftingQuality { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.Localization.LocalizedString PhaseName { get; set; }
    
    /// <summary>
    /// PhaseIndex, TotalPhases, TurnIndex and TotalTurns are independent unsigned fields. Nothing
    /// here checks that an index stays below its total.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMemberAttribute(5, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public uint PhaseIndex { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(6, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public uint TotalPhases { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(7, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public uint TurnIndex { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(8, ProtoBuffer.Serialization.ValueTypes.UInt32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public uint TotalTurns { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(9, ProtoBuffer.Serialization.ValueTypes.Int32)]
    [global::System.ComponentModel.DefaultValue(0)]
    public int QualityStatisticValue { get; set; }
  }
  
  /// <summary>
  /// Both fields are Required 64-bit varints, and the message has nothing else.
  /// </summary>
  public class RequestNumberMessage : ProtoBuffer.Serialization.ProtoMessageBase<RequestNumberMessage> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong Request { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
    public ulong ZoneId { get; set; }
  }
  
  /// <summary>
  /// Every field here is optional. Location and Position are separate nested Vector3 messages, each
  /// null when absent, so either one, both or neither can be sent alongside Id and FollowMode.
  /// </summary>
  public class FocusCameraEvent : ProtoBuffer.Serialization.ProtoMessageBase<FocusCameraEvent> {
    [ProtoBuffer.Serialization.ProtoMemberAttribute(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [global::System.ComponentModel.DefaultValue(0)]
    public ulong Id { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(2, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.Math.Vector3 Location { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(3, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool FollowMode { get; set; }
    
    [ProtoBuffer.Serialization.ProtoMemberAttribute(4, ProtoBuffer.Serialization.ValueTypes.Message)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::DRASANEX.Sims4.Network.Math.Vector3 Position { get; set; }
  }
  
}
