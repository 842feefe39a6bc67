/*
 * Defines the description of one whim as sent in SetCurrentWhims: an id; a localized name, tooltip
 * and reason; a score; an icon key; progress counts; a target sim; a mood id; several flags; and a
 * whim type. It is data only, and the type does not relate the counts, flags or type to each
 * other.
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
    public class WhimGoal : ProtoMessageBase<WhimGoal>
    {
        [ProtoMember(1, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0)]
        public ulong WhimGuid64 { get; set; }

        /// <summary>
        /// The name, tooltip and tooltip reason are separate nested LocalizedString messages, each
        /// null on a new instance.
        /// </summary>
        [ProtoMember(2, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public LocalizedString WhimName { get; set; }

        [ProtoMember(3, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint WhimScore { get; set; }

        [ProtoMember(4, (ProtoBuffer.Serialization.ValueTypes) 8)]
        [DefaultValue(false)]
        public bool WhimNoncancel { get; set; }

        [ProtoMember(5, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public ResourceKey WhimIconKey { get; set; }

        /// <summary>
        /// WhimGoalCount and WhimCurrentCount are separate unsigned fields defaulting to 0. Nothing
        /// here keeps the current count at or below the goal count, so a reader showing progress
        /// such as 2 of 5 has to handle a goal of 0.
        /// </summary>
        [ProtoMember(6, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint WhimGoalCount { get; set; }

        [ProtoMember(7, (ProtoBuffer.Serialization.ValueTypes) 13)]
        [DefaultValue(0)]
        public uint WhimCurrentCount { get; set; }

        [ProtoMember(8, (ProtoBuffer.Serialization.ValueTypes) 6)]
        [DefaultValue(0L)]
        public ulong WhimTargetSim { get; set; }

        [ProtoMember(9, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public LocalizedString WhimTooltip { get; set; }

        [ProtoMember(10, (ProtoBuffer.Serialization.ValueTypes) 8)]
        [DefaultValue(false)]
        public bool WhimEmotional { get; set; }

        [ProtoMember(11, (ProtoBuffer.Serialization.ValueTypes) 4)]
        [DefaultValue(0L)]
        public ulong WhimMoodGuid64 { get; set; }

        [ProtoMember(12, (ProtoBuffer.Serialization.ValueTypes) 11)]
        [DefaultValue((object) null)]
        public LocalizedString WhimTooltipReason { get; set; }

        [ProtoMember(13, (ProtoBuffer.Serialization.ValueTypes) 8)]
        [DefaultValue(false)]
        public bool WhimLocked { get; set; }

        [ProtoMember(14, (ProtoBuffer.Serialization.ValueTypes) 14)]
        [DefaultValue(0)]
        public WhimGoal.WhimGoalWhimType WhimType { get; set; }

        public WhimGoal()
        {
        }

        /// <summary>
        /// Default is 0 and Dare is 1, set by declaration order, so the WhimType field's declared
        /// default of 0 selects Default.
        /// </summary>
        public enum WhimGoalWhimType
        {
            Default,
            Dare,
        }
    }
}
