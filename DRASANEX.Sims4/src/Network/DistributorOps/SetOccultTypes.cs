/*
 * Defines a one-field message carrying occult types as an OccultType value, with the same shape
 * and field number as SetCurrentOccultTypes.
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
    public class SetOccultTypes : ProtoMessageBase<SetOccultTypes>
    {
        /// <summary>
        /// The default 0 matches what a new instance holds.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 14)]
        [DefaultValue(0)]
        public OccultType OccultTypes { get; set; }

        public SetOccultTypes()
        {
        }
    }
}
