/*
 * Protobuf message describing one relationship track: its score, bit, id, popup priority, rate of
 * change, delta, panel visibility, track type, sentiment sign and duration, and a localized
 * archetype name.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Network.UI;

namespace DRASANEX.Sims4.Network.Commodities
{
    public class RelationshipTrack : ProtoMessageBase<RelationshipTrack>
    {
        /// <summary>
        /// This keeps a new instance consistent with the DefaultValue attributes on fields 8 and 9.
        /// Without it, VisibleInRelationshipPanel would start as false while its declared default
        /// is true.
        /// </summary>
        public RelationshipTrack()
        {
            VisibleInRelationshipPanel = true;
            TrackType = RelationshipTrackType.Relationship;
        }

        [ProtoMember(1, ValueTypes.Float, Kind = LabelKinds.Required)]
        public float TrackScore { get; set; }

        [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint TrackBitId { get; set; }

        [ProtoMember(3, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong TrackId { get; set; }

        [ProtoMember(4, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint TrackPopupPriority { get; set; }

        [ProtoMember(5, ValueTypes.Float)]
        [DefaultValue((float)0)]
        public float ChangeRate { get; set; }

        /// <summary>
        /// Field number 6 is unused here. Protobuf field numbers identify members on the wire, so
        /// existing numbers must not be renumbered.
        /// </summary>
        [ProtoMember(7, ValueTypes.Float)]
        [DefaultValue((float)0.0)]
        public float Delta { get; set; }

        [ProtoMember(8, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool VisibleInRelationshipPanel { get; set; }

        [ProtoMember(9, ValueTypes.Enum)]
        [DefaultValue(RelationshipTrackType.Relationship)]
        public RelationshipTrackType TrackType { get; set; }

        /// <summary>
        /// DefaultValue(0) means the enum member whose value is 0.
        /// </summary>
        [ProtoMember(10, ValueTypes.Enum)]
        [DefaultValue(0)]
        public SentimentSignType SignType { get; set; }

        [ProtoMember(11, ValueTypes.Enum)]
        [DefaultValue(0)]
        public SentimentDurationType DurationType { get; set; }

        [ProtoMember(12, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString ArchetypeName { get; set; }
    }
}
