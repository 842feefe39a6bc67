/*
 * Declares a protobuf Schedule message as a repeated list of nested ScheduleEntry messages. Each
 * entry gives the days it applies to, a start hour and minute, a float duration and a shift type.
 * Both nested enums are stored as their numeric values, so the order of their members is part of
 * the saved format.
 */
using ProtoBuffer.Serialization;
using System.ComponentModel;


namespace DRASANEX.Sims4.S4Common
{
    public class Schedule : ProtoMessageBase<Schedule>
    {
        public class ScheduleEntry : ProtoMessageBase<ScheduleEntry>
        {
            public enum ScheduleEntryScheduleShiftType
            {
                AllDay,
                Morning,
                Evening,
            }

            public enum ScheduleDay
            {
                Sunday,
                Monday,
                Tuesday,
                Wednesday,
                Thursday,
                Friday,
                Saturday,
            }

            /// <summary>
            /// A packed repeated enum, so all days go into one length-delimited run of varints. For
            /// example, Monday and Wednesday become the values 1 and 3 under the single key (1
            /// &lt;&lt; 3) | 2 = 10, with a 2-byte payload.
            /// </summary>
            [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Array)]
            public ScheduleEntry.ScheduleDay[] Days
            {
                get;
                set;
            }

            [ProtoMember(2, ValueTypes.UInt32)]
            [DefaultValue(0)]
            public uint StartHour
            {
                get;
                set;
            }

            [ProtoMember(3, ValueTypes.UInt32)]
            [DefaultValue(0)]
            public uint StartMinute
            {
                get;
                set;
            }

            [ProtoMember(4, ValueTypes.Single)]
            [DefaultValue(0f)]
            public float Duration
            {
                get;
                set;
            }
        
            /// <summary>
            /// The integer default 0 corresponds to AllDay, the enum's zero member.
            /// </summary>
            [ProtoMember(5, ValueTypes.Enum)]
            [DefaultValue(0)]
            public ScheduleEntry.ScheduleEntryScheduleShiftType ScheduleShiftType
            {
                get;
                set;
            }
        }

        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public Schedule.ScheduleEntry[] ScheduleEntries
        {
            get;
            set;
        }
    }
}
