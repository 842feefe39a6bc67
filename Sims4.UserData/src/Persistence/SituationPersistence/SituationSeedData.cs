/*
 * Describes a saved situation as a tree of protobuf-net-tagged classes. The seed carries ids,
 * host, purpose, duration and timing, sim-to-job assignments, job and role-state pairs, optional
 * simple or complex phase data, and a goal tracker with chains, minor goals, a main goal and
 * completed goals. A member equal to its DefaultValue is not written, and a member missing on read
 * keeps whatever value the constructor gave it. Zero, false and null already match a fresh object,
 * so only the two non-zero defaults need constructors.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.SituationPersistence
{
    public class SituationSeedData
    {
        /// <summary>
        /// Starts MainGoalVisibility at true to match DefaultValue(true): a true value is not
        /// written, so when tag 20 is absent the property must already be true, or a visible main
        /// goal would read back as hidden.
        /// </summary>
        public SituationSeedData()
        {
            this.MainGoalVisibility = true;
        }

        [ProtoMember(1)]
        public ulong SituationTypeId { get; set; }
        [ProtoMember(2)]
        public ulong SituationId { get; set; }
        /// <summary>
        /// DefaultValue(0) here and on the other numeric members equals the zero a new object
        /// starts with, so zero values are left out of the output and read back as zero.
        /// </summary>
        [ProtoMember(3)]
        [DefaultValue(0)]
        public uint SeedPurpose { get; set; }
        [ProtoMember(4)]
        [DefaultValue(false)]
        public bool InviteOnly { get; set; }
        [ProtoMember(5)]
        [DefaultValue(0)]
        public ulong HostSimId { get; set; }
        /// <summary>
        /// This list and JobsAndRoleStates stay null after reading when no entries were written, so
        /// code using them must handle null.
        /// </summary>
        [ProtoMember(6)]
        public List<SituationAssignmentData> Assignments { get; set; }
        [ProtoMember(7)]
        [DefaultValue(false)]
        public bool UserFacing { get; set; }
        [ProtoMember(8)]
        [DefaultValue(0)]
        public float Duration { get; set; }
        [ProtoMember(9)]
        [DefaultValue(0)]
        public ulong ZoneId { get; set; }
        [ProtoMember(10)]
        public List<SituationJobAndRoleState> JobsAndRoleStates { get; set; }
        [ProtoMember(11)]
        [DefaultValue(0)]
        public ulong CreateTime { get; set; }
        [ProtoMember(12)]
        [DefaultValue(0)]
        public float Score { get; set; }
        /// <summary>
        /// SimpleData and ComplexData are nested messages defaulting to null; a null one is not
        /// written, and an absent one reads back as null.
        /// </summary>
        [ProtoMember(13)]
        [DefaultValue(null)]
        public SituationSimpleSeedlingData SimpleData { get; set; }
        [ProtoMember(14)]
        [DefaultValue(null)]
        public SituationComplexSeedlingData ComplexData { get; set; }
        [ProtoMember(15)]
        [DefaultValue(0)]
        public ulong FilterRequestingSimId { get; set; }
        [ProtoMember(16)]
        [DefaultValue(null)]
        public SituationGoalTrackerData GoalTrackerData { get; set; }
        [ProtoMember(17)]
        [DefaultValue(0)]
        public ulong StartTime { get; set; }
        [ProtoMember(18)]
        [DefaultValue(0)]
        public ulong ActiveHouseholdId { get; set; }
        [ProtoMember(19)]
        [DefaultValue(false)]
        public bool ScoringEnabled { get; set; }
        [ProtoMember(20)]
        [DefaultValue(true)]
        public bool MainGoalVisibility { get; set; }
    }

    /// <summary>
    /// Entries of SituationSeedData.Assignments; each pairs a sim id with a job type id plus
    /// purpose, role state, spawning, priority and preference values.
    /// </summary>
    public class SituationAssignmentData
    {
        [ProtoMember(1)]
        public ulong SimId { get; set; }
        [ProtoMember(2)]
        public ulong JobTypeId { get; set; }
        [ProtoMember(3)]
        [DefaultValue(0)]
        public uint Purpose { get; set; }
        [ProtoMember(4)]
        [DefaultValue(0)]
        public ulong RoleStateTypeId { get; set; }
        [ProtoMember(5)]
        [DefaultValue(0)]
        public uint SpawningOption { get; set; }
        [ProtoMember(6)]
        [DefaultValue(0)]
        public uint RequestPriority { get; set; }
        [ProtoMember(7)]
        [DefaultValue(false)]
        public bool ExpectationPreference { get; set; }
        [ProtoMember(8)]
        [DefaultValue(false)]
        public bool AcceptAlternateSim { get; set; }
        [ProtoMember(9)]
        [DefaultValue(0)]
        public uint CommonBlacklistCategories { get; set; }
        [ProtoMember(10)]
        [DefaultValue(false)]
        public bool ElevatedImportanceOverride { get; set; }
    }

    /// <summary>
    /// Entries of SituationSeedData.JobsAndRoleStates, pairing a job type id with a role state type
    /// id and an emotional loot actions id.
    /// </summary>
    public class SituationJobAndRoleState
    {
        [ProtoMember(1)]
        public ulong JobTypeId { get; set; }
        [ProtoMember(2)]
        public ulong RoleStateTypeId { get; set; }
        [ProtoMember(3)]
        [DefaultValue(0)]
        public ulong EmotionalLootActionsTypeId { get; set; }
    }

    public class SituationSimpleSeedlingData
    {
        [ProtoMember(1)]
        [DefaultValue(0)]
        public uint PhaseIndex { get; set; }
        [ProtoMember(2)]
        [DefaultValue(0)]
        public float RemainingPhaseTime { get; set; }
    }

    /// <summary>
    /// Both payloads are raw byte arrays passed through unparsed; null means the field is neither
    /// written nor read back.
    /// </summary>
    public class SituationComplexSeedlingData
    {
        [ProtoMember(1)]
        [DefaultValue(null)]
        public byte[] SituationCustomData { get; set; }
        [ProtoMember(2)]
        [DefaultValue(null)]
        public byte[] StateCustomData { get; set; }
    }

    /// <summary>
    /// Root of the goal state stored in SituationSeedData.GoalTrackerData; each CompletedGoals
    /// entry wraps a SituationGoalData with a goal set type id.
    /// </summary>
    public class SituationGoalTrackerData
    {
        [ProtoMember(1)]
        [DefaultValue(false)]
        public bool HasOfferedGoals { get; set; }
        [ProtoMember(2)]
        [DefaultValue(0)]
        public ulong InheritedTargetId { get; set; }
        [ProtoMember(3)]
        public List<SituationGoalChainData> Chains { get; set; }
        [ProtoMember(4)]
        public List<SituationGoalData> MinorGoals { get; set; }
        [ProtoMember(5)]
        [DefaultValue(null)]
        public SituationGoalData MainGoal { get; set; }
        [ProtoMember(6)]
        public List<CompletedSituationGoalData> CompletedGoals { get; set; }
    }

    public class SituationGoalChainData
    {
        /// <summary>
        /// Starts DisplayPosition at -1 because -1 is never written and nothing is assigned when
        /// tag 4 is missing; without this, an unwritten position would read back as 0.
        /// </summary>
        public SituationGoalChainData()
        {
            this.DisplayPosition = -1;
        }
        [ProtoMember(1)]
        [DefaultValue(0)]
        public ulong StartingGoalSetTypeId { get; set; }
        [ProtoMember(2)]
        [DefaultValue(0)]
        public ulong ChosenGoalSetTypeId { get; set; }
        [ProtoMember(3)]
        [DefaultValue(0)]
        public ulong ChainId { get; set; }
        /// <summary>
        /// The property starts at -1 after construction, matching its DefaultValue.
        /// </summary>
        [ProtoMember(4)]
        [DefaultValue(-1)]
        public int DisplayPosition { get; set; }
    }

    /// <summary>
    /// A single goal's state, used in the tracker's lists, as its main goal and inside
    /// CompletedSituationGoalData; CustomData is an unparsed byte blob.
    /// </summary>
    public class SituationGoalData
    {
        [ProtoMember(1)]
        public ulong GoalTypeId { get; set; }
        [ProtoMember(2)]
        [DefaultValue(0)]
        public ulong ActorId { get; set; }
        [ProtoMember(3)]
        [DefaultValue(0)]
        public uint Count { get; set; }
        [ProtoMember(4)]
        [DefaultValue(false)]
        public bool Completed { get; set; }
        [ProtoMember(5)]
        [DefaultValue(0)]
        public ulong ChainId { get; set; }
        [ProtoMember(6)]
        [DefaultValue(null)]
        public byte[] CustomData { get; set; }
        [ProtoMember(7)]
        [DefaultValue(false)]
        public bool Locked { get; set; }
        [ProtoMember(8)]
        [DefaultValue(0)]
        public ulong CompletedTime { get; set; }
        [ProtoMember(9)]
        [DefaultValue(0)]
        public ulong TargetId { get; set; }
        [ProtoMember(10)]
        [DefaultValue(0)]
        public ulong SecondaryTargetId { get; set; }
    }

    /// <summary>
    /// Pairs a goal with a goal set type id; a null SituationGoal is not written and reads back as
    /// null.
    /// </summary>
    public class CompletedSituationGoalData
    {
        [ProtoMember(1)]
        [DefaultValue(null)]
        public SituationGoalData SituationGoal { get; set; }
        [ProtoMember(2)]
        [DefaultValue(0)]
        public ulong ChosenGoalSetTypeId { get; set; }
    }
}
