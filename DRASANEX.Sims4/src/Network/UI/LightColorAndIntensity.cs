/*
 * Carries a light color as separate Red, Green and Blue unsigned values with a float Intensity,
 * plus a Fixed64 TargetId and a uint ResponseId, all optional with zero defaults.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class LightColorAndIntensity : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.LightColorAndIntensity>
    {
        /// <summary>
        /// No range is enforced on the channels: any uint is accepted and written as a varint, so 0
        /// takes one byte and 255 takes two.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Red { get; set; }

        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Green { get; set; }

        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Blue { get; set; }

        [ProtoMember(4, ValueTypes.Float)]
        [DefaultValue(0.0f)]
        public float Intensity { get; set; }

        [ProtoMember(5, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong TargetId { get; set; }

        [ProtoMember(6, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint ResponseId { get; set; }
    }

}
