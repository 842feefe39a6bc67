/*
 * Message with the details for extending a vacation: travel group, zone, the traveling sims, days
 * left, household description, and the lot's name and daily cost.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class ExtendVacation : ProtoMessageBase<ExtendVacation>
    {
        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong TravelGroupId { get; set; }

        [ProtoMember(2, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong ZoneId { get; set; }

        /// <summary>
        /// Packed list of 8-byte sim ids; nothing here ties its length to any other field.
        /// </summary>
        [ProtoMember(3, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public ulong[] SimIds { get; set; }

        /// <summary>
        /// Float, so fractional days can be sent; declared default 0.
        /// </summary>
        [ProtoMember(4, ValueTypes.Float), DefaultValue(0f)]
        public float DaysRemaining { get; set; }

        [ProtoMember(5, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong HouseholdDescriptionId { get; set; }

        [ProtoMember(6, ValueTypes.String), DefaultValue(null)]
        public string LotName { get; set; }

        [ProtoMember(7, ValueTypes.UInt32), DefaultValue(0)]
        public uint LotDailyCost { get; set; }
    }
}
