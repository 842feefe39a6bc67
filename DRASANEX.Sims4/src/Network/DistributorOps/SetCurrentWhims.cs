/*
 * Defines a message that wraps the current whims as an array of WhimGoal messages, each encoded as
 * its own nested message.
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


namespace DRASANEX.Sims4.Network.DistributorOps
{
    public class SetCurrentWhims : ProtoMessageBase<SetCurrentWhims>
    {
        /// <summary>
        /// Null on a new instance, since nothing creates the array.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 11, Kind = (LabelKinds) 3)]
        public WhimGoal[] WhimGoals { get; set; }

        public SetCurrentWhims()
        {
        }
    }
}
