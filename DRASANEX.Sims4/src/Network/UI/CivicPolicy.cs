/*
 * Describes one civic policy as a 64-bit id with a count and a maximum count; the three community
 * board messages embed it as repeated entries.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI {
public class CivicPolicy : ProtoMessageBase<CivicPolicy> {

    [ProtoMember(1, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong PolicyId { get; set; }

    [ProtoMember(2, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint Count { get; set; }

    [ProtoMember(3, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint MaxCount { get; set; }

}
}
