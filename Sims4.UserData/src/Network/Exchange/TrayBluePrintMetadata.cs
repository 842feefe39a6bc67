/*
 * Holds a lot blueprint's tray summary as protobuf fields 1 to 13, shown as expandable objects in
 * property grids. The venue type is stored on the wire as a raw ulong and cast to VenueType by a
 * wrapper, and GroundFloorIndex clamps what it reads to at least 2.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Network.Exchange
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TrayBluePrintMetadata
    {
        /// <summary>
        /// protobuf-net reads and writes this raw field; the public VenueType property only casts
        /// to and from it.
        /// </summary>
        [ProtoMember(1)]
        private ulong venue_type_raw { get; set; }

        public VenueType VenueType
        {
            get { return ((VenueType)venue_type_raw); }
            set { venue_type_raw = (ulong)value; }
        }

        [ProtoMember(2)]
        public uint SizeX { get; set; }

        [ProtoMember(3)]
        public uint SizeZ { get; set; }

        [ProtoMember(4)]
        public uint PriceLevel { get; set; }

        [ProtoMember(5)]
        public uint PriceValue { get; set; }

        [ProtoMember(6)]
        public uint NumBedrooms { get; set; }

        [ProtoMember(7)]
        public uint NumBathrooms { get; set; }

        [ProtoMember(8)]
        public uint ArchitectureValue { get; set; }
        
        /// <summary>
        /// protobuf-net skips writing a value equal to DefaultValue, so 1 is omitted on write, and
        /// an absent field leaves the initializer's 1 in place on read.
        /// </summary>
        [ProtoMember(9), DefaultValue(1)]
        public uint NumThumbnails { get; set; } = 1;

        [ProtoMember(10), DefaultValue(0)]
        public uint FrontSide { get; set; }

        [ProtoMember(11)]
        public uint VenueTypeStringkey { get; set; }

        private uint ground_floor_index_internal = 0;

        [ProtoMember(12), DefaultValue(2)]
        public uint GroundFloorIndex
        {
            // Reads return max(stored, 2): a stored 0 or 1 reads as 2, and a stored 5 reads as 5;
            // because 2 is the DefaultValue, such clamped values are not written.
            get { return System.Math.Max(ground_floor_index_internal, 2u); }
            set { ground_floor_index_internal = value; }
        }

        /// <summary>
        /// IsPacked writes every key in one length-delimited field instead of one field per
        /// element.
        /// </summary>
        [ProtoMember(13, IsPacked = true)]
        public List<uint> OptionalRuleSatisfiedStringkeys { get; set; }
    }
}
