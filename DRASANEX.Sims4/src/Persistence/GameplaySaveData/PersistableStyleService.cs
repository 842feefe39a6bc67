/*
 * Saves the style service's outfits as a repeated list of StyleOutfitInfo wrappers. Each wrapper
 * holds one MannequinSimData message from the SimObjectAttributes namespace, referenced by its
 * full name.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class StyleOutfitInfo : ProtoMessageBase<StyleOutfitInfo>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message)]
		[DefaultValue(null)]
		public DRASANEX.Sims4.Persistence.SimObjectAttributes.MannequinSimData OutfitInfoData
		{
			get; set;
		}

		#endregion
	}

	public class PersistableStyleService : ProtoMessageBase<PersistableStyleService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
		public StyleOutfitInfo[] OutfitInfos
		{
			get; set;
		}

		#endregion
	}
}
