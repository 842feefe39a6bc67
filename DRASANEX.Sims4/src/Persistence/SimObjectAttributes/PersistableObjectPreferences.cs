/*
 * Protobuf message that only wraps a repeated list of ObjectPreference messages as field 1.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableObjectPreferences : ProtoMessageBase<PersistableObjectPreferences>
	{
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public ObjectPreference[] Preferences
		{
			get;
			set;
		}
	}
}
