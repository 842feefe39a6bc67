/*
 * Protobuf message for one room blueprint: room type and its string key, X and Z footprint,
 * height, price value and price level, all optional varint uint32 fields that default to 0.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Exchange
{
    public class TrayRoomBlueprintMetadata : ProtoMessageBase<TrayRoomBlueprintMetadata>
    {
        [DefaultValue(0), ProtoMember(1, ValueTypes.UInt32)]
        public uint RoomType { get; set; }

        [DefaultValue(0), ProtoMember(2, ValueTypes.UInt32)]
        public uint SizeX { get; set; }

        [DefaultValue(0), ProtoMember(3, ValueTypes.UInt32)]
        public uint SizeZ { get; set; }

        /// <summary>
        /// PriceValue and PriceLevel sit at tags 4 and 6 here but at 5 and 4 in
        /// TrayBlueprintMetadata, and fields are matched by tag number, so each message keeps its
        /// own numbering.
        /// </summary>
        [DefaultValue(0), ProtoMember(4, ValueTypes.UInt32)]
        public uint PriceValue { get; set; }

        [DefaultValue(0), ProtoMember(5, ValueTypes.UInt32)]
        public uint Height { get; set; }

        [DefaultValue(0), ProtoMember(6, ValueTypes.UInt32)]
        public uint PriceLevel { get; set; }

        [DefaultValue(0), ProtoMember(7, ValueTypes.UInt32)]
        public uint RoomTypeStringkey { get; set; }
    }
}
