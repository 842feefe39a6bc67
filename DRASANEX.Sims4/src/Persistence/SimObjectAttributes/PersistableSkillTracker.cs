/*
 * Protobuf message that only wraps a repeated list of Skill messages, field 1, nested as
 * SkillTracker.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableSkillTracker : ProtoMessageBase<PersistableSkillTracker>
	{
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public Skill[] Skills
		{
			get;
			set;
		}
	}
}
