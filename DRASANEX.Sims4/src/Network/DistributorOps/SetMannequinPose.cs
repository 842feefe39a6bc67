/*
 * Defines a message that sets a mannequin's pose through a single nested AnimationStateRequest.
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
    public class SetMannequinPose : ProtoMessageBase<SetMannequinPose>
    {
        /// <summary>
        /// The declared default is null, and a new instance also holds null, so a message built
        /// without assigning a pose holds no request.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public AnimationStateRequest AnimationPose { get; set; }

        public SetMannequinPose()
        {
        }
    }
}
