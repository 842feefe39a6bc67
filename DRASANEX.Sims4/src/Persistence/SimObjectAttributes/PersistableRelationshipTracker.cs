/*
 * Protobuf message that only wraps repeated PersistableRelationship messages;
 * PersistableSimInfoAttributes nests it as field 1.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableRelationshipTracker : ProtoMessageBase<PersistableRelationshipTracker>
	{
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public PersistableRelationship[] Relationships
		{
			get;
			set;
		}
	}
}
