/*
 * Stores a spawner component's state: the ids of objects it spawned, an initialized flag, a spawn
 * index, a count of commodity resets and a disabled flag.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	/// <summary>
	/// 
	///  PersistableSpawnerComponent 
	/// 
	/// </summary>
	public class PersistableSpawnerComponent : ProtoMessageBase<PersistableSpawnerComponent>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] SpawnedObjIds
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool SpawnerInitialized
		{
			get;
			set;
		}

		/// <summary>
		/// SpawnerDataSpawnIndex is a signed Int32, and written as a plain varint a negative value
		/// takes ten bytes on the wire.
		/// </summary>
		[ProtoMember(3, ValueTypes.Int32)]
		[DefaultValue(0)]
		public int SpawnerDataSpawnIndex
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint TimesCommodityReset
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool SpawnerDisabled
		{
			get;
			set;
		}


		#endregion
	}
}
