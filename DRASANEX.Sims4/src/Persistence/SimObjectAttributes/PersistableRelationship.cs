/*
 * Protobuf message for one relationship toward a 64-bit target id; PersistableRelationshipTracker
 * holds a list of them. It combines a float value and a packed list of bit ids with repeated
 * Timeout, PersistableRelationshipTrack and BitAddedBuffList messages, one nested SimKnowledge
 * message and a 64-bit update time.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
	public class PersistableRelationship : ProtoMessageBase<PersistableRelationship>
	{
		[ProtoMember(1, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong TargetId
		{
			get;
			set;
		}

		[ProtoMember(2, ValueTypes.Single)]
		[DefaultValue(0f)]
		public float Value
		{
			get;
			set;
		}

		[ProtoMember(3, ValueTypes.UInt64, Kind=LabelKinds.Repeated, PackMode=ProtoPackMode.Packed)]
		public ulong[] Bits
		{
			get;
			set;
		}

		/// <summary>
		/// Message lists cannot be packed, so each Timeout is written as its own length-delimited
		/// entry under field 4.
		/// </summary>
		[ProtoMember(4, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public Timeout[] Timeouts
		{
			get;
			set;
		}

		[ProtoMember(5, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public PersistableRelationshipTrack[] Tracks
		{
			get;
			set;
		}

		[ProtoMember(6, ValueTypes.Message)]
		[DefaultValue(null)]
		public SimKnowledge Knowledge
		{
			get;
			set;
		}

		[ProtoMember(7, ValueTypes.Message, Kind=LabelKinds.Repeated)]
		public BitAddedBuffList[] BitAddedBuffs
		{
			get;
			set;
		}

		[ProtoMember(8, ValueTypes.UInt64)]
		[DefaultValue(0)]
		public ulong LastUpdateTime
		{
			get;
			set;
		}
	}
}
