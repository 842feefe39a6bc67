/*
 * Defines a message for moving a household into a lot from the gallery, naming one zone, the
 * household, its number of sims and a list of further zone ids. It holds data only, and the type
 * sets no rule linking ZoneId to the entries of ZoneIds.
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
    public class MoveHouseholdIntoLotFromGallery : ProtoMessageBase<MoveHouseholdIntoLotFromGallery>
    {
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 6, Kind = (LabelKinds) 2)]
        public ulong ZoneId { get; set; }

        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong HouseholdId { get; set; }

        [ProtoMember(3, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint NumHouseholdSims { get; set; }

        /// <summary>
        /// Null on a newly constructed message, since nothing initializes it.
        /// </summary>
        [ProtoMember(4, (ProtoBuffer.Serialization.ValueTypes) 6, Kind = (LabelKinds) 3, PackMode = (ProtoPackMode) 2)]
        public ulong[] ZoneIds { get; set; }

        public MoveHouseholdIntoLotFromGallery()
        {
        }
    }
}
