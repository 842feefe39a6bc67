/*
 * Defines a one-field message carrying a sim gameplay filter effect as an unsigned integer code.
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
    public class SetSimGameplayFilterFx : ProtoMessageBase<SetSimGameplayFilterFx>
    {
        /// <summary>
        /// The code is a plain uint, not an enum, so this type places no limit on the values sent.
        /// 0 is the default.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint SimFilterFx { get; set; }

        public SetSimGameplayFilterFx()
        {
        }
    }
}
