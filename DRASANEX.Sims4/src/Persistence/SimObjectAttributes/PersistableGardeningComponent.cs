/*
 * Stores a gardening component's state as a list of fruit spawners plus a packed list of crop
 * weights. Each spawner pairs a definition id with a nested PersistenceMaster save blob.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	public class FruitSpawner : ProtoMessageBase<FruitSpawner>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong DefinitionId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public PersistenceMaster FruitSaveData
		{
			get;
			set;
		}


		#endregion
	}

	///-- Class --/// 
	public class PersistableGardeningComponent : ProtoMessageBase<PersistableGardeningComponent>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public FruitSpawner[] FruitSpawners
		{
			get;
			set;
		}

		/// <summary>
		/// Packed encoding writes all the weights as one length-delimited record of 4-byte floats,
		/// so three weights take 12 payload bytes after a single tag and length.
		/// </summary>
		[ProtoMember(2, ValueTypes.Float, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public float[] CropWeights
		{
			get;
			set;
		}


		#endregion
	}
}
