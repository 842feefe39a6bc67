/*
 * Wraps a list of BodyType enum values, serialized as packed UInt32; OutfitData holds one of these
 * at tag 7.
 */
using ProtoBuffer.Serialization;
using Sims4.GameData.Enums;
namespace DRASANEX.Sims4.Persistence.Outfits
{
	public class BodyTypesList : ProtoMessageBase<BodyTypesList>
	{
		[ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public BodyType[] BodyTypes
		{
			get;
			set;
		}
	}
}
