/*
 * Links a scholarship letter object to an applicant sim id and a scholarship id. Both are optional
 * unsigned 64-bit fields with zero defaults, so a new letter holds zero for each.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableScholarshipLetterComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableScholarshipLetterComponent>
    {
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong ApplicantSimId { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong ScholarshipId { get; set; }

        public PersistableScholarshipLetterComponent()
            : base()
        {
        }
    }
}
