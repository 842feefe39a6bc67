/*
 * Defines a one-field message carrying the current occult types as an OccultType value from the
 * shared enums.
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
    public class SetCurrentOccultTypes : ProtoMessageBase<SetCurrentOccultTypes>
    {
        /// <summary>
        /// The declared default is 0, which is also what a new instance holds. What 0 names depends
        /// on OccultType.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 14)]
        [DefaultValue(0)]
        public OccultType CurrentOccultTypes { get; set; }

        public SetCurrentOccultTypes()
        {
        }
    }
}
