/*
 * Protobuf message that only wraps a repeated Statistic list as field 1, nested as
 * StatisticsTracker.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableStatisticsTracker : ProtoMessageBase<PersistableStatisticsTracker>
	{
		[ProtoMember(1, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public Statistic[] Statistics
		{
			get;
			set;
		}
	}
}
