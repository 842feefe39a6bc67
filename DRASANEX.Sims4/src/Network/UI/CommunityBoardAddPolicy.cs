/*
 * Requests adding policies for a sim. It gives the policies both as a packed list of bare ids and
 * as full CivicPolicy entries, plus a flag.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI {
public class CommunityBoardAddPolicy : ProtoMessageBase<CommunityBoardAddPolicy> {

    [ProtoMember(1, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong SimId { get; set; }

    /// <summary>
    /// Packed, so all ids share one tag and one length prefix.
    /// </summary>
    [ProtoMember(2, ValueTypes.UINT64, Kind = LabelKinds.REPEATED, PackMode = ProtoPackMode.TRUE)]
    public ulong [] PolicyIds { get; set; }

    [ProtoMember(3, ValueTypes.BOOL)]
    [System.ComponentModel.DefaultValue(false)]
    public bool NewPolicyAllowed { get; set; }

    [ProtoMember(4, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public CivicPolicy [] Policies { get; set; }

}
}
