/*
 * Declares small data-only protocol-buffer operation messages: civic policy panel state, a UI
 * message name, a trait risk flag, a custom camera toggle and a tutorial to open.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Commands;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Consts;
using DRASANEX.Sims4.Network.Exchange;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.Social;
using DRASANEX.Sims4.Network.UI;

namespace DRASANEX.Sims4.Network.DistributorOps
{
    public class CivicPolicyPanelData : ProtoMessageBase<CivicPolicyPanelData>
    {
        [ProtoMember(1, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool VotingOpen { get; set; }
        [ProtoMember(2, ValueTypes.ULong)]
        [DefaultValue(0)]
        public ulong RepealPolicyId { get; set; }
        [ProtoMember(3, ValueTypes.UInt)]
        [DefaultValue(0)]
        public uint RepealPolicySigs { get; set; }
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public LocalizedString ScheduleText { get; set; }
    }
    public class SendUIMessage : ProtoMessageBase<SendUIMessage>
    {
        [ProtoMember(1, ValueTypes.String)]
        [DefaultValue(null)]
        public string MessageName { get; set; }
    }
    /// <summary>
    /// Both fields are required, so a trait id always travels with an explicit true or false.
    /// </summary>
    public class SetTraitAtRiskState : ProtoMessageBase<SetTraitAtRiskState>
    {
        [ProtoMember(1, ValueTypes.ULong, Kind = LabelKinds.Required)]
        public ulong TraitId { get; set; }
        [ProtoMember(2, ValueTypes.Bool, Kind = LabelKinds.Required)]
        public bool AtRisk { get; set; }
    }
    /// <summary>
    /// SimId uses Fixed64, which always takes eight bytes on the wire. With a varint ULong, a value
    /// such as 5 would take one byte, so Fixed64 keeps the size the same for every id.
    /// </summary>
    public class ToggleCustomCamera : ProtoMessageBase<ToggleCustomCamera>
    {
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong SimId { get; set; }
        [ProtoMember(2, ValueTypes.Bool, Kind = LabelKinds.Required)]
        public bool CameraOn { get; set; }
        [ProtoMember(3, ValueTypes.UInt, Kind = LabelKinds.Required)]
        public uint CameraMode { get; set; }
    }
    public class OpenTutorial : ProtoMessageBase<OpenTutorial>
    {
        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong TutorialId { get; set; }
    }
}
