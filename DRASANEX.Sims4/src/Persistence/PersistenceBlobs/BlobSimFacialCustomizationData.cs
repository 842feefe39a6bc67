/*
 * Holds facial customization as a packed list of sculpt keys and two repeated lists of key/amount
 * modifiers, one for the face and one for the body. GeneticData stores this message at tag 1.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.PersistenceBlobs
{
	public class BlobSimFacialCustomizationData : ProtoMessageBase<BlobSimFacialCustomizationData>
	{
		/// <summary>
		/// Modifier is a nested message type shared by both modifier lists. Its Key is a varint
		/// UInt64, and its Amount is a float that defaults to 0.
		/// </summary>
		public class Modifier : ProtoMessageBase<Modifier>
		{
			[ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
			public ulong Key
			{
				get;
				set;
			}

			[ProtoMember(2, ValueTypes.Float), DefaultValue(0f)]
			public float Amount
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Sculpts is packed, so all keys are written in one length-delimited block.
		/// </summary>
		[ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
		public ulong[] Sculpts
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public BlobSimFacialCustomizationData.Modifier[] FaceModifiers
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public BlobSimFacialCustomizationData.Modifier[] BodyModifiers
		{
			get;
			set;
		}
	}
}
