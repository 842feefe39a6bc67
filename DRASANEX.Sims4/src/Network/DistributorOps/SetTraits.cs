/*
 * Defines a message of three trait id lists: a full set, ids to add and ids to remove.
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
    public class SetTraits : ProtoMessageBase<SetTraits>
    {
        /// <summary>
        /// Each list is null on a new instance. The type does not check that the lists are disjoint
        /// or that added or removed ids relate to TraitIds, so callers decide how the three
        /// combine.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 4, Kind = (LabelKinds) 3, PackMode = (ProtoPackMode) 2)]
        public ulong[] TraitIds { get; set; }

        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 4, Kind = (LabelKinds) 3, PackMode = (ProtoPackMode) 2)]
        public ulong[] TraitsToAdd { get; set; }

        [ProtoMember(3, (ProtoBuffer.Serialization.ValueTypes) 4, Kind = (LabelKinds) 3, PackMode = (ProtoPackMode) 2)]
        public ulong[] TraitsToRemove { get; set; }

        public SetTraits()
        {
        }
    }
}
