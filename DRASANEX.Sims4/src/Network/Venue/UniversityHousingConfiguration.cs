/*
 * Protobuf message of five optional numeric settings, three unsigned 64-bit ids and two unsigned
 * 32-bit values, all defaulting to 0.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Venue
{
    public class UniversityHousingConfiguration : ProtoMessageBase<UniversityHousingConfiguration>
    {
        [DefaultValue(0)]
        [ProtoMember(1, ValueTypes.UInt64)]
        public ulong UniversityId
        {
            get;
            set;
        }

        [DefaultValue(0)]
        [ProtoMember(2, ValueTypes.UInt32)]
        public uint Gender
        {
            get;
            set;
        }

        [DefaultValue(0)]
        [ProtoMember(3, ValueTypes.UInt64)]
        public ulong OrganizationId
        {
            get;
            set;
        }

        [DefaultValue(0)]
        [ProtoMember(4, ValueTypes.UInt32)]
        public uint RoommateBedCount
        {
            get;
            set;
        }

        /// <summary>
        /// Numbering skips 5 and ClubId takes 6; field numbers are the wire identity, so moving
        /// ClubId to 5 to close the gap would change how existing data is read.
        /// </summary>
        [ProtoMember(6, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ClubId
        {
            get;
            set;
        }
    }
}
