/*
 * Pairs an icon resource key under tag 1 with a localized tooltip under tag 2, both nested
 * messages; a sender may fill either one alone, and a reader checks each before use.
 */
using System.Runtime.CompilerServices;
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.Animation;
using DRASANEX.Sims4.Network.Audio;
using DRASANEX.Sims4.Network.DistributorOps;
using DRASANEX.Sims4.Network.Math;
using Sims4.Common.Enums;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;


namespace DRASANEX.Sims4.Network.DistributorOps
{
    /// <summary>
    /// Icon and tooltip are both optional and may arrive null.
    /// </summary>
    public class SetAwayAction : ProtoMessageBase<SetAwayAction>
    {
        /// <summary>
        /// Nested message, so its own fields are encoded inside this message's tag 1 entry.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public ResourceKey Icon { get; set; }

        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public LocalizedString Tooltip { get; set; }

        public SetAwayAction()
        {
        }
    }
}
