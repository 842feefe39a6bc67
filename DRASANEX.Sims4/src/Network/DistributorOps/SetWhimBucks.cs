/*
 * Defines a message carrying a whim bucks amount and the reason it was set, taken from a nested
 * enum.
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
    public class SetWhimBucks : ProtoMessageBase<SetWhimBucks>
    {
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong WhimBucks { get; set; }

        /// <summary>
        /// The declared default 0 is Load.
        /// </summary>
        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 14)]
        [DefaultValue(0)]
        public SetWhimBucks.WhimBuckReason Reason { get; set; }

        public SetWhimBucks()
        {
        }

        /// <summary>
        /// Values are implicit: Load 0, Aspiration 1, Whim 2, Command 3, PurchasedReward 4.
        /// Reordering shifts the numbers encoded for existing reasons.
        /// </summary>
        public enum WhimBuckReason
        {
            Load,
            Aspiration,
            Whim,
            Command,
            PurchasedReward,
        }
    }
}
