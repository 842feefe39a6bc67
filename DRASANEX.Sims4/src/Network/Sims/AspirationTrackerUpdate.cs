/*
 * Reports aspiration progress for one sim as a message. SimId names the sim, and four packed
 * arrays of 64-bit IDs list completed aspirations, completed objectives, unlocked hidden tracks
 * and reset objectives. InitMessage is a separate flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class AspirationTrackerUpdate : ProtoMessageBase<AspirationTrackerUpdate> {
        [DefaultValue(0)]
        [ProtoMember(1, ValueTypes.UInt64)]
        public ulong SimId { get; set; }
        /// <summary>
        /// Packed repeated: all values of the array go into one length-prefixed block of varints
        /// rather than one tagged entry per value.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] AspirationsCompleted { get; set; }
        [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] ObjectivesCompleted { get; set; }
        [DefaultValue(false)]
        [ProtoMember(4, ValueTypes.Bool)]
        public bool InitMessage { get; set; }
        [ProtoMember(5, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] UnlockedHiddenAspirationTracks { get; set; }
        [ProtoMember(6, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] ObjectivesReset { get; set; }
    }
}
