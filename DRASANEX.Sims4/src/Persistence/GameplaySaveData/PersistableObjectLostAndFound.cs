/*
 * Describes the lost-and-found service's save message: locators for objects waiting to be
 * returned, and locators for cloned objects queued for deletion. Each PersistableObjectLocator
 * carries the object as an opaque byte blob, where it was left (zone and open street), its owner
 * sim and household, two float timings, and a flag for returning it to one sim.
 * ClonedObjectsLocator needs only a zone, a street and an object id.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
	public class PersistableObjectLocator : ProtoMessageBase<PersistableObjectLocator>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Bytes)]
		[DefaultValue(null)]
		public byte[] Object
		{
			get; set;
		}

		/// <summary>
		/// Every id here uses Fixed64, which takes eight bytes each regardless of value, while the
		/// two timings are 32-bit floats.
		/// </summary>
		[ProtoMember(2, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get; set;
		}

		[ProtoMember(3, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong OpenStreetId
		{
			get; set;
		}

		[ProtoMember(4, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong SimId
		{
			get; set;
		}

		[ProtoMember(5, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong HouseholdId
		{
			get; set;
		}

		[ProtoMember(6, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float TimeBeforeLost
		{
			get; set;
		}

		[ProtoMember(7, ValueTypes.Float)]
		[DefaultValue(0f)]
		public float TimeStamp
		{
			get; set;
		}

		[ProtoMember(8, ValueTypes.Bool)]
		[DefaultValue(false)]
		public bool ReturnToIndividualSim
		{
			get; set;
		}

		#endregion
	}

	public class ClonedObjectsLocator : ProtoMessageBase<ClonedObjectsLocator>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong ZoneId
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong OpenStreetId
		{
			get; set;
		}

		[ProtoMember(3, ValueTypes.Fixed64)]
		[DefaultValue(0)]
		public ulong ObjectId
		{
			get; set;
		}

		#endregion
	}

	public class PersistableObjectLostAndFound : ProtoMessageBase<PersistableObjectLostAndFound>
	{
		#region Public Fields

		[ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Array)]
		public PersistableObjectLocator[] Locators
		{
			get; set;
		}

		[ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Array)]
		public ClonedObjectsLocator[] ClonesToDelete
		{
			get; set;
		}

		#endregion
	}
}
