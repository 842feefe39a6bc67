/*
 * Defines a message that carries a family tree as nested nodes rooted at one sim. Each
 * FamilyTreeNode holds a sim id, an optional spouse node, and arrays of nodes for parents,
 * children, siblings, grandparents, grandchildren, divorced spouses and dead spouses. Relatives
 * are expressed only by nesting whole nodes. Nothing in the types links nodes by SimId, and the
 * type does not limit how deep the nesting goes.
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
    public class ShowFamilyTree : ProtoMessageBase<ShowFamilyTree>
    {
        /// <summary>
        /// Null on a new instance, so a message holds no tree until a root is assigned.
        /// </summary>
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public ShowFamilyTree.FamilyTreeNode Root { get; set; }

        public ShowFamilyTree()
        {
        }

        /// <summary>
        /// The type refers to itself in every relation field, so a relative's node can carry its
        /// own relatives to any depth. How far the tree is filled is up to whoever builds it.
        /// </summary>
        public class FamilyTreeNode : ProtoMessageBase<ShowFamilyTree.FamilyTreeNode>
        {
            [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 6)]
            [DefaultValue(0)]
            public ulong SimId { get; set; }

            [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 11)]
            [DefaultValue((object) null)]
            public ShowFamilyTree.FamilyTreeNode Spouse { get; set; }

            /// <summary>
            /// This and the other relation arrays are null on a new node, not empty, since the
            /// constructor assigns nothing.
            /// </summary>
            [ProtoMember(3, (ProtoBuffer.Serialization.ValueTypes) 11, Kind = (LabelKinds) 3)]
            public ShowFamilyTree.FamilyTreeNode[] Parents { get; set; }

            [ProtoMember(4, (ProtoBuffer.Serialization.ValueTypes) 11, Kind = (LabelKinds) 3)]
            public ShowFamilyTree.FamilyTreeNode[] Children { get; set; }

            [ProtoMember(5, (ProtoBuffer.Serialization.ValueTypes) 11, Kind = (LabelKinds) 3)]
            public ShowFamilyTree.FamilyTreeNode[] Siblings { get; set; }

            [ProtoMember(6, (ProtoBuffer.Serialization.ValueTypes) 11, Kind = (LabelKinds) 3)]
            public ShowFamilyTree.FamilyTreeNode[] Grandparents { get; set; }

            [ProtoMember(7, (ProtoBuffer.Serialization.ValueTypes) 11, Kind = (LabelKinds) 3)]
            public ShowFamilyTree.FamilyTreeNode[] Grandchildren { get; set; }

            [ProtoMember(8, (ProtoBuffer.Serialization.ValueTypes) 11, Kind = (LabelKinds) 3)]
            public ShowFamilyTree.FamilyTreeNode[] DivorcedSpouses { get; set; }

            [ProtoMember(9, (ProtoBuffer.Serialization.ValueTypes) 11, Kind = (LabelKinds) 3)]
            public ShowFamilyTree.FamilyTreeNode[] DeadSpouses { get; set; }

            public FamilyTreeNode()
            {
            }
        }
    }
}
