/*
 * Sends goal status for one sim as a message of packed arrays. It holds goal IDs, goal values and
 * objectives as signed 64-bit numbers, and two bool arrays, plus a CheatsUsed flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class GoalsStatusUpdate : ProtoMessageBase<GoalsStatusUpdate> {
        [DefaultValue(0)]
        [ProtoMember(1, ValueTypes.UInt64)]
        public ulong SimId { get; set; }
        /// <summary>
        /// Each array is encoded on its own, and the class keeps no link between their lengths or
        /// indexes, so any pairing by position is left to the code that fills and reads them.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] GoalsUpdated { get; set; }
        [ProtoMember(3, ValueTypes.Int64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public long[] GoalValues { get; set; }
        [ProtoMember(4, ValueTypes.Int64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public long[] GoalObjectives { get; set; }
        [ProtoMember(5, ValueTypes.Bool, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public bool[] GoalsThatAreMoney { get; set; }
        [DefaultValue(false)]
        [ProtoMember(6, ValueTypes.Bool)]
        public bool CheatsUsed { get; set; }
        [ProtoMember(7, ValueTypes.Bool, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public bool[] GoalsThatShowProgress { get; set; }
    }
}
