/*
 * Protobuf message that summarises a lot blueprint for exchange: venue type and its string key,
 * footprint, price, bedroom and bathroom counts, lot traits, template id, tile count and an
 * optional nested university housing configuration. Each property is bound to a fixed wire tag
 * through ProtoMember. The constructor seeds two fields so that a new instance agrees with their
 * declared defaults.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Venue;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Exchange
{
    public class TrayBlueprintMetadata : ProtoMessageBase<TrayBlueprintMetadata>
    {
        /// <summary>
        /// DefaultValueAttribute only records a default and never assigns it, so NumThumbnails is
        /// set to 1 and GroundFloorIndex to 2 here to match the attributes on tags 9 and 12; the
        /// other attributed fields already start at the zero or null they declare.
        /// </summary>
        public TrayBlueprintMetadata()
        {
            NumThumbnails = 1;
            GroundFloorIndex = 2;
        }

        [DefaultValue(0), ProtoMember(1, ValueTypes.UInt64)]
        public ulong VenueType { get; set; }

        [DefaultValue(0), ProtoMember(2, ValueTypes.UInt32)]
        public uint SizeX { get; set; }

        [DefaultValue(0), ProtoMember(3, ValueTypes.UInt32)]
        public uint SizeZ { get; set; }

        [DefaultValue(0), ProtoMember(4, ValueTypes.UInt32)]
        public uint PriceLevel { get; set; }

        [DefaultValue(0), ProtoMember(5, ValueTypes.UInt32)]
        public uint PriceValue { get; set; }

        [DefaultValue(0), ProtoMember(6, ValueTypes.UInt32)]
        public uint NumBedrooms { get; set; }

        [DefaultValue(0), ProtoMember(7, ValueTypes.UInt32)]
        public uint NumBathrooms { get; set; }

        [DefaultValue(0), ProtoMember(8, ValueTypes.UInt32)]
        public uint ArchitectureValue { get; set; }

        [DefaultValue(1L), ProtoMember(9, ValueTypes.UInt32)]
        public uint NumThumbnails { get; set; }

        [DefaultValue(0L), ProtoMember(10, ValueTypes.UInt32)]
        public uint FrontSide { get; set; }

        [DefaultValue(0), ProtoMember(11, ValueTypes.UInt32)]
        public uint VenueTypeStringkey { get; set; }

        [DefaultValue(2L), ProtoMember(12, ValueTypes.UInt32)]
        public uint GroundFloorIndex { get; set; }

        /// <summary>
        /// Packed means all keys go out as varints inside one length-delimited field rather than as
        /// one tagged entry each.
        /// </summary>
        [ProtoMember(13, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public uint[] OptionalRuleSatisfiedStringkeys { get; set; }

        /// <summary>
        /// Fixed64 writes every trait as eight bytes whatever its value, unlike the varint ulongs
        /// elsewhere in this message, so the peer must decode it the same way.
        /// </summary>
        [ProtoMember(14, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] LotTraits { get; set; }

        [DefaultValue(0), ProtoMember(15, ValueTypes.UInt32)]
        public uint BuildingType { get; set; }

        [DefaultValue(0), ProtoMember(16, ValueTypes.UInt64)]
        public ulong LotTemplateId { get; set; }

        [DefaultValue((string)null), ProtoMember(17, ValueTypes.Message)]
        public UniversityHousingConfiguration UniversityHousingConfiguration { get; set; }
        
        [DefaultValue(0), ProtoMember(18, ValueTypes.UInt32)]
        public uint TileCount { get; set; }
    }
}
