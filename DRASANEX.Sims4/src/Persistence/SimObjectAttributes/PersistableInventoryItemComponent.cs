/*
 * Declares the protobuf message for an object's inventory state: which inventory and owner, the
 * stack size, and two flags. The constructor makes new instances start with a stack of one.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableInventoryItemComponent : ProtoMessageBase<PersistableInventoryItemComponent>
    {
        /// <summary>
        /// Sets StackCount to 1 so a new instance matches the declared DefaultValue of 1 instead of
        /// uint's zero.
        /// </summary>
        public PersistableInventoryItemComponent()
        {
            this.StackCount = 1;
        }

        [ProtoMember(1, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint InventoryType
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong OwnerId
        {
            get;
            set;
        }

        /// <summary>
        /// The default here is 1, while every other number field in these files defaults to 0. Code
        /// that treats 0 as "unset" does not apply here.
        /// </summary>
        [ProtoMember(3, ValueType=ValueTypes.UInt32), DefaultValue(1L)]
        public uint StackCount
        {
            get;
            set;
        }

        [ProtoMember(4, ValueType=ValueTypes.Bool), DefaultValue(false)]
        public bool RequiresClaiming
        {
            get;
            set;
        }

        [ProtoMember(5, ValueType=ValueTypes.Bool), DefaultValue(false)]
        public bool IsHidden
        {
            get;
            set;
        }
    }
}
