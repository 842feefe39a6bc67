/*
 * Declares the protobuf message that stores a stereo's channel as one UInt64 id, defaulting to 0.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableStereo : ProtoMessageBase<PersistableStereo>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong Channel
        {
            get;
            set;
        }
    }
}
