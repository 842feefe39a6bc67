/*
 * Defines a message that sets walls up or down, with a flag for hiding livable plexes.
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
    public class SetWallsUpOrDown : ProtoMessageBase<SetWallsUpOrDown>
    {
        /// <summary>
        /// It has no DefaultValue attribute, and a new instance holds false.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 8, Kind = (LabelKinds) 2)]
        public bool WallsUp { get; set; }

        /// <summary>
        /// Both flags start false on a new instance, which is also the declared default for this
        /// one.
        /// </summary>
        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 8)]
        [DefaultValue(false)]
        public bool HideLivablePlexes { get; set; }

        public SetWallsUpOrDown()
        {
        }
    }
}
