/*
 * Describes one outfit as a protobuf-net message: its id, category and index, its parts as an
 * IdList, a creation value, the body types it covers, uniform components and outfit flags as ulong
 * values, and a hair-match setting.
 */
using ProtoBuf;
using Sims4.UserData.S4Common;
using Sims4.UserData.Simulation;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.Outfits
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class OutfitData
    {
        [ProtoMember(1)]
        public ulong OutfitId { get; set; }
        [ProtoMember(2)]
        public OutfitCategory Category { get; set; }
        /// <summary>
        /// Tag 3 is unused, so the tags go 1, 2, 4; keep that gap rather than shifting later
        /// numbers.
        /// </summary>
        [ProtoMember(4)]
        public uint OutfitIndex { get; set; }
        [ProtoMember(5)]
        public IdList Parts { get; set; }
        [ProtoMember(6)]
        public ulong Created { get; set; }
        [ProtoMember(7)]
        public BodyTypesList BodyTypesList { get; set; }
        [ProtoMember(8)]
        public ulong UniformComponents { get; set; }
        [ProtoMember(9)]
        public bool MatchHairStyle { get; set; }
        [ProtoMember(10)]
        public ulong OutfitFlags { get; set; }
    }
}
