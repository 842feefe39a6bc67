/*
 * Holds a room blueprint's tray summary as protobuf fields 1 to 7: room type, a SizeX by SizeZ
 * footprint, height, price value and level, and a room-type string key, all expandable in property
 * grids.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Sims4.UserData.Network.Exchange
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TrayRoomBluePrintMetadata
    {
        [ProtoMember(1)]
        public RoomType RoomType { get; set; }

        [ProtoMember(2)]
        public uint SizeX { get; set; }

        [ProtoMember(3)]
        public uint SizeZ { get; set; }

        [ProtoMember(4)]
        public uint PriceValue { get; set; }

        [ProtoMember(5)]
        public uint Height { get; set; }

        [ProtoMember(6)]
        public uint PriceLevel { get; set; }

        [ProtoMember(7)]
        public uint RoomTypeStringkey { get; set; }
    }
}
