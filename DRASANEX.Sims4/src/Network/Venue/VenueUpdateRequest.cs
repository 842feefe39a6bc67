/*
 * Protobuf message carrying a 64-bit venue key and two unsigned 32-bit ids, all optional with a
 * default of 0.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Venue
{
    public class VenueUpdateRequest : ProtoMessageBase<VenueUpdateRequest>
    {
        /// <summary>
        /// Fixed64 encodes as eight fixed bytes, whereas the two uint fields below are varints
        /// sized by their value.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong VenueKey
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint LotId
        {
            get;
            set;
        }

        [DefaultValue(0)]
        [ProtoMember(3, ValueTypes.UInt32)]
        public uint WorldId
        {
            get;
            set;
        }
    }
}
