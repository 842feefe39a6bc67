/*
 * Reports the aspiration a sim has selected as one message holding the sim ID and the aspiration
 * ID, both optional 64-bit values declared with a default of 0.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class SelectedAspirationUpdate : ProtoMessageBase<SelectedAspirationUpdate> {
        [DefaultValue(0)]
        [ProtoMember(1, ValueTypes.UInt64)]
        public ulong SimId { get; set; }
        [DefaultValue(0)]
        [ProtoMember(2, ValueTypes.UInt64)]
        public ulong AspirationSelected { get; set; }
    }
}
