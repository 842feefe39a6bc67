/*
 * Protobuf message bundling appearance data: a facial customization blob from the persistence
 * namespace, a physique string, voice pitch and voice actor values, and a nested
 * PartDataListMessage.
 */
using System;
using DRASANEX.Sims4.Persistence;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DistributorOps {
	public class SetGeneticData : ProtoMessageBase<SetGeneticData> {
		[ProtoMember(1, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public Persistence.PersistenceBlobs.BlobSimFacialCustomizationData SculptsAndModsAttr { get; set; }
		[ProtoMember(2, ValueTypes.String)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public string Physique { get; set; }
		[ProtoMember(3, ValueTypes.Float)]
		[global::System.ComponentModel.DefaultValue(0f)]
		public float VoicePitch { get; set; }
		[ProtoMember(4, ValueTypes.UInt32)]
		[global::System.ComponentModel.DefaultValue(0)]
		public uint VoiceActor { get; set; }
		/// <summary>
		/// Because this is a nested PartDataListMessage, the parts sit one level down:
		/// PartsList.Parts holds the PartData array.
		/// </summary>
		[ProtoMember(5, ValueTypes.Message)]
		[global::System.ComponentModel.DefaultValue((string)(null))]
		public Network.DistributorOps.PartDataListMessage PartsList { get; set; }
	}
}
