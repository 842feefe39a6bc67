/*
 * Protobuf message with two repeated lists of the same PersistableServiceRelationship type:
 * Relationships under tag 1 and ObjectRelationships under tag 2, kept apart only by tag.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableRelationshipService : ProtoMessageBase<PersistableRelationshipService>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableServiceRelationship[] Relationships { get; set; }

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableServiceRelationship[] ObjectRelationships { get; set; }
	}
}
