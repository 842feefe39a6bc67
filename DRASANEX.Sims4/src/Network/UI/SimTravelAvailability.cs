/*
 * One sim's entry in a travel choice list. It gives the sim's id and household, whether it is in
 * the active household or at work, its zone and age, and whether it starts selected.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class SimTravelAvailability : ProtoMessageBase<SimTravelAvailability>
    {
        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong SimId { get; set; }

        [ProtoMember(2, ValueTypes.Bool), DefaultValue(false)]
        public bool IsActiveHousehold { get; set; }

        [ProtoMember(3, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong HouseholdId { get; set; }

        [ProtoMember(4, ValueTypes.Bool), DefaultValue(false)]
        public bool IsAtWork { get; set; }

        [ProtoMember(5, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong ZoneId { get; set; }

        /// <summary>
        /// Age is sent as an unsigned number; its meaning is not set here.
        /// </summary>
        [ProtoMember(6, ValueTypes.UInt32), DefaultValue(0)]
        public uint Age { get; set; }

        [ProtoMember(7, ValueTypes.Bool), DefaultValue(false)]
        public bool SelectedByDefault { get; set; }
    }
}
