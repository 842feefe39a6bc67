/*
 * Defines a message of three unsigned day counts for an age progress tooltip: the current day, the
 * day the sim is ready to age, and days alive.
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
    public class SetSimAgeProgressTooltipData : ProtoMessageBase<SetSimAgeProgressTooltipData>
    {
        /// <summary>
        /// All three fields default to 0. The type does not require CurrentDay to be at most
        /// ReadyToAgeDay, so any ordering of the values can be encoded.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint CurrentDay { get; set; }

        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint ReadyToAgeDay { get; set; }

        [ProtoMember(3, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint DaysAlive { get; set; }

        public SetSimAgeProgressTooltipData()
        {
        }
    }
}
