/*
 * Records, for each conditional layer, a hash, the ids of objects placed with it and a layer
 * value, and gathers those records in one repeated list inside ConditionalLayerServiceData.
 */
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class ConditionalLayerInfo : ProtoBuffer.Serialization.ProtoMessageBase<ConditionalLayerInfo>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong LayerHash { get; set; }
		/// <summary>
		/// Fixed64 writes each id as exactly 8 bytes, so a packed list of 4 ids carries a 32-byte
		/// payload; switching this to UInt64 would change the wire encoding of lists already saved.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Fixed64, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=ProtoBuffer.Serialization.ProtoPackMode.Packed)]
		public ulong[] ObjectIds { get; set; }
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong ConditionalLayer { get; set; }
	}
	public class ConditionalLayerServiceData : ProtoBuffer.Serialization.ProtoMessageBase<ConditionalLayerServiceData>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public DRASANEX.Sims4.Persistence.GameplaySaveData.ConditionalLayerInfo[] LayerInfos { get; set; }
	}
}
