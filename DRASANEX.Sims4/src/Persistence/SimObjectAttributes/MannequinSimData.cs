/*
 * Holds a mannequin's saved appearance, outfits, location and pose as one protobuf-style message,
 * with each property bound to a wire tag by its ProtoMember attribute. The tags fall into separate
 * numeric ranges (1-4, 11-13, 21-25, 31-32 and 51-52). Stored data is matched to properties by tag
 * alone, so a new field should take a free number rather than reuse one. The DefaultValue
 * attributes are metadata only and assign nothing, so each property starts at its C# default.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Animation;
using DRASANEX.Sims4.Persistence.Outfits;
using DRASANEX.Sims4.Persistence.PersistenceBlobs;
using ProtoBuffer.Serialization;
using Sims4.GameData.Enums;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	public class MannequinSimData : ProtoMessageBase<MannequinSimData>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong MannequinId
		{
			// Written as Fixed64, which always takes eight bytes, whereas a varint would need ten
			// bytes for any id at or above 2^63.
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public SimGender Gender
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public SimAge Age
		{
			get;
			set;
		}

		[ProtoMember(4, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public SimSpecies ExtendedSpecies
		{
			get;
			set;
		}

		[ProtoMember(11, ValueTypes.String)]
		[DefaultValue((object)null)]
		public string Physique
		{
			get;
			set;
		}

		[ProtoMember(12, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public BlobSimFacialCustomizationData FacialAttributes
		{
			get;
			set;
		}

		[ProtoMember(13, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong SkinTone
		{
			get;
			set;
		}

		[ProtoMember(21, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public OutfitList Outfits
		{
			get;
			set;
		}

		/// <summary>
		/// CurrentOutfitType and CurrentOutfitIndex are separate fields, and nothing here checks
		/// that the index falls inside Outfits for that category.
		/// </summary>
		[ProtoMember(22, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public OutfitCategory CurrentOutfitType
		{
			get;
			set;
		}

		[ProtoMember(23, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint CurrentOutfitIndex
		{
			get;
			set;
		}

		[ProtoMember(24, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public OutfitCategory PreviousOutfitType
		{
			get;
			set;
		}

		[ProtoMember(25, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint PreviousOutfitIndex
		{
			get;
			set;
		}

		[ProtoMember(31, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}

		[ProtoMember(32, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint WorldId
		{
			get;
			set;
		}

		[ProtoMember(51, ValueTypes.Message)]
		[DefaultValue((object)null)]
		public AnimationStateRequest AnimationPose
		{
			get;
			set;
		}

		[ProtoMember(52, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float SkinToneValShift
		{
			get;
			set;
		}


		#endregion
	}
}
