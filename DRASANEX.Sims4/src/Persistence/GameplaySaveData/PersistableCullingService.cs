/*
 * Describes the culling service's save message. It has a repeated list of interacting sims, each
 * pairing a sim id with a float timestamp, and a packed list of sim ids queued for culling.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableCullingServiceInteractingSim : ProtoMessageBase<PersistableCullingServiceInteractingSim>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong SimId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float TimeStamp
		{
			get; set;
		}

		#endregion
	}

	public class PersistableCullingService : ProtoMessageBase<PersistableCullingService>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
		public PersistableCullingServiceInteractingSim[] InteractingSims
		{
			get; set;
		}

		/// <summary>
		/// Packed mode writes all the ids under one tag, so three ids share a single key and length
		/// prefix instead of taking three keys.
		/// </summary>
		[ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Array, PackMode = ProtoPackMode.Packed)]
		public ulong[] SimsToCull
		{
			get; set;
		}
		#endregion
	}
}
