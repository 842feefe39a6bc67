/*
 * Pie menu for one Sim: the required Sim id, a repeated list of PieMenuItem entries, client and
 * server reference ids, localized category tokens, an optional disabled tooltip and a flag to
 * suppress the social front page.
 */
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.InteractionOps
{
    public class PieMenuCreate : ProtoMessageBase<PieMenuCreate>
    {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong Sim { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public PieMenuItem[] Items { get; set; }
        
        /// <summary>
        /// Both reference ids default to 0, so after a round trip a zero value cannot be told apart
        /// from an unset one.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, ValueTypes.UInt32)]
        public uint ClientReferenceId { get; set; }

        [DefaultValue(0), ProtoMember(4, ValueTypes.UInt32)]
        public uint ServerReferenceId { get; set; }

        [ProtoMember(5, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public LocalizedStringToken[] CategoryTokens { get; set; }

        [DefaultValue(null), ProtoMember(6, ValueTypes.Message)]
        public LocalizedString DisabledTooltip { get; set; }
        
        [DefaultValue(false), ProtoMember(7, ValueTypes.Bool)]
        public bool SupressSocialFrontPage { get; set; }
    }    
}
