/*
 * Tells the UI to show a community board for a sim. It carries influence points, enacted and
 * balloted policy lists, a flag for adding new policies, a provider type and a target id. It also
 * carries five localized texts: a title, a schedule and three disabled tooltips. Each
 * LocalizedString field is a nested message that stays null unless set.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI {
public class CommunityBoardShow : ProtoMessageBase<CommunityBoardShow> {

    /// <summary>
    /// Numbers 1 and 2 match CommunityBoardResponse, but the other shared names use different
    /// numbers here, so each class needs its own mapping.
    /// </summary>
    [ProtoMember(1, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong SimId { get; set; }

    [ProtoMember(2, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint InfluencePoints { get; set; }

    [ProtoMember(3, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public LocalizedString Title { get; set; }

    /// <summary>
    /// The enacted and balloted lists use the same CivicPolicy type and are told apart only by
    /// field number 4 or 5.
    /// </summary>
    [ProtoMember(4, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public CivicPolicy [] EnactedPolicies { get; set; }

    [ProtoMember(5, ValueTypes.MESSAGE, Kind = LabelKinds.REPEATED)]
    public CivicPolicy [] BallotedPolicies { get; set; }

    [ProtoMember(6, ValueTypes.BOOL)]
    [System.ComponentModel.DefaultValue(false)]
    public bool NewPolicyAllowed { get; set; }

    [ProtoMember(7, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public LocalizedString DisabledTooltip { get; set; }

    [ProtoMember(8, ValueTypes.UINT32)]
    [System.ComponentModel.DefaultValue(0)]
    public uint ProviderType { get; set; }

    [ProtoMember(9, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public LocalizedString PolicyDisabledTooltip { get; set; }

    [ProtoMember(10, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public LocalizedString NewPolicyDisabledTooltip { get; set; }

    [ProtoMember(11, ValueTypes.UINT64)]
    [System.ComponentModel.DefaultValue(0)]
    public ulong TargetId { get; set; }

    [ProtoMember(12, ValueTypes.MESSAGE)]
    [System.ComponentModel.DefaultValue(null)]
    public LocalizedString ScheduleText { get; set; }

}
}
