/*
 * Wraps a required AccountFamilyData with last-played details: the index, sim ID and time of the
 * last played sim, plus a home zone ID.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class FamilyData : ProtoMessageBase<FamilyData> {
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Required)]
        public AccountFamilyData FamilyAccount { get; set; }
        [DefaultValue(0)]
        [ProtoMember(2, ValueTypes.UInt64)]
        public ulong LastPlayedIdx { get; set; }
        [DefaultValue(0)]
        [ProtoMember(3, ValueTypes.UInt64)]
        public ulong LastPlayedSimId { get; set; }
        [DefaultValue(0f)]
        [ProtoMember(4, ValueTypes.Float)]
        public float LastPlayedSimTime { get; set; }
        /// <summary>
        /// HomeZoneId is a separate field from FamilyAccount.FamilyZoneId, and nothing here keeps
        /// the two in step.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(5, ValueTypes.UInt64)]
        public ulong HomeZoneId { get; set; }
    }
}
