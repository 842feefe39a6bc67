/*
 * Declares the protobuf message that stores a Sim's enabled permissions as a plain list of UInt64
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableSimPermissions : ProtoMessageBase<PersistableSimPermissions>
    {
        [ProtoMember(1, Kind=LabelKinds.List, PackMode=ProtoPackMode.DataPackOpen, ValueType=ValueTypes.UInt64)]
        public ulong[] EnabledPermissions
        {
            get;
            set;
        }
    }
}
