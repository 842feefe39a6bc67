/*
 * Persists a sim's organization state as protobuf. It uses two lists of entries keyed by OrgId
 * plus a list of ids. OrganizationStatusInfo pairs an org id with a membership status.
 * OrganizationActiveTasks pairs an org id with its TimedAspiration entries. The tracker also keeps
 * a packed list of unenrolled org ids. Nothing in these classes prevents duplicate OrgId values or
 * keeps an id out of both the status list and the unenrolled list.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class OrganizationStatusInfo : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.OrganizationStatusInfo>
    {
        /// <summary>
        /// This is the entry's key. With its zero default, an entry built without setting it
        /// carries org id zero.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong OrgId { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong MembershipStatus { get; set; }

        public OrganizationStatusInfo()
            : base()
        {
        }
    }

    public class OrganizationActiveTasks : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.OrganizationActiveTasks>
    {
        /// <summary>
        /// This uses the same org id key as OrganizationStatusInfo, so a status entry and a task
        /// entry match only through this value.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong OrgId { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.TimedAspiration[] ActiveTasks { get; set; }

        public OrganizationActiveTasks()
            : base()
        {
        }
    }

    public class PersistableOrganizationTracker : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableOrganizationTracker>
    {
        /// <summary>
        /// Status entries and task entries are independent lists, so an org may appear in one
        /// without appearing in the other.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.OrganizationStatusInfo[] OrgStatusMap { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.OrganizationActiveTasks[] TasksMap { get; set; }

        /// <summary>
        /// These are packed unsigned 64-bit ids, written as one length-delimited record and null on
        /// a new tracker.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public ulong[] UnenrolledOrgIds { get; set; }

        public PersistableOrganizationTracker()
            : base()
        {
        }
    }
}
