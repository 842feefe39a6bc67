/*
 * Declares the protobuf message classes for saved situation state, nested as a tree.
 * AllSituationData holds repeated SituationSeedData seeds and SituationBlacklistData entries. Each
 * seed carries its assignments, job and role-state pairs, optional simple or complex seedling data
 * and a SituationGoalTrackerData. That tracker in turn holds goal chains, minor goals, a main goal
 * and completed goals. Each property's ProtoMember attribute fixes its field number and wire type,
 * so those numbers, not the property names or their order in the class, decide which stored bytes
 * land in which property. The classes hold no logic beyond three constructors that assign
 * defaults.
 */
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SituationPersistence
{
#region Set 1
    public class SituationGoalData : ProtoMessageBase<SituationGoalData>
    {
        /// <summary>
        /// Field numbers in this class run 1 to 11 with none reused; renumbering or reusing one
        /// makes data already written decode into the wrong property. Fixed64 always takes 8 bytes
        /// on the wire, which is smaller than a varint once an id reaches 2^56, where a varint
        /// needs 9 or 10 bytes.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong GoalTypeId
        {
	    get;
	    set;
        }

        [ProtoMember(2, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ActorId
        {
	    get;
	    set;
        }

        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Count
        {
	    get;
	    set;
        }

        [ProtoMember(4, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool Completed
        {
      	    get;
	    set;
        }

        [ProtoMember(5, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ChainId
        {
	    get;
	    set;
        }

        /// <summary>
        /// Kept as raw length-delimited bytes; nothing in this class gives them a structure.
        /// </summary>
        [ProtoMember(6, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] CustomData
        {
	    get;
	    set;
        }

        [ProtoMember(7, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool Locked
        {
	    get;
	    set;
        }

        /// <summary>
        /// Unlike the Fixed64 ids around it, this is a varint, so a small value such as 300 takes 2
        /// bytes rather than 8.
        /// </summary>
        [ProtoMember(8, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong CompletedTime
        {
	    get;
	    set;
        }

        [ProtoMember(9, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong TargetId
        {
	    get;
	    set;
        }

        [ProtoMember(10, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong SecondaryTargetId
        {
	    get;
	    set;
        }

        /// <summary>
        /// Goals nest recursively, because each sub-goal is a full SituationGoalData that can have
        /// its own SubGoals. Each element is written under key (11 &lt;&lt; 3) | 2 = 90, the
        /// length-delimited wire type that embedded messages use.
        /// </summary>
        [ProtoMember(11, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SituationGoalData[] SubGoals
        {
            get;
            set;
        }
    }
#endregion

#region Set 2
    public class CompletedSituationGoalData : ProtoMessageBase<CompletedSituationGoalData>
    {
        /// <summary>
        /// Embeds a whole SituationGoalData rather than an id, so a completed entry keeps the
        /// goal's own count, flags, targets and sub-goals alongside the goal set that was chosen.
        /// </summary>
        [ProtoMember(1, ValueTypes.Message)]
        [DefaultValue(null)]
        public SituationGoalData SituationGoal
        {
	    get;
	    set;
        }

        [ProtoMember(2, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ChosenGoalSetTypeId
        {
	    get;
	    set;
        }
    }

    public class SituationGoalChainData : ProtoMessageBase<SituationGoalChainData>
    {
        /// <summary>
        /// DefaultValueAttribute only describes a default and never assigns it, so this constructor
        /// sets DisplayPosition to -1 to match [DefaultValue(-1)]. Without it, a new instance would
        /// hold 0, which disagrees with the declared default.
        /// </summary>
        public SituationGoalChainData()
        {
            DisplayPosition = -1;
        }

        [ProtoMember(1, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong StartingGoalSetTypeId
        {
	    get;
	    set;
        }

        [ProtoMember(2, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ChosenGoalSetTypeId
        {
	    get;
	    set;
        }

        [ProtoMember(3, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ChainId
        {
	    get;
	    set;
        }

        /// <summary>
        /// Int32 is a plain varint, not zigzag, so a negative value such as the -1 default is
        /// sign-extended and takes 10 bytes whenever it is written.
        /// </summary>
        [ProtoMember(4, ValueTypes.Int32)]
        [DefaultValue(-1)]
        public int DisplayPosition
        {
	    get;
	    set;
        }        
    }

    public class SituationGoalTrackerData : ProtoMessageBase<SituationGoalTrackerData>
    {
        /// <summary>
        /// The members take the implicit values StandardGoalTracker = 0 and DynamicGoalTracker = 1,
        /// and the enum field stores those numbers. Inserting or reordering members therefore
        /// changes what existing data decodes to.
        /// </summary>
        public enum SituationGoalTrackerDataGoalTrackerType
        {
            StandardGoalTracker,
            DynamicGoalTracker,
        }

        /// <summary>
        /// Assigns StandardGoalTracker, which is also the enum's zero member and the declared
        /// DefaultValue, so the constructor, the zero value and the attribute all agree.
        /// </summary>
        public SituationGoalTrackerData()
        {
            GoalTrackerType = SituationGoalTrackerDataGoalTrackerType.StandardGoalTracker;
        }
            
        [ProtoMember(1, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool HasOfferedGoals
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong InheritedTargetId
        {
            get;
            set;
        }

        [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SituationGoalChainData[] Chains
        {
            get;
            set;
        }

        [ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SituationGoalData[] MinorGoals
        {
            get;
            set;
        }

        /// <summary>
        /// Only one main goal is held, as a single embedded message, while minor goals and
        /// completed goals are repeated lists.
        /// </summary>
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public SituationGoalData MainGoal
        {
            get;
            set;
        }

        [ProtoMember(6, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public CompletedSituationGoalData[] CompletedGoals
        {
            get;
            set;
        }

        [ProtoMember(7, ValueTypes.Enum)]
        [DefaultValue(SituationGoalTrackerDataGoalTrackerType.StandardGoalTracker)]
        public SituationGoalTrackerData.SituationGoalTrackerDataGoalTrackerType GoalTrackerType
        {
            get;
            set;
        }
    }
#endregion

#region Set 3
    public class SituationAssignmentData : ProtoMessageBase<SituationAssignmentData>
    {
        /// <summary>
        /// SimId and JobTypeId are the only required fields in this class; every other field
        /// declares a default of 0 or false.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong SimId
        {
	    get;
	    set;
        }

        [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong JobTypeId
        {
	    get;
	    set;
        }

        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint Purpose
        {
	    get;
	    set;
        }

        [ProtoMember(4, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong RoleStateTypeId
        {
	    get;
	    set;
        }

        [ProtoMember(5, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SpawningOption
        {
            get;
            set;
        }

        [ProtoMember(6, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint RequestPriority
        {
	    get;
	    set;
        }

        [ProtoMember(7, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ExpectationPreference
        {
	    get;
	    set;
        }

        [ProtoMember(8, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool AcceptAlternateSim
        {
	    get;
	    set;
        }

        [ProtoMember(9, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint CommonBlacklistCategories
        {
            get;
            set;
        }

        [ProtoMember(10, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ElevatedImportanceOverride
        {
	    get;
	    set;
        }

        [ProtoMember(11, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool Reservation
        {
	    get;
	    set;
        }
    }
#endregion

#region Set 4
    /// <summary>
    /// PhaseIndex is a varint, and RemainingPhaseTime is a single-precision float written as a
    /// fixed 4 bytes.
    /// </summary>
    public class SituationSimpleSeedlingData : ProtoMessageBase<SituationSimpleSeedlingData>
    {
        [ProtoMember(1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint PhaseIndex
        {
	    get;
	    set;
        }

        [ProtoMember(2, ValueTypes.Single)]
        [DefaultValue(0.0f)]
        public float RemainingPhaseTime
        {
  	    get;
	    set;
        }
    }

    /// <summary>
    /// Both fields are opaque length-delimited byte blobs with a null default; their contents are
    /// not interpreted here.
    /// </summary>
    public class SituationComplexSeedlingData : ProtoMessageBase<SituationComplexSeedlingData>
    {
        [ProtoMember(1, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] SituationCustomData
        {
	    get;
	    set;
        }

        [ProtoMember(2, ValueTypes.Bytes)]
        [DefaultValue(null)]
        public byte[] StateCustomData
        {
        	get;
        	set;
        }
    }
#endregion

#region Set 5
    /// <summary>
    /// JobTypeId and RoleStateTypeId are both required, so each entry pairs exactly one job with
    /// one role state. SituationSeedData keeps a repeated list of these entries.
    /// </summary>
    public class SituationJobAndRoleState : ProtoMessageBase<SituationJobAndRoleState>
    {
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong JobTypeId
        {
	    get;
	    set;
        }

        [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong RoleStateTypeId
        {
      	    get;
	    set;
        }

        [ProtoMember(3, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong EmotionalLootActionsTypeId
        {
      	    get;
	    set;
        }
    }
#endregion

#region Set 6
    public class SituationSeedData : ProtoMessageBase<SituationSeedData>
    {
        /// <summary>
        /// MainGoalVisibility declares a default of true, which differs from bool's own false, so
        /// the constructor has to assign it. Without this, a fresh seed would hold false while its
        /// attribute says true.
        /// </summary>
        public SituationSeedData()
        {
            MainGoalVisibility = true;
        }

        /// <summary>
        /// SituationTypeId and SituationId are the only required fields. Field numbers in this
        /// class run 1 to 21, and every one of them is part of the stored format.
        /// </summary>
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong SituationTypeId
        {
  	    get;
	    set;
        }

        [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong SituationId
        {
	    get;
	    set;
        }

        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SeedPurpose
        {
	    get;
	    set;
        }

        [ProtoMember(4, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool InviteOnly
        {
	    get;
	    set;
        }

        [ProtoMember(5, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong HostSimId
        {
	    get;
	    set;
        }

        [ProtoMember(6, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SituationAssignmentData[] Assignments
        {
            get;
            set;
        }

        [ProtoMember(7, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool UserFacing
        {
	    get;
	    set;
        }

        [ProtoMember(8, ValueTypes.Single)]
        [DefaultValue(0.0f)]
        public float Duration
        {
	    get;
	    set;
        }

        [ProtoMember(9, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ZoneId
        {
	    get;
	    set;
        }

        [ProtoMember(10, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SituationJobAndRoleState[] JobsAndRoleStates
        {
            get;
            set;
        }

        /// <summary>
        /// CreateTime and StartTime are varint UInt64 values, while the id fields around them use
        /// fixed 8-byte encoding.
        /// </summary>
        [ProtoMember(11, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong CreateTime
        {
      	    get;
	    set;
        }

        [ProtoMember(12, ValueTypes.Single)]
        [DefaultValue(0.0f)]
        public float Score
        {
	    get;
	    set;
        }

        /// <summary>
        /// SimpleData and ComplexData are separate optional messages, and as far as this class
        /// goes, either, both or neither may be present.
        /// </summary>
        [ProtoMember(13, ValueTypes.Message)]
        [DefaultValue(null)]
        public SituationSimpleSeedlingData SimpleData
        {
	    get;
	    set;
        }

        [ProtoMember(14, ValueTypes.Message)]
        [DefaultValue(null)]
        public SituationComplexSeedlingData ComplexData
        {
	    get;
	    set;
        }

        [ProtoMember(15, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong FilterRequestingSimId
        {
	    get;
	    set;
        }

        /// <summary>
        /// Embeds the entire goal tracker tree: chains, minor goals, the main goal and completed
        /// goals, each with its recursive sub-goals.
        /// </summary>
        [ProtoMember(16, ValueTypes.Message)]
        [DefaultValue(null)]
        public SituationGoalTrackerData GoalTrackerData
        {
	    get;
	    set;
        }

        [ProtoMember(17, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong StartTime
        {
	    get;
	    set;
        }

        [ProtoMember(18, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ActiveHouseholdId
        {
	    get;
	    set;
        }

        [ProtoMember(19, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ScoringEnabled
        {
	    get;
	    set;
        }

        [ProtoMember(20, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool MainGoalVisibility
        {
	    get;
	    set;
        }

        [ProtoMember(21, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong LinkedSimId
        {
	    get;
	    set;
        }
    }
#endregion

#region Set 7
    public class SituationBlacklistTagData : ProtoMessageBase<SituationBlacklistTagData>
    {
        /// <summary>
        /// Both fields are required varints. A blacklist entry is meaningful only as a tag together
        /// with its time.
        /// </summary>
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong Tag
        {
	    get;
	    set;
        }

        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong Time
        {
	    get;
	    set;
        }
    }

    public class SituationBlacklistData : ProtoMessageBase<SituationBlacklistData>
    {
        [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Required)]
        public ulong SimId
        {
	    get;
	    set;
        }

        /// <summary>
        /// Holds one SimId against a repeated list of tag and time pairs, so a single sim can carry
        /// many blacklisted tags.
        /// </summary>
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SituationBlacklistTagData[] TagData
        {
	    get;
	    set;
        }
    }
#endregion

#region Set 8
    public class AllSituationData : ProtoMessageBase<AllSituationData>
    {
        /// <summary>
        /// This is the outermost message, and no other class shown here refers to it. Seeds and
        /// BlacklistData are repeated lists, while LeaveSituationId and LeaveNowSituationId are
        /// single ids defaulting to 0.
        /// </summary>
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SituationSeedData[] Seeds
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong LeaveSituationId
        {
	    get;
	    set;
        }

        [ProtoMember(3, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong LeaveNowSituationId
        {
	    get;
	    set;
        }

        [ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public SituationBlacklistData[] BlacklistData
        {
            get;
            set;
        }
    }
#endregion
}
