/*
 * Stores sim relationships as a graph. The root holds an array of nodes; each node carries a sim
 * id, names, genus data and its own outgoing edges, and each edge names its target by a 64-bit
 * node id and carries a 64-bit data value. Because edges hold ids rather than nested nodes, the
 * encoded tree stays flat, and cycles between sims need no recursion.
 */
#pragma warning disable 1591
using System;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.FileSerialization {
    public class GenusData : ProtoMessageBase<GenusData> {
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Gender {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Age {
            get;
            set;
        }

        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint ExtendedSpecies {
            get;
            set;
        }

        /// <summary>
        /// The global:: prefix is needed because, inside DRASANEX.Sims4, a bare Sims4 would resolve
        /// to DRASANEX.Sims4 rather than to the top-level Sims4 namespace that holds OccultType.
        /// </summary>
        [ProtoMember(4, ValueTypes.Enum)]
        [DefaultValue(0)]
        public global::Sims4.Common.Enums.OccultType OccultType {
            get;
            set;
        }
    }

    public class SimRelationshipEdge : ProtoMessageBase<SimRelationshipEdge> {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Optional)]
        public ulong TargetNodeId {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong EdgeData {
            get;
            set;
        }
    }

    public class SimRelationshipNode : ProtoMessageBase<SimRelationshipNode> {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Optional)]
        public ulong NodeId {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong SimId {
            get;
            set;
        }

        [ProtoMember(3, ValueTypes.Object)]
        [DefaultValue(null)]
        public GenusData Genus {
            get;
            set;
        }

        [ProtoMember(4, ValueTypes.String)]
        [DefaultValue(null)]
        public string FirstName {
            get;
            set;
        }

        [ProtoMember(5, ValueTypes.String)]
        [DefaultValue(null)]
        public string LastName {
            get;
            set;
        }

        /// <summary>
        /// Only outgoing edges are stored, so finding which nodes point at a given node means
        /// scanning the OutgoingEdges of every node.
        /// </summary>
        [ProtoMember(6, ValueTypes.Object, Kind = LabelKinds.Array)]
        public SimRelationshipEdge[] OutgoingEdges {
            get;
            set;
        }
    }

    public class SimRelationshipGraphData : ProtoMessageBase<SimRelationshipGraphData> {
        [ProtoMember(1, ValueTypes.Object, Kind = LabelKinds.Array)]
        public SimRelationshipNode[] Nodes {
            get;
            set;
        }
    }
}
