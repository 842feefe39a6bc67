/*
 * Defines the protobuf metadata record that ExchangeEnvelope and ExchangeSocialEnvelope both
 * embed: ids, name and description, creator and modifier details, counters, packed id lists, and a
 * nested SpecificData message holding household, blueprint or room metadata along with flags and
 * versions. Fields are identified only by their ProtoMember numbers, so the C# declaration order
 * carries no meaning on the wire. The nested ExtraThumbnailInfo and TrayMetadataVersion types are
 * used here by SpecificData.
 */
using DRASANEX.Sims4.Network.Consts;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
using System.IO;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class TrayMetadata : ProtoMessageBase<TrayMetadata>
  {
    /// <summary>
    /// Sets both platform fields to Unknown, so a new record starts with the values their
    /// DefaultValue attributes declare.
    /// </summary>
    public TrayMetadata()
    {
      this.CreatorPlatform = ExchangeItemPlatform.Unknown;
      this.ModifierPlatform = ExchangeItemPlatform.Unknown;
    }

    /// <summary>
    /// Builds a record from serialized bytes: the platform defaults are set first and the stream is
    /// read second, so values read from the stream replace them; reversing these two steps would
    /// discard what was read.
    /// </summary>
    public TrayMetadata(Stream stream)
    {
      this.CreatorPlatform = ExchangeItemPlatform.Unknown;
      this.ModifierPlatform = ExchangeItemPlatform.Unknown;
      this.Deserialize(stream);
    }

    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong Id { get; set; }

    [ProtoMember(2, ValueTypes.Enum)]
    [DefaultValue(default (int))]
    public ExchangeItemTypes Type { get; set; }

    [ProtoMember(3, ValueTypes.Bytes)]
    [DefaultValue(null)]
    public byte[] RemoteId { get; set; }

    [ProtoMember(4, ValueTypes.String)]
    [DefaultValue(null)]
    public string Name { get; set; }

    [ProtoMember(5, ValueTypes.String)]
    [DefaultValue(null)]
    public string Description { get; set; }

    [DefaultValue(default (int))]
    [ProtoMember(6, ValueTypes.UInt64)]
    public ulong CreatorId { get; set; }

    [DefaultValue(null)]
    [ProtoMember(7, ValueTypes.String)]
    public string CreatorName { get; set; }

    [ProtoMember(8, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong Favorites { get; set; }

    [ProtoMember(9, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong Downloads { get; set; }

    /// <summary>
    /// Null when absent, so code reading BpMetadata, HhMetadata or RoMetadata through this property
    /// has to check for null first.
    /// </summary>
    [ProtoMember(10, ValueTypes.Object)]
    [DefaultValue(null)]
    public TrayMetadata.SpecificData Metadata { get; set; }

    [ProtoMember(11, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong ItemTimestamp { get; set; }

    /// <summary>
    /// Packed repeated field, written as one length-delimited block rather than one tag per value;
    /// no constructor sets it, so the array starts null.
    /// </summary>
    [ProtoMember(12, ValueTypes.UInt64, Kind=LabelKinds.List, PackMode=ProtoPackMode.Packed)]
    public ulong[] MtxIds { get; set; }

    [ProtoMember(13, ValueTypes.Bytes)]
    [DefaultValue(null)]
    public byte[] CreatorUuid { get; set; }

    [ProtoMember(14, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong ModifierId { get; set; }

    [DefaultValue(null)]
    [ProtoMember(15, ValueTypes.String)]
    public string ModifierName { get; set; }

    /// <summary>
    /// Another packed uint list with no default, null after construction.
    /// </summary>
    [ProtoMember(16, ValueTypes.UInt32, Kind=LabelKinds.List, PackMode=ProtoPackMode.Packed)]
    public uint[] MetaInfo { get; set; }

    [ProtoMember(17, ValueTypes.Int32)]
    [DefaultValue(default (int))]
    public int VerifyCode { get; set; }

    /// <summary>
    /// Tags jump from 17 to 20 here and from 21 to 25 below; 18, 19 and 22 to 24 have no property
    /// in this class.
    /// </summary>
    [ProtoMember(20, ValueTypes.UInt32)]
    [DefaultValue(default (int))]
    public uint CustomImageCount { get; set; }

    [ProtoMember(21, ValueTypes.UInt32)]
    [DefaultValue(default (int))]
    public uint MannequinCount { get; set; }

    [ProtoMember(25, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong IndexedCounter { get; set; }

    /// <summary>
    /// Creator and modifier platform details come as three fields each: enum, id and name, with
    /// tags 26, 28 and 29 for the creator and 27, 30 and 31 for the modifier.
    /// </summary>
    [DefaultValue(ExchangeItemPlatform.Unknown)]
    [ProtoMember(26, ValueTypes.Enum)]
    public ExchangeItemPlatform CreatorPlatform { get; set; }

    [ProtoMember(27, ValueTypes.Enum)]
    [DefaultValue(ExchangeItemPlatform.Unknown)]
    public ExchangeItemPlatform ModifierPlatform { get; set; }

    [ProtoMember(28, ValueTypes.UInt64)]
    [DefaultValue(default (int))]
    public ulong CreatorPlatformId { get; set; }

    [DefaultValue(null)]
    [ProtoMember(29, ValueTypes.String)]
    public string CreatorPlatformName { get; set; }

    [DefaultValue(default (int))]
    [ProtoMember(30, ValueTypes.UInt64)]
    public ulong ModifierPlatformId { get; set; }

    [DefaultValue(null)]
    [ProtoMember(31, ValueTypes.String)]
    public string ModifierPlatformName { get; set; }

    /// <summary>
    /// Names 0 as V000 and 8200 as CurrentVersion; SpecificData's constructor starts its
    /// VersionOBSOLETE field at V000.
    /// </summary>
    public enum TrayMetadataVersion : int
    {
      V000 = 0,
      CurrentVersion = 8200,
    }

    /// <summary>
    /// Small message holding one packed uint list, carried in SpecificData as Xti; the array is
    /// null until set.
    /// </summary>
    public class ExtraThumbnailInfo : ProtoMessageBase<TrayMetadata.ExtraThumbnailInfo>
    {
      [ProtoMember(1, ValueTypes.UInt32, Kind=LabelKinds.List, PackMode=ProtoPackMode.Packed)]
      public uint[] ThumbnailInfo { get; set; }
    }

    /// <summary>
    /// Type-specific part of the metadata, with separate nullable slots for blueprint, household
    /// and room blueprint metadata and nothing here forcing only one of them to be set, plus
    /// content and moderation flags, two SKU ids, platform persona ids, patch changelist numbers
    /// and two version fields.
    /// </summary>
    public class SpecificData : ProtoMessageBase<TrayMetadata.SpecificData>
    {
      /// <summary>
      /// Sets the platform enums to Unknown and the legacy version to V000, matching each field's
      /// DefaultValue attribute.
      /// </summary>
      public SpecificData()
      {
        this.SdCreatorPlatform = ExchangeItemPlatform.Unknown;
        this.SdModifierPlatform = ExchangeItemPlatform.Unknown;
        this.VersionOBSOLETE = TrayMetadata.TrayMetadataVersion.V000;
      }

      [ProtoMember(1, ValueTypes.Object)]
      [DefaultValue(null)]
      public TrayBlueprintMetadata BpMetadata { get; set; }

      [ProtoMember(2, ValueTypes.Object)]
      [DefaultValue(null)]
      public TrayHouseholdMetadata HhMetadata { get; set; }

      /// <summary>
      /// RoMetadata has tag 7 although it is declared third; tags 3 to 6 belong to the properties
      /// below, and only the number matters for encoding.
      /// </summary>
      [ProtoMember(7, ValueTypes.Object)]
      [DefaultValue(null)]
      public TrayRoomBlueprintMetadata RoMetadata { get; set; }

      [ProtoMember(3, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool IsHidden { get; set; }

      [ProtoMember(4, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool IsDownloadtemp { get; set; }

      [ProtoMember(5, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool IsModdedContent { get; set; }

      [ProtoMember(6, ValueTypes.Object)]
      [DefaultValue(null)]
      public TrayMetadata.ExtraThumbnailInfo Xti { get; set; }

      [ProtoMember(8, ValueTypes.String)]
      [DefaultValue(null)]
      public string DescriptionHashtags { get; set; }

      [ProtoMember(9, ValueTypes.UInt64)]
      [DefaultValue(default (int))]
      public ulong LanguageId { get; set; }

      [ProtoMember(10, ValueTypes.UInt64)]
      [DefaultValue(default (int))]
      public ulong SkuId { get; set; }

      [ProtoMember(11, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool IsLorroliaContent { get; set; }

      [ProtoMember(12, ValueTypes.UInt32)]
      [DefaultValue(default (int))]
      public uint Payloadsize { get; set; }

      [ProtoMember(13, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool WasReported { get; set; }

      [ProtoMember(14, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool WasReviewedAndCleared { get; set; }

      [ProtoMember(15, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool IsImageModdedContent { get; set; }

      [ProtoMember(16, ValueTypes.Enum)]
      [DefaultValue(ExchangeItemPlatform.Unknown)]
      public ExchangeItemPlatform SdCreatorPlatform { get; set; }

      [DefaultValue(ExchangeItemPlatform.Unknown)]
      [ProtoMember(17, ValueTypes.Enum)]
      public ExchangeItemPlatform SdModifierPlatform { get; set; }

      [ProtoMember(18, ValueTypes.UInt64)]
      [DefaultValue(default (long))]
      public ulong SdCreatorPlatformPersonaId { get; set; }

      [DefaultValue(default (long))]
      [ProtoMember(19, ValueTypes.UInt64)]
      public ulong SdModifierPlatformPersonaId { get; set; }

      [ProtoMember(20, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool IsCgItem { get; set; }

      [ProtoMember(21, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool IsCgInterested { get; set; }

      [DefaultValue(null)]
      [ProtoMember(22, ValueTypes.String)]
      public string CgName { get; set; }

      [ProtoMember(23, ValueTypes.UInt64)]
      [DefaultValue(default (int))]
      public ulong Sku2Id { get; set; }

      /// <summary>
      /// Packed uint list with no default, null until assigned.
      /// </summary>
      [ProtoMember(24, ValueTypes.UInt32, Kind=LabelKinds.List, PackMode=ProtoPackMode.Packed)]
      public uint[] CdsPatchBaseChangelists { get; set; }

      [ProtoMember(25, ValueTypes.Bool)]
      [DefaultValue(default (bool))]
      public bool CdsContentPatchMounted { get; set; }

      /// <summary>
      /// Legacy enum version at tag 1000, marked Obsolete in favour of Version; both keep their own
      /// ProtoMember numbers, and nothing in this class copies one into the other, so reading one
      /// leaves the other untouched.
      /// </summary>
      [ProtoMember(1000, ValueTypes.Enum)]
      [Obsolete("Use 'Version' instead")]
      [DefaultValue(TrayMetadata.TrayMetadataVersion.V000)]
      public TrayMetadata.TrayMetadataVersion VersionOBSOLETE { get; set; }

      /// <summary>
      /// Plain uint at tag 1001 with a default of 0; it is not typed as TrayMetadataVersion, so any
      /// number can be stored, not only the two the enum names.
      /// </summary>
      [ProtoMember(1001, ValueTypes.UInt32)]
      [DefaultValue(default (long))]
      public uint Version { get; set; }
    }
  }
}
