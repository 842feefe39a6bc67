/*
 * Carries one required 64-bit ID naming the active sim, encoded as field 1.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class UpdateClientActiveSim : ProtoMessageBase<UpdateClientActiveSim> {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ActiveSimId { get; set; }
    }
}
