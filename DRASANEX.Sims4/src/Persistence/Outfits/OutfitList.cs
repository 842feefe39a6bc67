/*
 * Wraps a repeated list of OutfitData messages under tag 1.
 */
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Outfits
{
	public class OutfitList : ProtoMessageBase<OutfitList>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public OutfitData[] Outfits
		{
			get;
			set;
		}
	}
}
