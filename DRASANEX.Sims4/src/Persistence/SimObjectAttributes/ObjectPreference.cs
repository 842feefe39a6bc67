/*
 * Declares a small protobuf message that links a uint tag to a 64-bit object id.
 * PersistableObjectOwnership stores a list of these.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class ObjectPreference : ProtoMessageBase<ObjectPreference>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint Tag
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong ObjectId
        {
            get;
            set;
        }
    }
}
