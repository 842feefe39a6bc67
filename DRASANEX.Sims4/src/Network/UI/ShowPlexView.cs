/*
 * Message that opens the plex view for an actor sim. Its four fields use the same numbers and
 * types as the first four of ShowMapView, without the mode, vacation and venue fields.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class ShowPlexView : ProtoMessageBase<ShowPlexView>
    {
        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong ActorSimId { get; set; }

        [ProtoMember(2, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public ulong[] LotIdsForTravel { get; set; }

        [ProtoMember(3, ValueTypes.UInt32), DefaultValue(0)]
        public uint DialogId { get; set; }

        [ProtoMember(4, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public ulong[] TravelingSimIds { get; set; }
    }
}
