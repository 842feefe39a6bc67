/*
 * Stores a list of royalty entries, each with a type, a 64-bit guid, a localized entry name, a
 * float multiplier and a current payment.
 */
using System;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using ProtoBuffer.Serialization;


namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	///-- Class --/// 
	public class PersistableRoyaltyTracker : ProtoMessageBase<PersistableRoyaltyTracker>
	{
		#region Fields/Properties

		///-- Properties --///

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
		public PersistableRoyaltyTracker.Royalty[] Royalties
		{
			// Nothing in this class initializes the array, so a new tracker holds null rather than
			// an empty array until it is assigned.
			get;
			set;
		}


		#endregion

		/// <summary>
		/// 
		/// ProtoBuffer nested class of PersistableRoyaltyTracker
		/// 
		/// </summary>
		public class Royalty : ProtoMessageBase<PersistableRoyaltyTracker.Royalty>
		{
			#region Fields/Properties

			///-- Properties --///

			[ProtoMember(1, ValueTypes.UInt32)]
			[DefaultValue(0)]
			public uint RoyaltyType
			{
				get;
				set;
			}

			[ProtoMember(2, ValueTypes.UInt64)]
			[DefaultValue(0)]
			public ulong RoyaltyGuid64
			{
				get;
				set;
			}

			[ProtoMember(3, ValueTypes.Message)]
			[DefaultValue((object)null)]
			public LocalizedString EntryName
			{
				get;
				set;
			}

			[ProtoMember(4, ValueTypes.Float)]
			[DefaultValue(0f)]
			public float Multiplier
			{
				get;
				set;
			}

			/// <summary>
			/// Multiplier and CurrentPayment are stored independently, and this class computes no
			/// payment from the multiplier.
			/// </summary>
			[ProtoMember(5, ValueTypes.UInt32)]
			[DefaultValue(0)]
			public uint CurrentPayment
			{
				get;
				set;
			}


			#endregion
		}
	}
}
