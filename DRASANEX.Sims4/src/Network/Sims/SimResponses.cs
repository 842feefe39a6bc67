/*
 * Holds three messages about sims: a failure notice tied to a request handle, a record describing
 * one sim, and a list of such records.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class ServerResponseFailed : ProtoMessageBase<ServerResponseFailed> {
        /// <summary>
        /// Numbering starts at 1, so SelectMixerInteraction = 1, CancelSuperInteraction = 2 and
        /// SelectMixerInvalid = 3.
        /// </summary>
        public enum ServerResponseFailedReason {
            SelectMixerInteraction = 1,
            CancelSuperInteraction,
            SelectMixerInvalid
        }

        [ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint Handle { get; set; }
        /// <summary>
        /// Reason is a plain uint rather than the enum type, so callers cast it to
        /// ServerResponseFailedReason; its default of 0 matches no enum member.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(2, ValueTypes.UInt32)]
        public uint Reason { get; set; }
    }

    public class SimPB : ProtoMessageBase<SimPB> {
        /// <summary>
        /// Normal is set to 0 explicitly and the rest follow implicitly up to PetMissing = 7, so
        /// the DefaultValue(0) on SelectorVisualType means Normal.
        /// </summary>
        public enum SimPBSelectorVisualType {
            Normal = 0,
            Other,
            Baby,
            AtWork,
            LateForWork,
            MissingActiveWork,
            AtDaycare,
            PetMissing
        }

        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong Id { get; set; }
        [DefaultValue(null)]
        [ProtoMember(2, ValueTypes.Message)]
        public DRASANEX.Sims4.S4Common.GameInstanceInfoPB InstanceInfo { get; set; }
        [DefaultValue(null)]
        [ProtoMember(3, ValueTypes.String)]
        public string Firstname { get; set; }
        [DefaultValue(null)]
        [ProtoMember(4, ValueTypes.String)]
        public string Lastname { get; set; }
        [DefaultValue(false)]
        [ProtoMember(5, ValueTypes.Bool)]
        public bool AtWork { get; set; }
        [DefaultValue(false)]
        [ProtoMember(6, ValueTypes.Bool)]
        public bool IsSelectable { get; set; }
        [DefaultValue(0)]
        [ProtoMember(7, ValueTypes.Enum)]
        public SimPBSelectorVisualType SelectorVisualType { get; set; }
        [DefaultValue(0)]
        [ProtoMember(8, ValueTypes.UInt32)]
        public uint CareerCategory { get; set; }
        [DefaultValue(false)]
        [ProtoMember(9, ValueTypes.Bool)]
        public bool CanCareForToddlerAtHome { get; set; }
    }

    public class UpdateSelectableSims : ProtoMessageBase<UpdateSelectableSims> {
        /// <summary>
        /// Repeated embedded SimPB entries, one per sim.
        /// </summary>
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SimPB[] Sims { get; set; }
    }
}
