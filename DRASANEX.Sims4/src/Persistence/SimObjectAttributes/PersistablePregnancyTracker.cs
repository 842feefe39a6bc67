/*
 * Declares the protobuf message for pregnancy state: the parents' ids, a last-modified value, a
 * seed, an origin code and a separate float seed. Seed and DeprecatedSeed are distinct fields, so
 * a value stored under one is never read into the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistablePregnancyTracker : ProtoMessageBase<PersistablePregnancyTracker>
    {
        /// <summary>
        /// Float under number 1, while Seed is a uint under 4. Changing either type changes how its
        /// stored bytes decode.
        /// </summary>
        [ProtoMember(1, ValueType=ValueTypes.Float), DefaultValue(0f)]
        public float DeprecatedSeed
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed64 list, so each parent id takes eight bytes. The list order is kept.
        /// </summary>
        [ProtoMember(2, Kind=LabelKinds.List, PackMode=ProtoPackMode.DataPackOpen, ValueType=ValueTypes.Fixed64)]
        public ulong[] ParentIds
        {
            get;
            set;
        }

        [ProtoMember(3, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong LastModified
        {
            get;
            set;
        }

        [ProtoMember(4, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint Seed
        {
            get;
            set;
        }

        [ProtoMember(5, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint Origin
        {
            get;
            set;
        }
    }
}
