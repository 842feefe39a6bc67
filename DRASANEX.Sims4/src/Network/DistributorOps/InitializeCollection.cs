/*
 * Protobuf message holding a repeated list of CollectionData records, a type taken from the
 * gameplay save-data namespace.
 */
using DRASANEX.Sims4.Persistence.GameplaySaveData;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class InitializeCollection : ProtoMessageBase<InitializeCollection> {
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public CollectionData[] HouseholdCollections { get; set; }
	}
}
