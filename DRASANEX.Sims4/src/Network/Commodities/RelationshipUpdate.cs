using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.UI;
using DRASANEX.Sims4.Network.Consts;

namespace DRASANEX.Sims4.Network.Commodities
{
    /// <summary>
    /// This is for updating the relationship of a sim to another entity (sim or object).
    /// 
    /// The algorithm for updating a relationship is
    /// 1.) if the relationship does not yet exist, set all the values send up from the backend
    /// 2.) else, update the existing values based on whatever values changed.  Some values don't change very frequently
    ///     so want to make sure we update: 
    ///      - relationship score
    ///      - relationship bits
    ///      
    /// </summary>
    public class RelationshipUpdate : ProtoMessageBase<RelationshipUpdate>
    {
        /// <summary>
        /// The absolute score of the relationship.
        /// </summary>
        [ProtoMember(1, ValueTypes.Float)]
        [DefaultValue((float)0.0)]
        public float Score { get; set; }

        /// <summary>
        /// Any relationship bits that are currently active between the sims.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public ulong[] BitIds { get; set; }

        /// <summary>
        /// Any tracks that are currently present between the two sims.
        /// </summary>
        [ProtoMember(5, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public ulong[] TrackBitIds { get; set; }

        /// <summary>
        /// The sim id of the relationship 
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong ActorSimId { get; set; }


        /// <summary>
        /// The sim id of the relationship 
        /// </summary>
        [ProtoMember(4, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong TargetSimId { get; set; }

        /// <summary>
        /// Any Handshakes between a pair of sims that are satisfied by interactions or other actors
        /// </summary>
        [ProtoMember(6, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public ulong[] HandshakeBitIds { get; set; }

        /// <summary>
        /// Any tracks that are currently present between the two sims.
        /// </summary>
        [ProtoMember(7, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public RelationshipTrack[] Tracks { get; set; }

        /// <summary>
        /// Any Traits known by an associated Sim
        /// </summary>
        [ProtoMember(8, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public ulong[] KnownTraitIds { get; set; }

        /// <summary>
        /// Lets the relationship panel or sim info panel query about this object. Was added to support
        /// multiple relationship panels. We anticipate that relationship updates in general will need
        /// to be replaced by a protocol that speaks in terms of ManagerObjectIds and not SimIds.
        /// </summary>
        [ProtoMember(9, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public ManagerObjectId TargetId { get; set; }

        /// <summary>
        /// This is to allow us to have multiple panels... It allows us to know our true target. in
        /// many cases we've used Target InstanceId as the TargetSimID.
        /// </summary>
        [ProtoMember(10, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong TargetInstanceId { get; set; }

        /// <summary>
        /// Optional cache of SignificantOtherRelationshipTrack Instance Id on backend
        /// </summary>
        [ProtoMember(11, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong TargetSimSignificantOtherId { get; set; }

        /// <summary>
        /// Number of traits on the P2P relationship
        /// </summary>
        [ProtoMember(12, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint NumTraits { get; set; }

        /// <summary>
        /// Any CareerTracks known by an associated Sim
        /// </summary>
        [ProtoMember(13, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public ulong[] KnownCareertrackIds { get; set; }

        /// <summary>
        /// The server-side, in-game, time at which the relationship was updated last, aka GT Sim Tick 
        /// </summary>
        [ProtoMember(14, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong LastUpdateTime { get; set; }

        /// <summary>
        /// Any statistics known by an associated Sim
        /// </summary>
        [ProtoMember(15, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.PackAlways)]
        public ulong[] KnownStatIds { get; set; }

        /// <summary>
        /// The Target's Overridden, localized icon information. 
        /// </summary>
        [ProtoMember(16, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public IconInfo TargetIconOverride { get; set; }

        /// <summary>
        /// List of Relationship Bits with Custom Timeout.
        /// </summary>
        [ProtoMember(17, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public RelationshipBitUpdate[] BitUpdates { get; set; }

        /// <summary>
        /// The Id of the major relation track (if any) known by the associated sim.
        /// </summary>
        [ProtoMember(18, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong KnownMajorId { get; set; }

        /// <summary>
        /// Whether to play a visual accompanied by the relationship update.
        /// </summary>
        [ProtoMember(19, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool IsLoad { get; set; }
    }

    /// <summary>
    /// One entry of RelationshipUpdate.BitUpdates. BitId is Fixed64, which always takes eight bytes
    /// on the wire. The ids in RelationshipUpdate.BitIds are varint UInt64 and take one to ten
    /// bytes, depending on the value. The two fields hold the same kind of id but are decoded
    /// differently, so changing either type breaks the other side. EndTime has a declared default
    /// of 0, and a reader gets 0 when no end time was sent.
    /// </summary>
    public class RelationshipBitUpdate : ProtoMessageBase<RelationshipBitUpdate>
    {
        /// <summary>
        ///String hash of the relationship bit.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong BitId { get; set; }

        /// <summary>
        /// Estimated localtime at which this bit is expected to timeout.  This time will only
        /// change if:
        /// 1. the bit timeout is refreshed.
        /// 2. the bit's timeout is removed (e.g. set to NeverTimeout).
        /// 3. the bit is removed.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong EndTime { get; set; }
    }
}
