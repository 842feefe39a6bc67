/*
 * Protobuf message holding two repeated lists of the same StateComponentState name-hash pairs,
 * fields 1 and 2. The second is named for states before delinquency.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableStateComponent : ProtoMessageBase<PersistableStateComponent>
	{
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public StateComponentState[] States
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public StateComponentState[] StatesBeforeDelinquency
		{
			get;
			set;
		}
	}
}
