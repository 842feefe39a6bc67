/*
 * Adds or removes a timed aspiration for a sim. The required UpdateType says which, and the sim
 * ID, aspiration ID and end time are optional 64-bit values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class TimedAspirationUpdate : ProtoMessageBase<TimedAspirationUpdate> {
        /// <summary>
        /// Add is 0 and Remove is 1 on the wire.
        /// </summary>
        public enum TimedAspirationUpdateType {
            Add,
            Remove
        }

        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public TimedAspirationUpdateType UpdateType { get; set; }
        [DefaultValue(0)]
        [ProtoMember(2, ValueTypes.UInt64)]
        public ulong SimId { get; set; }
        [DefaultValue(0)]
        [ProtoMember(3, ValueTypes.UInt64)]
        public ulong TimedAspirationId { get; set; }
        [DefaultValue(0)]
        [ProtoMember(4, ValueTypes.UInt64)]
        public ulong TimedAspirationEndTime { get; set; }
    }
}
