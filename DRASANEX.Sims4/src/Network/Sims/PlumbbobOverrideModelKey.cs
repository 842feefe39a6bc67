/*
 * Pairs a plumbbob state with a 64-bit model key as one message entry.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class PlumbbobOverrideModelKey : ProtoMessageBase<PlumbbobOverrideModelKey> {
        /// <summary>
        /// Members take implicit values from 0 (PlayerActive) to 5 (Ensemble), and those numbers
        /// are what goes on the wire, so reordering them changes meaning.
        /// </summary>
        public enum PLUMBBOB_STATE {
            PlayerActive,
            Social,
            PlayerClubLeader,
            NpcClub,
            NpcClubLeader,
            Ensemble
        }

        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public PLUMBBOB_STATE State { get; set; }
        [DefaultValue(0)]
        [ProtoMember(2, ValueTypes.UInt64)]
        public ulong Key { get; set; }
    }
}
