/*
 * Wraps a list of SimData records under repeated field 1, the same record type that
 * AccountFamilyData.Sims carries.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class SimLoadInfoVector : ProtoMessageBase<SimLoadInfoVector> {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.FileSerialization.SimData[] SimLoadInfoResponse { get; set; }
    }
}
