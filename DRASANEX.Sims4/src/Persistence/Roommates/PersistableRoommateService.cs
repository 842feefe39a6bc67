/*
 * Holds roommate service state as a repeated list of per-zone RoommateData entries and a single
 * RoommateAdInfo.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Roommates
{
	public class PersistableRoommateService : ProtoMessageBase<PersistableRoommateService>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public RoommateData[] RoommateDatas
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Message), DefaultValue(null)]
		public RoommateAdInfo AdInfo
		{
			get;
			set;
		}
	}
}
