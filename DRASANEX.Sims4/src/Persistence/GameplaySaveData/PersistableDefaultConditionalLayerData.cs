/*
 * Saves one conditional layer id together with a packed list of the policy ids tied to it. Both
 * are written as 64-bit varints under field numbers 1 and 2.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableDefaultConditionalLayerData : ProtoMessageBase<PersistableDefaultConditionalLayerData>
	{
		#region Public Fields 

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong Layer
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
		public ulong[] Policies
		{
			get; set;
		}

		#endregion Public Fields
	}
}
