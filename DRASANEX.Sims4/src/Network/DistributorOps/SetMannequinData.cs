/*
 * Carries one nested MannequinSimData under tag 1, reusing the persistence type directly instead
 * of a separate network copy.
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
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using Sims4.Common.Enums;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;


namespace DRASANEX.Sims4.Network.DistributorOps
{
    /// <summary>
    /// Wraps mannequin sim data from the persistence namespace; null when not set.
    /// </summary>
    public class SetMannequinData : ProtoMessageBase<SetMannequinData>
    {
        /// <summary>
        /// Typed from DRASANEX.Sims4.Persistence.SimObjectAttributes, which is why that namespace
        /// is imported; a field added to that type changes what this message carries too.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public MannequinSimData SimInfoData { get; set; }

        public SetMannequinData()
        {
        }
    }
}
