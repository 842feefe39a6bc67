/*
 * Declares the protobuf message that holds an object's name and description as two optional
 * strings.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableNameComponent : ProtoMessageBase<PersistableNameComponent>
    {
        [ProtoMember(1, ValueType=ValueTypes.String), DefaultValue(null)]
        public string Name
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.String), DefaultValue(null)]
        public string Description
        {
            get;
            set;
        }
    }
}
