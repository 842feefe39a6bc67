/*
 * Holds a list of PlumbbobOverrideModelKey entries, each written as an embedded message under
 * repeated field 1.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class PlumbbobSetPlumbbobOverrideModelKey : ProtoMessageBase<PlumbbobSetPlumbbobOverrideModelKey> {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public PlumbbobOverrideModelKey[] Overrides { get; set; }
    }
}
