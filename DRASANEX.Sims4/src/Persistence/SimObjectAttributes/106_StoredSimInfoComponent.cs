/*
 * Declares the protobuf message shapes for a stored Sim's identity. SimInfoNameData carries the
 * name strings, a gender code and a name key. PersistableStoredSimInfoComponent pairs a Sim id
 * with one nested SimInfoNameData. Each property is identified on the wire by its ProtoMember
 * number, not by its name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class SimInfoNameData : ProtoMessageBase<SimInfoNameData>
    {
        [ProtoMember(1, ValueType=ValueTypes.String), DefaultValue(null)]
        public string FirstName
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.String), DefaultValue(null)]
        public string LastName
        {
            get;
            set;
        }

        [ProtoMember(3, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint Gender
        {
            get;
            set;
        }

        [ProtoMember(4, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint FullNameKey
        {
            get;
            set;
        }
    }

    public class PersistableStoredSimInfoComponent : ProtoMessageBase<PersistableStoredSimInfoComponent>
    {
        /// <summary>
        /// Fixed64 always writes eight bytes, unlike the varint UInt64 used for ids elsewhere, so
        /// changing ValueType changes the bytes and breaks reading data already written.
        /// </summary>
        [ProtoMember(1, ValueType=ValueTypes.Fixed64), DefaultValue(0)]
        public ulong SimId
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.Message), DefaultValue(null)]
        public SimInfoNameData SimInfoNameData
        {
            get;
            set;
        }
    }
}
