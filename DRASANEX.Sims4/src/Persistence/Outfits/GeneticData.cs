/*
 * Groups appearance data into one message: sculpts and face and body modifiers, a physique string,
 * a voice pitch and voice actor, and a list of parts.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Persistence.PersistenceBlobs;
namespace DRASANEX.Sims4.Persistence.Outfits
{
	public class GeneticData : ProtoMessageBase<GeneticData>
	{
		[ProtoMember(1, ValueTypes.Message), DefaultValue(null)]
		public BlobSimFacialCustomizationData SculptsAndModsAttr
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.String), DefaultValue(null)]
		public string Physique
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Float), DefaultValue(0f)]
		public float VoicePitch
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt32), DefaultValue(0)]
		public uint VoiceActor
		{
			get;
			set;
		}

		/// <summary>
		/// PartsList nests a PartDataList, and each PartData entry in it carries an id, a body type
		/// and a color shift.
		/// </summary>
		[ProtoMember(5, ValueTypes.Message), DefaultValue(null)]
		public PartDataList PartsList
		{
			get;
			set;
		}
	}
}
