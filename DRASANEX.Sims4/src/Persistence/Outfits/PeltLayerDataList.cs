/*
 * Wraps a repeated list of PeltLayerData messages under tag 1.
 */
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.Outfits
{
	public class PeltLayerDataList : ProtoMessageBase<PeltLayerDataList>
	{
		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PeltLayerData[] Layers
		{
			get;
			set;
		}
	}
}
