/*
 * Defines the message that begins a live drag, carrying the dragged object, the start system, ids
 * of drop objects, a stack id, a sell value and icon data. Fields 1 and 2 use the same numbers,
 * names and casts as LiveDragEnd.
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
    public class LiveDragStart : ProtoMessageBase<LiveDragStart>
    {
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 6)]
        [DefaultValue(0)]
        public ulong LiveDragObjectId { get; set; }

        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint DragStartSystem { get; set; }

        /// <summary>
        /// The constructor does not create this array, so a new message holds null here rather than
        /// an empty array, and readers must handle both.
        /// </summary>
        [ProtoMember(3, (ProtoBuffer.Serialization.ValueTypes) 6, Kind = (LabelKinds) 3, PackMode = (ProtoPackMode) 2)]
        public ulong[] DropObjectIds { get; set; }

        [ProtoMember(4, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong StackId { get; set; }

        /// <summary>
        /// Signed, unlike the other numeric fields here, so negative values can be represented.
        /// </summary>
        [ProtoMember(5, (ProtoBuffer.Serialization.ValueTypes) 5)]
        [DefaultValue(0)]
        public int SellValue { get; set; }

        [ProtoMember(6, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public IconInfo IconInfo { get; set; }

        public LiveDragStart()
        {
        }
    }
}
