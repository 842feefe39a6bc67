/*
 * Records a per-zone snapshot of tracked content: tag counts, a tile count, packed block ids,
 * object id/definition pairs, and a minimum and a maximum level. SaveGameData keeps two arrays of
 * this type, one for start tracking and one for end tracking.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public class GigObjectsTrackingData : ProtoMessageBase<GigObjectsTrackingData>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Optional)]
        public ulong ZoneId
        {
            get;
            set;
        }

        /// <summary>
        /// Field numbers skip from 1 to 3, so a new property added here must take a number this
        /// message does not already use.
        /// </summary>
        [ProtoMember(3, ValueTypes.Object, Kind = LabelKinds.Array)]
        public GigTagCount[] TagCounts
        {
            get;
            set;
        }

        [ProtoMember(4, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int TileCount 
        {
            get;
            set;
        }

        [ProtoMember(5, ValueTypes.UInt32, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
        public uint[] BlockIds 
        {
            get;
            set;
        }
        
        [ProtoMember(6, ValueTypes.Object, Kind = LabelKinds.Array)]
        public GigObjectInfo[] Objects
        {
            get;
            set;
        }        

        [ProtoMember(7, ValueTypes.Int32, Kind = LabelKinds.Optional)]
        public int MaxLevel
        {
            get;
            set;
        }
        
        [ProtoMember(8, ValueTypes.Int32, Kind = LabelKinds.Optional)]
        public int MinLevel
        {
            get;
            set;
        }
    }
}
