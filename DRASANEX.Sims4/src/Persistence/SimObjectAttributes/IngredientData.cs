/*
 * Protobuf message that wraps a nested PersistenceMaster message (field 1) with a flag (field 2)
 * named for whether the data sits in a sim inventory.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class IngredientData : ProtoMessageBase<IngredientData>
	{
		[ProtoMember(1, ValueTypes.Message)]
		[DefaultValue(null)]
		public PersistenceMaster Data
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool InSimInventory
		{
			get;
			set;
		}
	}
}
