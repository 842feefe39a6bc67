/*
 * Returns a sim's influence points, the policies on the ballot, a provider type and a target id.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI {
public class CommunityBoardResponse : ProtoMessageBase<CommunityBoardResponse> {

    [ProtoMember(1, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong SimId { get; set; }

    [ProtoMember(2, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint InfluencePoints { get; set; }

    [ProtoMember(3, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public CivicPolicy [] BallotedPolicies { get; set; }

    /// <summary>
    /// The field numbers here differ from CommunityBoardShow for the same names (ballot 3 against
    /// 5, provider 4 against 8, target 5 against 11), so don't copy numbers between the two.
    /// </summary>
    [ProtoMember(4, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint ProviderType { get; set; }

    [ProtoMember(5, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong TargetId { get; set; }

}
}
