/*
 * Messages describing where households and their sims are for a travel view.
 * TravelViewHouseholdsInfo holds households, and each HouseholdLocationStatus holds its home zone.
 * Each household also holds one SimInfoLocationStatus per sim with that sim's zone and whether it
 * is at home.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class SimInfoLocationStatus : ProtoMessageBase<SimInfoLocationStatus>
    {
        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong SimId { get; set; }

        [ProtoMember(2, ValueTypes.UInt32), DefaultValue(0)]
        public uint Age { get; set; }

        /// <summary>
        /// Sent separately from ZoneId and not derived here, for example by comparing ZoneId with
        /// the household's HomeZoneId.
        /// </summary>
        [ProtoMember(3, ValueTypes.Bool), DefaultValue(false)]
        public bool IsAtHome { get; set; }

        [ProtoMember(4, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong ZoneId { get; set; }
    }

    public class HouseholdLocationStatus : ProtoMessageBase<HouseholdLocationStatus>
    {
        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong HouseholdId { get; set; }

        [ProtoMember(2, ValueTypes.String), DefaultValue(null)]
        public string HouseholdName { get; set; }

        [ProtoMember(3, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong HomeZoneId { get; set; }

        [ProtoMember(4, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public SimInfoLocationStatus[] SimInfoStatus { get; set; }

        /// <summary>
        /// Flag with a false default; when unset, the household reads as not played.
        /// </summary>
        [ProtoMember(5, ValueTypes.Bool), DefaultValue(false)]
        public bool IsPlayed { get; set; }
    }

    public class TravelViewHouseholdsInfo : ProtoMessageBase<TravelViewHouseholdsInfo>
    {
        [ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public HouseholdLocationStatus[] HouseholdLocations { get; set; }
    }
}
