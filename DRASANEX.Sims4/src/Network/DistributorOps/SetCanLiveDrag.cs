/*
 * Switches live dragging on or off with a single optional flag under tag 1.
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
    /// Optional flag; an absent field means live dragging is off.
    /// </summary>
    public class SetCanLiveDrag : ProtoMessageBase<SetCanLiveDrag>
    {
        /// <summary>
        /// Because false is the declared default, sending false and sending nothing decode the
        /// same, so a receiver cannot tell an explicit false from an omitted field.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 8)]
        [DefaultValue(false)]
        public bool CanLiveDrag { get; set; }

        public SetCanLiveDrag()
        {
        }
    }
}
