/*
 * Defines a message listing outfits to preload, each given as a type and index pair in a nested
 * OutfitTypeAndIndex message. The outer message only wraps the array, and each entry is encoded as
 * its own message with two unsigned fields.
 */
using System;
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
    public class PreloadSimOutfit : ProtoMessageBase<PreloadSimOutfit>
    {
        /// <summary>
        /// Null on a new instance until an array is assigned.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 11, Kind = (LabelKinds) 3)]
        public OutfitTypeAndIndex[] Outfits { get; set; }

        public PreloadSimOutfit()
        {
        }
    }

    public class OutfitTypeAndIndex : ProtoMessageBase<OutfitTypeAndIndex>
    {
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 13, Kind = (LabelKinds) 2)]
        public uint Type { get; set; }

        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 13, Kind = (LabelKinds) 2)]
        public uint Index { get; set; }

        public OutfitTypeAndIndex()
        {
        }
    }
}
