/*
 * Declares the protobuf messages for a Sim's event and achievement progress.
 * PersistableEventDataTracker is the root. It holds id lists of completed milestones and
 * objectives, unlocked hidden tracks, timed aspirations, per-milestone completion counts and added
 * objectives. It also nests one EventDataObject, which groups the counters by kind, such as
 * situations, money, time, interactions, relationships, tags, careers, club activity and moods.
 * Most leaf counters reuse the generic EventData_EnumToAmount pair, so one shape serves several
 * lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    /// <summary>
    /// Pairs a milestone id with how many times it was completed, for milestones that can be
    /// completed more than once.
    /// </summary>
    public class MilestoneCompletionCount : ProtoMessageBase<MilestoneCompletionCount>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong MilestoneGuid
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint CompletionCount
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Field numbers start at 5, so data written under 1 to 4 is not mapped to any property here.
    /// </summary>
    public class TimedAspiration : ProtoMessageBase<TimedAspiration>
    {
        /// <summary>
        /// Marked Required, so it has no DefaultValue, unlike the optional fields. Every serialized
        /// entry is expected to carry both this and EndTime.
        /// </summary>
        [ProtoMember(5, Kind=LabelKinds.Required, ValueType=ValueTypes.Fixed64)]
        public ulong Aspiration
        {
            get;
            set;
        }

        [ProtoMember(6, Kind=LabelKinds.Required, ValueType=ValueTypes.UInt64)]
        public ulong EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// Optional. When the field is absent, the value is false.
        /// </summary>
        [ProtoMember(7, ValueType=ValueTypes.Bool), DefaultValue(false)]
        public bool Completed
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Attaches extra objective ids to one milestone. ObjectiveGuids is a plain UInt64 list in the
    /// same style as the tracker's id lists.
    /// </summary>
    public class AdditionalObjectives : ProtoMessageBase<AdditionalObjectives>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong MilestoneGuid
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.List, PackMode=ProtoPackMode.DataPackOpen, ValueType=ValueTypes.UInt64)]
        public ulong[] ObjectiveGuids
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The id lists hold raw UInt64 ids, and nothing here prevents duplicates. The message lists
    /// nest richer per-item records.
    /// </summary>
    public class PersistableEventDataTracker : ProtoMessageBase<PersistableEventDataTracker>
    {
        [ProtoMember(1, Kind=LabelKinds.List, PackMode=ProtoPackMode.DataPackOpen, ValueType=ValueTypes.UInt64)]
        public ulong[] MilestonesCompleted
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.List, PackMode=ProtoPackMode.DataPackOpen, ValueType=ValueTypes.UInt64)]
        public ulong[] ObjectivesCompleted
        {
            get;
            set;
        }

        /// <summary>
        /// The single container for all counter data. It is a nested message, so its fields are
        /// numbered independently of this tracker.
        /// </summary>
        [ProtoMember(3, ValueType=ValueTypes.Message), DefaultValue(null)]
        public EventDataObject Data
        {
            get;
            set;
        }

        [ProtoMember(4, Kind=LabelKinds.List, PackMode=ProtoPackMode.DataPackOpen, ValueType=ValueTypes.UInt64)]
        public ulong[] UnlockedHiddenAspirationTracks
        {
            get;
            set;
        }

        /// <summary>
        /// Each entry is a TimedAspiration with its required aspiration id and end time.
        /// </summary>
        [ProtoMember(5, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public TimedAspiration[] TimedAspirations
        {
            get;
            set;
        }

        [ProtoMember(6, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public MilestoneCompletionCount[] MilestoneCompletionCounts
        {
            get;
            set;
        }

        [ProtoMember(7, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public AdditionalObjectives[] AdditionalObjectives
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Groups counters by category. Most lists reuse EventData_EnumToAmount, so SimoleonData,
    /// TimeData and BucksData share one entry shape and are told apart only by their field number
    /// (3, 4 or 16). No property uses number 7.
    /// </summary>
    public class EventDataObject : ProtoMessageBase<EventDataObject>
    {
        [ProtoMember(1, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_SituationData[] SituationData
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_Objective_Data[] ObjectiveData
        {
            get;
            set;
        }

        [ProtoMember(3, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_EnumToAmount[] SimoleonData
        {
            get;
            set;
        }

        [ProtoMember(4, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_EnumToAmount[] TimeData
        {
            get;
            set;
        }

        [ProtoMember(5, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_NamedData[] InteractionData
        {
            get;
            set;
        }

        [ProtoMember(6, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_RelationshipData[] RelationshipData
        {
            get;
            set;
        }

        /// <summary>
        /// Plain id list rather than messages. It uses number 8 because 7 is not declared here.
        /// </summary>
        [ProtoMember(8, Kind=LabelKinds.List, PackMode=ProtoPackMode.DataPackOpen, ValueType=ValueTypes.UInt64)]
        public ulong[] TravelData
        {
            get;
            set;
        }

        [ProtoMember(9, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_TagData[] TagData
        {
            get;
            set;
        }

        [ProtoMember(10, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_CareerData[] CareerData
        {
            get;
            set;
        }

        /// <summary>
        /// Each entry records the starting values for one objective, so progress can be measured
        /// relative to them.
        /// </summary>
        [ProtoMember(11, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_RelativeStartingData[] RelativeStartData
        {
            get;
            set;
        }

        /// <summary>
        /// The single-message fields from 12 to 15 are one record each, not lists.
        /// </summary>
        [ProtoMember(12, ValueType=ValueTypes.Message), DefaultValue(null)]
        public EventData_ClubBucksEarned ClubBucksData
        {
            get;
            set;
        }

        [ProtoMember(13, ValueType=ValueTypes.Message), DefaultValue(null)]
        public EventData_TimeInClubGathering TimeInGatherings
        {
            get;
            set;
        }

        [ProtoMember(14, ValueType=ValueTypes.Message), DefaultValue(null)]
        public EventData_EncouragedInteractions EncouragedInteractionsStarted
        {
            get;
            set;
        }

        [ProtoMember(15, ValueType=ValueTypes.Message), DefaultValue(null)]
        public EventData_Moods MoodData
        {
            get;
            set;
        }

        /// <summary>
        /// Same entry shape as SimoleonData and TimeData, under its own field number 16.
        /// </summary>
        [ProtoMember(16, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_EnumToAmount[] BucksData
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Keys a list of starting values by a 64-bit objective id. The list order is kept as written.
    /// </summary>
    public class EventData_RelativeStartingData : ProtoMessageBase<EventData_RelativeStartingData>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong ObjectiveGuid64
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.List, PackMode=ProtoPackMode.DataPackOpen, ValueType=ValueTypes.UInt64)]
        public ulong[] StartingValues
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One named situation with a list of result records. Each result holds its own enum-to-amount
    /// list, which makes a three-level nesting.
    /// </summary>
    public class EventData_SituationData : ProtoMessageBase<EventData_SituationData>
    {
        [ProtoMember(1, ValueType=ValueTypes.String), DefaultValue(null)]
        public string Name
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_SituationEnums[] Results
        {
            get;
            set;
        }
    }

    /// <summary>
    /// ResultEnum is a uint code. EnumQuality attaches amounts to it, using the shared pair
    /// message.
    /// </summary>
    public class EventData_SituationEnums : ProtoMessageBase<EventData_SituationEnums>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint ResultEnum
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_EnumToAmount[] EnumQuality
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Same layout as EventData_RelationshipData: a uint key followed by a list of enum-to-amount
    /// pairs.
    /// </summary>
    public class EventData_TagData : ProtoMessageBase<EventData_TagData>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint TagEnum
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_EnumToAmount[] Enums
        {
            get;
            set;
        }
    }

    public class EventData_RelationshipData : ProtoMessageBase<EventData_RelationshipData>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint RelationshipId
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_EnumToAmount[] Enums
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Name plus two unsigned 64-bit totals. Neither total can hold a negative value.
    /// </summary>
    public class EventData_CareerData : ProtoMessageBase<EventData_CareerData>
    {
        [ProtoMember(1, ValueType=ValueTypes.String), DefaultValue(null)]
        public string Name
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong Time
        {
            get;
            set;
        }

        [ProtoMember(3, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong Money
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Enum here is UInt64, while EventData_EnumToAmount.Enum is UInt32, so the two types do not
    /// share keys without a cast.
    /// </summary>
    public class EventData_Objective_Data : ProtoMessageBase<EventData_Objective_Data>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt64), DefaultValue(0)]
        public ulong Enum
        {
            get;
            set;
        }

        [ProtoMember(2, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint Amount
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed64 list, so each id takes eight bytes, unlike the UInt64 id lists above.
        /// </summary>
        [ProtoMember(3, Kind=LabelKinds.List, PackMode=ProtoPackMode.DataPackOpen, ValueType=ValueTypes.Fixed64)]
        public ulong[] Ids
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Same shape as EventData_TagData, but keyed by a string name instead of a uint.
    /// </summary>
    public class EventData_NamedData : ProtoMessageBase<EventData_NamedData>
    {
        [ProtoMember(1, ValueType=ValueTypes.String), DefaultValue(null)]
        public string Name
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public EventData_EnumToAmount[] Enums
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The shared key-to-amount pair used by most EventDataObject lists and by the nested
    /// situation, tag, relationship and named records.
    /// </summary>
    public class EventData_EnumToAmount : ProtoMessageBase<EventData_EnumToAmount>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint Enum
        {
            get;
            set;
        }

        /// <summary>
        /// Signed Int64, so amounts can be negative. Under standard protobuf varint encoding, a
        /// negative Int64 takes ten bytes, for example -1.
        /// </summary>
        [ProtoMember(2, ValueType=ValueTypes.Int64), DefaultValue(0)]
        public long Amount
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The four single-value wrappers that follow each carry one uint counter, wrapped as a message
    /// so it can sit in its own EventDataObject field.
    /// </summary>
    public class EventData_ClubBucksEarned : ProtoMessageBase<EventData_ClubBucksEarned>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint Amount
        {
            get;
            set;
        }
    }

    public class EventData_TimeInClubGathering : ProtoMessageBase<EventData_TimeInClubGathering>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint SimMinutes
        {
            get;
            set;
        }
    }

    public class EventData_EncouragedInteractions : ProtoMessageBase<EventData_EncouragedInteractions>
    {
        [ProtoMember(1, ValueType=ValueTypes.UInt32), DefaultValue(0)]
        public uint InteractionsStarted
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Both fields are Required. A mood id and the last time the Sim was in that mood.
    /// </summary>
    public class MoodData : ProtoMessageBase<MoodData>
    {
        [ProtoMember(1, Kind=LabelKinds.Required, ValueType=ValueTypes.UInt64)]
        public ulong Mood
        {
            get;
            set;
        }

        [ProtoMember(2, Kind=LabelKinds.Required, ValueType=ValueTypes.UInt64)]
        public ulong LastTimeInMood
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The property is named MoodData like its element type. Inside this class, C# resolves the
    /// name by context, as a type or as the property.
    /// </summary>
    public class EventData_Moods : ProtoMessageBase<EventData_Moods>
    {
        [ProtoMember(1, Kind=LabelKinds.List, ValueType=ValueTypes.Message)]
        public MoodData[] MoodData
        {
            get;
            set;
        }
    }
}
