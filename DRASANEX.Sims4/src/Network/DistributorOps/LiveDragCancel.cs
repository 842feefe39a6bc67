/*
 * Carries the cancellation of a live drag: the dragged object id and the start and end system
 * numbers, all optional fields under tags 1 to 3 that read back as zero when absent.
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
    /// <summary>
    /// Same first three tags as LiveDragEnd, without a next object.
    /// </summary>
    public class LiveDragCancel : ProtoMessageBase<LiveDragCancel>
    {
        /// <summary>
        /// Tag and integer encoding match the object id in LiveDragStart and LiveDragEnd, so the
        /// three messages can be tied to one drag.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 6)]
        [DefaultValue(0)]
        public ulong LiveDragObjectId { get; set; }

        /// <summary>
        /// A zero here cannot be told apart from a field that was never sent.
        /// </summary>
        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint DragStartSystem { get; set; }

        /// <summary>
        /// Optional; zero when the drag had no end system.
        /// </summary>
        [ProtoMember(3, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint DragEndSystem { get; set; }

        public LiveDragCancel()
        {
        }
    }
}
