/*
 * Asks to show a sim profile and names three 64-bit sim ids, SimId, ActorSimId and TargetSimId,
 * each defaulting to 0.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI {
public class ShowSimProfile : ProtoMessageBase<ShowSimProfile> {

    [ProtoMember(1, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong SimId { get; set; }

    [ProtoMember(2, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong ActorSimId { get; set; }

    [ProtoMember(3, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong TargetSimId { get; set; }

}
}
