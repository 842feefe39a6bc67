/*
 * Declares the protobuf message for a light's saved state: the current, pending and previous
 * dimmer levels, the current and previous colour, and a user intensity. The floats take any value,
 * because nothing here checks a range.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableLightingComponent : ProtoMessageBase<PersistableLightingComponent>
    {
        [ProtoMember(1, ValueType=ValueTypes.Float), DefaultValue(0f)]
        public float DimmerSetting
        {
            get;
            set;
        }

        /// <summary>
        /// Number 3 follows 1. No property uses 2, so data under 2 is not mapped here.
        /// </summary>
        [ProtoMember(3, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint Color
        {
            get;
            set;
        }

        /// <summary>
        /// The pending and previous settings are stored beside the current ones, so an unfinished
        /// or undoable change survives a save.
        /// </summary>
        [ProtoMember(4, ValueType=ValueTypes.Float), DefaultValue(0f)]
        public float PendingDimmerSetting
        {
            get;
            set;
        }

        [ProtoMember(5, ValueType=ValueTypes.Float), DefaultValue(0f)]
        public float UserIntensity
        {
            get;
            set;
        }

        [ProtoMember(6, ValueType=ValueTypes.Float), DefaultValue(0f)]
        public float PreviousDimmerSetting
        {
            get;
            set;
        }

        [ProtoMember(7, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint PreviousColor
        {
            get;
            set;
        }
    }
}
