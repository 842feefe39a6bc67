/*
 * Defines three serializable messages for camera requests: one focuses on an id and/or point with
 * a follow flag, one cancels by id, and one targets a lot with a lerp time. They are independent
 * data holders with no shared state. Each property is a field in the encoded message, identified
 * by the number in its ProtoMember attribute.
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
    public class FocusCamera : ProtoMessageBase<FocusCamera>
    {
        /// <summary>
        /// Field numbers, not property names, identify values in the encoded form, so renumbering a
        /// field breaks exchange with peers that use the old numbers.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong Id { get; set; }

        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public Vector3 Location { get; set; }

        [ProtoMember(3, (ProtoBuffer.Serialization.ValueTypes) 8)]
        [DefaultValue(false)]
        public bool FollowMode { get; set; }

        [ProtoMember(4, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public Vector3 Position { get; set; }

        public FocusCamera()
        {
        }
    }

    public class CancelFocusCamera : ProtoMessageBase<CancelFocusCamera>
    {
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong Id { get; set; }

        public CancelFocusCamera()
        {
        }
    }

    public class FocusCameraOnLot : ProtoMessageBase<FocusCameraOnLot>
    {
        public FocusCameraOnLot()
        {
            // DefaultValue only records metadata and assigns nothing, so the constructor sets 1f
            // itself to make a new instance match the declared default.
            LerpTime = 1f;
        }

        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong LotId { get; set; }

        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 2)]
        [DefaultValue(1f)]
        public float LerpTime { get; set; }
    }
}
