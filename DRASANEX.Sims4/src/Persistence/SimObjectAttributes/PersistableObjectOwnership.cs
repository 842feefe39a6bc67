/*
 * Declares the protobuf message that wraps a repeated list of ObjectPreference entries, one per
 * tag-to-object link.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableObjectOwnership : ProtoMessageBase<PersistableObjectOwnership>
    {
        [ProtoMember(1, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public ObjectPreference[] OwnedObject
        {
            get;
            set;
        }
    }
}
