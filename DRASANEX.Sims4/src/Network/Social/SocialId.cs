/*
 * Holds a social identity as a persona string, two 64-bit ids and a descriptor string, keyed by
 * field numbers 1 to 4.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.Social {
/// <summary>
/// Marked obsolete, so any code that still references this class gets a warning at build time.
/// </summary>
[Obsolete("Removed 2020-08-03")]
public class SocialId : ProtoMessageBase<SocialId> {

    [ProtoMember(1, ValueTypes.STRING)]
    [System.ComponentModel.DefaultValue(null)]
    public string Persona { get; set; }

    [ProtoMember(2, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong S4Guid { get; set; }

    [ProtoMember(3, ValueTypes.STRING)]
    [System.ComponentModel.DefaultValue(null)]
    public string GuidDescriptor { get; set; }

    [ProtoMember(4, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong NucleusId { get; set; }

}
}
