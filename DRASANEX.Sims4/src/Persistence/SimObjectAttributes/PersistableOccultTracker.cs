/*
 * Stores a sim's occult state: two OccultType fields, a pending type, a form-availability flag and
 * one OccultSimData per form. Each OccultSimData carries the appearance, voice, genetics and
 * outfits for that form. It also serves as ISimData, but it stores no aspiration or attributes.
 * The constructor sets OccultFormAvailable because that field's default is true.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Persistence.Outfits;
using DRASANEX.Sims4.Persistence.PersistenceBlobs;
using ProtoBuffer.Serialization;
using Sims4.Common.Enums;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	public class PersistableOccultTracker : ProtoMessageBase<PersistableOccultTracker>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public OccultType OccultTypes
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public OccultType CurrentOccultTypes
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableOccultTracker.OccultSimData[] OccultSimInfos
		{
			get;
			set;
		}

		/// <summary>
		/// PendingOccultType is a plain uint rather than an OccultType, so comparing it with the
		/// enum fields needs a cast.
		/// </summary>
		[ProtoMember(4, ValueTypes.UInt32)]
		[DefaultValue(0)]
		public uint PendingOccultType
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Bool)]
		[DefaultValue(true)]
		public bool OccultFormAvailable
		{
			get;
			set;
		}


		#endregion

		public PersistableOccultTracker()
			: base()
		{
			// DefaultValue(true) only describes the default and assigns nothing, so without this
			// line a new tracker would start with false while the metadata says true.
			this.OccultFormAvailable = true;
		}

		/// <summary>
		/// 
		/// ProtoBuffer nested class of PersistableOccultTracker
		/// 
		/// </summary>
		public class OccultSimData : ProtoMessageBase<PersistableOccultTracker.OccultSimData>, ISimData
		{
			#region Fields/Properties

			///-- Properties --///

			[ProtoMember(1, ValueTypes.Enum)]
			[DefaultValue(0)]
			public OccultType OccultType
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

			[ProtoMember(13, ValueTypes.Float)]
			[DefaultValue(0f)]
			public float VoicePitch
			{
				get;
				set;
			}

			[ProtoMember(14, ValueTypes.UInt32)]
			[DefaultValue(0)]
			public uint VoiceActor
			{
				get;
				set;
			}

			[ProtoMember(15, ValueTypes.UInt64)]
			[DefaultValue(0)]
			public ulong VoiceEffect
			{
				get;
				set;
			}

			[ProtoMember(16, ValueTypes.UInt64)]
			[DefaultValue(0)]
			public ulong SkinTone
			{
				get;
				set;
			}

			[ProtoMember(17, ValueTypes.Message)]
			[DefaultValue((object)null)]
			public GeneticData GeneticData
			{
				get;
				set;
			}

			[ProtoMember(18, ValueTypes.UInt32)]
			[DefaultValue(0)]
			public uint Flags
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

			[ProtoMember(22, ValueTypes.Float)]
			[DefaultValue(0f)]
			public float SkinToneValShift
			{
				get;
				set;
			}

			/// <summary>
			/// This ISimData member has no stored field. Reading it gives 0, and any attempt to set
			/// it throws NotSupportedException, so code that writes through ISimData fails on
			/// occult forms.
			/// </summary>
			ulong ISimData.PrimaryAspiration
			{
				get
				{
					return 0L;
				}
				set
				{
					throw new NotSupportedException();
				}
			}

			/// <summary>
			/// Reading gives null, so ISimData callers must handle a missing attribute set, and
			/// setting throws NotSupportedException.
			/// </summary>
			PersistableSimInfoAttributes ISimData.Attributes
			{
				get
				{
					return null;
				}
				set
				{
					throw new NotSupportedException();
				}
			}


			#endregion
		}
	}
}
