/*
 * Defines a message that turns a walls-up override on or off for a lot given by id.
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
    public class OverrideWallsUp : ProtoMessageBase<OverrideWallsUp>
    {
        /// <summary>
        /// It has no DefaultValue attribute, and a new instance holds false, the C# default for
        /// bool.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 8, Kind = (LabelKinds) 2)]
        public bool EnableOverride { get; set; }

        /// <summary>
        /// 0 is both the declared default and the value of a new instance, so an unset lot and lot
        /// 0 look alike.
        /// </summary>
        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong LotId { get; set; }

        public OverrideWallsUp()
        {
        }
    }
}
