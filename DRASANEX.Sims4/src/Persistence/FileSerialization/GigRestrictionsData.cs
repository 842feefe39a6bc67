/*
 * Stores per-zone limits: whether levels are restricted, a level limit, and a tile limit.
 */
#pragma warning disable 1591
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.FileSerialization
{
    public class GigRestrictionsData : ProtoMessageBase<GigRestrictionsData>
    {
        /// <summary>
        /// Setting TileLimit to -1 keeps a new instance equal to the DefaultValue(-1) declared on
        /// the property; without this line a new object would start at 0, which differs from that
        /// declared default.
        /// </summary>
        public GigRestrictionsData()
        {
            TileLimit = -1;
        }

        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Optional)]
        public ulong ZoneId
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Bool, Kind = LabelKinds.Optional)]
        public bool LevelRestricted
        {
            get;
            set;
        }
        
        [ProtoMember(3, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int LevelLimit
        {
            get;
            set;
        }
        
        [ProtoMember(4, ValueTypes.Int32)]
        [DefaultValue(-1)]
        public int TileLimit
        {
            get;
            set;
        }
    }
}
