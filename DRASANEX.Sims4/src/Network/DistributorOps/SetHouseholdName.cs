/*
 * Defines a one-field message carrying a household name as a string.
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
    public class SetHouseholdName : ProtoMessageBase<SetHouseholdName>
    {
        /// <summary>
        /// It has no initializer, so the name is null on a new instance until assigned.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 9, Kind = (LabelKinds) 2)]
        public string Name { get; set; }

        public SetHouseholdName()
        {
        }
    }
}
