/*
 * Holds why and when a roommate leaves as a protobuf message with three optional fields: an
 * unsigned 64-bit reason, an unsigned 64-bit total time and a warned flag. Each field is
 * identified on the wire by its number, and each defaults to zero or false.
 */
namespace DRASANEX.Sims4.Persistence.Roommates
{
    public class RoommateLeaveReasonInfo : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.Roommates.RoommateLeaveReasonInfo>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong Reason { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong TotalTime { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Bool), System.ComponentModel.DefaultValue(false)]
        public bool BeenWarned { get; set; }

        public RoommateLeaveReasonInfo()
            : base()
        {
        }
    }
}
