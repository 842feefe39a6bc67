/*
 * Message listing which sims can join a trip. It carries them both as a bare id list and as
 * detailed SimTravelAvailability entries.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class AvailableSimsForTravel : ProtoMessageBase<AvailableSimsForTravel>
    {
        [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
        public ulong ActorSimId { get; set; }

        /// <summary>
        /// Packed: every id sits in one length-delimited field, each as a fixed 8-byte value.
        /// </summary>
        [ProtoMember(2, ValueTypes.Fixed64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
        public ulong[] SimIdsForTravel { get; set; }

        [ProtoMember(3, ValueTypes.Message, Kind=LabelKinds.Repeated)]
        public SimTravelAvailability[] AvailableSims { get; set; }
    }
}
