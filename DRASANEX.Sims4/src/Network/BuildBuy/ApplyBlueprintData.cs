/*
 * Describes a blueprint to apply as one message of twenty-two optional fields, none marked
 * required. It holds the raw blueprint bytes, furnishing and selling flags, zone and region ids, a
 * signed funds delta, lot size and room counts, and creator and modifier details. Lot trait ids,
 * an optional nested university housing configuration and a flag to keep the venue type complete
 * it.
 */
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.BuildBuy
{
  public class ApplyBlueprintData : ProtoBuffer.Serialization.ProtoMessageBase<ApplyBlueprintData>
  {
    /// <summary>
    /// BlueprintData is opaque bytes to this type, which does not parse it or limit its length.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.ByteArray)]
    [DefaultValue(null)]
    public byte[] BlueprintData { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool Furnished { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool SellOldFurniture { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong ZoneId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong BlueprintId { get; set; }

    /// <summary>
    /// DeltaFunds is signed 64-bit, so it can hold a negative change such as -5000 as well as a
    /// positive one.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Int64)]
    [DefaultValue(0)]
    public long DeltaFunds { get; set; }

    /// <summary>
    /// SizeX and SizeZ are signed ints under tags 7 and 8. Nothing here rejects zero or negative
    /// sizes.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.Int32)]
    [DefaultValue(0)]
    public int SizeX { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(8, ProtoBuffer.Serialization.ValueTypes.Int32)]
    [DefaultValue(0)]
    public int SizeZ { get; set; }

    /// <summary>
    /// Bedroom and bathroom counts are plain ints whose declared default of 0 matches the int
    /// default. In the property, an unset count therefore looks the same as zero.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(9, ProtoBuffer.Serialization.ValueTypes.Int32)]
    [DefaultValue(0)]
    public int BedroomCount { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(10, ProtoBuffer.Serialization.ValueTypes.Int32)]
    [DefaultValue(0)]
    public int BathroomCount { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(11, ProtoBuffer.Serialization.ValueTypes.Int32)]
    [DefaultValue(0)]
    public int FrontSide { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(12, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong RegionId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(13, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool AllowCustomTextures { get; set; }

    /// <summary>
    /// CreatorUuid is raw bytes while CreatorId is a 64-bit number. The two are independent fields,
    /// and nothing here keeps them consistent.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(14, ProtoBuffer.Serialization.ValueTypes.ByteArray)]
    [DefaultValue(null)]
    public byte[] CreatorUuid { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(15, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong CreatorId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(16, ProtoBuffer.Serialization.ValueTypes.String)]
    [DefaultValue(null)]
    public string CreatorName { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(17, ProtoBuffer.Serialization.ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong ModifierId { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(18, ProtoBuffer.Serialization.ValueTypes.String)]
    [DefaultValue(null)]
    public string ModifierName { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(19, ProtoBuffer.Serialization.ValueTypes.String)]
    [DefaultValue(null)]
    public string ZoneName { get; set; }

    /// <summary>
    /// LotTraits is packed, so all trait ids go out as one length-delimited tag-20 record.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(20, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
    public ulong[] LotTraits { get; set; }

    /// <summary>
    /// The nested configuration is an optional message with a null default, so the property is null
    /// until assigned.
    /// </summary>
    [ProtoBuffer.Serialization.ProtoMember(21, ProtoBuffer.Serialization.ValueTypes.Message)]
    [DefaultValue(null)]
    public DRASANEX.Sims4.Network.Venue.UniversityHousingConfiguration UniversityHousingConfiguration { get; set; }

    [ProtoBuffer.Serialization.ProtoMember(22, ProtoBuffer.Serialization.ValueTypes.Bool)]
    [DefaultValue(false)]
    public bool KeepVenueType { get; set; }
  }
}
