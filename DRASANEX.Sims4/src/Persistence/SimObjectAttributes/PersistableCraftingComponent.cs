/*
 * Protobuf message with a nested CraftingProcess message and two flags. The flags default to false
 * and the process stays null until assigned, so a new instance carries no process.
 */
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableCraftingComponent : ProtoMessageBase<PersistableCraftingComponent>
	{
		[ProtoMember(1, ValueTypes.Message)]
		[DefaultValue(null)]
		public CraftingProcess Process
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool UseBaseRecipe
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool IsFinalProduct
		{
			get;
			set;
		}
	}
}
