/*
 * Message that opens the map view for an actor sim. It names the lots that can be traveled to and
 * the traveling sims. For purchase mode it also carries the venue type to buy and the venue types
 * allowed.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class ShowMapView : ProtoMessageBase<ShowMapView>
    {
        /// <summary>
        /// Values 0 to 2 are sent as numbers, so member order is part of the wire format.
        /// </summary>
        public enum MapViewMode
        {
            Travel,
            Vacation,
            Purchase
        }

        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong ActorSimId { get; set; }

        [ProtoMember(2, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public ulong[] LotIdsForTravel { get; set; }

        [ProtoMember(3, ValueTypes.UInt32), DefaultValue(0)]
        public uint DialogId { get; set; }

        [ProtoMember(4, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public ulong[] TravelingSimIds { get; set; }

        /// <summary>
        /// Separate from Mode; the two are not kept in step here, so a message may set IsVacation
        /// while Mode stays Travel.
        /// </summary>
        [ProtoMember(5, ValueTypes.Bool), DefaultValue(false)]
        public bool IsVacation { get; set; }

        [ProtoMember(6, ValueTypes.Enum), DefaultValue(MapViewMode.Travel)]
        public MapViewMode Mode { get; set; }

        [ProtoMember(7, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong PurchaseVenueType { get; set; }

        [ProtoMember(8, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public ulong[] VenueTypesAllowed { get; set; }

        [ProtoMember(9, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong TargetSimId { get; set; }

        /// <summary>
        /// Sets Mode to Travel, the zero value, matching the declared default.
        /// </summary>
        public ShowMapView()
        {
            Mode = MapViewMode.Travel;
        }
    }
}
