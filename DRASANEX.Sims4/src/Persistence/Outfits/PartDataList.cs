/*
 * Wraps a repeated list of PartData messages; GeneticData uses it as its PartsList.
 */
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Outfits
{
	public class PartDataList : ProtoMessageBase<PartDataList>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PartData[] Parts
		{
			get;
			set;
		}
	}
}
